using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using TextureTools;

namespace QuataFen.Objects
{
    /// <summary>
    /// A picture loaded from a file and uploaded as an OpenGL texture; the picture and its size
    /// are kept, and textureIds holds the texture's name.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdTextureItem
    {
        private Bitmap image;
        private GlTexture texture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal sdTextureItem(string fileName)
        {
            LicenseManager.Validate(typeof(sdTextureItem));
            FileName = Path.GetFullPath(fileName);
            image = new Bitmap(fileName);
            texture = new GlTexture();
            // 32 bits a pixel in memory order blue, green, red, alpha: the BGRA the upload takes.
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            texture.UploadTexture(data.Width, data.Height, data.Scan0);
            image.UnlockBits(data);
            textureIds = new int[] { texture.GetTextureId() };
        }

        /// <summary>The full path of the picture file.</summary>
        internal string FileName { get; private set; }

        public Bitmap Image
        {
            get { return image; }
        }

        public int Width
        {
            get { return image.Width; }
        }

        public int Height
        {
            get { return image.Height; }
        }

        public int[] textureIds { get; set; }
    }
}
