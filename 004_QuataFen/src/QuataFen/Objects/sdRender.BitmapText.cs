using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using QuataFen.sdGeometry;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        /// <summary>Display lists of the bitmap fonts made so far, by font name and size.</summary>
        private readonly Dictionary<string, int> bitmapFontLists = new Dictionary<string, int>();

        /// <summary>
        /// Draws the text in the style's bitmap font with its first character at the world point,
        /// always facing the viewer at the style's pixel size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawBitmapText(string text, Point3D position, sdBitTextStyle style)
        {
            Gl.glRasterPos3d(position.x, position.y, position.z);
            Gl.glListBase(BitmapFontLists(style));
            Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, Encoding.Default.GetBytes(text));
        }

        private int BitmapFontLists(sdBitTextStyle style)
        {
            string key = style.Style + "/" + style.bitmapSize;
            int listBase;
            if (!bitmapFontLists.TryGetValue(key, out listBase))
            {
                listBase = Gl.glGenLists(256);
                using (Font font = new Font(style.Style, style.bitmapSize, GraphicsUnit.Pixel))
                {
                    Gdi.SelectObject(deviceContext, font.ToHfont());
                    Wgl.wglUseFontBitmaps(deviceContext, 0, 256, listBase);
                }
                bitmapFontLists[key] = listBase;
            }
            return listBase;
        }
    }
}
