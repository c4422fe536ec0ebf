using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        /// <summary>
        /// The texture over the quad of four corners, counter-clockwise from the lower left. The
        /// texture's first row is the top of its picture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawTexture(int textureId, Point3D[] corners)
        {
            if (pickLines != null)
            {
                KeepForPick(Gl.GL_QUADS, corners, 4);
                return;
            }
            double[][] coordinates = { new double[] { 0, 1 }, new double[] { 1, 1 }, new double[] { 1, 0 }, new double[] { 0, 0 } };
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, textureId);
            Gl.glBegin(Gl.GL_QUADS);
            for (int i = 0; i < 4; i++)
            {
                Gl.glTexCoord2dv(coordinates[i]);
                Gl.glVertex3dv(new double[] { corners[i].x, corners[i].y, corners[i].z });
            }
            Gl.glEnd();
            Gl.glDisable(Gl.GL_TEXTURE_2D);
        }
    }
}
