using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableLight()
        {
            Gl.glEnable(Gl.GL_LIGHTING);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableLight()
        {
            Gl.glDisable(Gl.GL_LIGHTING);
        }

        /// <summary>Filled surfaces drawn next are pushed back a little, behind the wires drawn over them.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void __n58c2d8d07be3ccdcfe98918a()
        {
            Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
            Gl.glPolygonOffset(1f, 1f);
        }

        /// <summary>The colour of lit surfaces, with its alpha.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWpeYPT4f4(float[] color)
        {
            Gl.glColor4fv(color);
        }

        /// <summary>One line from each start to the end of the same index.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawLines(Point3DList starts, Point3DList ends)
        {
            Gl.glBegin(Gl.GL_LINES);
            for (int i = 0; i < starts.Count; i++)
            {
                Gl.glVertex3dv(new double[] { starts[i].x, starts[i].y, starts[i].z });
                Gl.glVertex3dv(new double[] { ends[i].x, ends[i].y, ends[i].z });
            }
            Gl.glEnd();
        }

        /// <summary>The filled polygon, lit with the given normal, in the given colour.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPolygon(Point3DList points, Point3D normal, float[] color)
        {
            TWpeYPT4f4(color);
            Gl.glNormal3d(normal.x, normal.y, normal.z);
            Gl.glBegin(Gl.GL_POLYGON);
            for (int i = 0; i < points.Count; i++)
                Gl.glVertex3dv(new double[] { points[i].x, points[i].y, points[i].z });
            Gl.glEnd();
        }

        /// <summary>
        /// The texture over the quad of four corners, counter-clockwise from the lower left. The
        /// texture's first row is the top of its picture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawTexture(int textureId, Point3D[] corners)
        {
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
