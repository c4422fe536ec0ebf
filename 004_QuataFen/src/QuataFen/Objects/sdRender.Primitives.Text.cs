using QuataFen.sdGeometry;
using Gl = Tao.OpenGl.Gl;

namespace QuataFen.Objects
{
    /// <summary>
    /// Minimal primitives that drawing the text entities needs, until the renderer's own versions
    /// replace them: lighting switched off and on around the wire pass, and closed loops.
    /// </summary>
    public partial class sdRender
    {
        private const int TextGlLineLoop = 0x0002;
        private const int TextGlLighting = 0x0B50;
        private const int TextGlPolygonOffsetFill = 0x8037;

        public void DisableLight()
        {
            Gl.glDisable(TextGlLighting);
        }

        public void EnableLight()
        {
            Gl.glEnable(TextGlLighting);
        }

        /// <summary>Pushes the filled faces of the lit passes behind the wires drawn before them.</summary>
        public void __n58c2d8d07be3ccdcfe98918a()
        {
            Gl.glEnable(TextGlPolygonOffsetFill);
        }

        public void DrawLineLoop(Point3DList points)
        {
            Gl.glBegin(TextGlLineLoop);
            for (int i = 0; i < points.Count; i++)
                Gl.glVertex3dv(new double[] { points[i].x, points[i].y, points[i].z });
            Gl.glEnd();
        }
    }
}
