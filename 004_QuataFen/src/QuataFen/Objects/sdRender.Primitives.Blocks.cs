using QuataFen.sdGeometry;
using Gl = Tao.OpenGl.Gl;

namespace QuataFen.Objects
{
    /// <summary>
    /// Minimal primitives that a frame with blocks, dimensions, leaders and multilines needs,
    /// until the renderer's own versions replace them: lighting switched off and on, the line
    /// colour, line strips, separate lines and filled polygons.
    /// </summary>
    public partial class sdRender
    {
        private const int BlocksGlLines = 0x0001;
        private const int BlocksGlLineLoop = 0x0002;
        private const int BlocksGlLineStrip = 0x0003;
        private const int BlocksGlPolygon = 0x0009;
        private const int BlocksGlLighting = 0x0B50;
        private const int BlocksGlPolygonOffsetFill = 0x8037;

        public void DisableLight()
        {
            Gl.glDisable(BlocksGlLighting);
        }

        public void EnableLight()
        {
            Gl.glEnable(BlocksGlLighting);
        }

        /// <summary>Pushes the filled faces of the lit passes behind the wires drawn before them.</summary>
        public void __n58c2d8d07be3ccdcfe98918a()
        {
            Gl.glEnable(BlocksGlPolygonOffsetFill);
        }

        public void DMgePVsY74(float[] color)
        {
            Gl.glColor3f(color[0], color[1], color[2]);
        }

        public void DrawPolyline(Point3DList points, bool closed)
        {
            Gl.glBegin(closed ? BlocksGlLineLoop : BlocksGlLineStrip);
            for (int i = 0; i < points.Count; i++)
                BlocksVertex(points[i]);
            Gl.glEnd();
        }

        public void DrawLines(Point3D[] starts, Point3D[] ends)
        {
            Gl.glBegin(BlocksGlLines);
            for (int i = 0; i < starts.Length; i++)
            {
                BlocksVertex(starts[i]);
                BlocksVertex(ends[i]);
            }
            Gl.glEnd();
        }

        public void FillPolygon(Point3D[] points, float[] color)
        {
            DMgePVsY74(color);
            Gl.glBegin(BlocksGlPolygon);
            foreach (Point3D p in points)
                BlocksVertex(p);
            Gl.glEnd();
        }

        private static void BlocksVertex(Point3D p)
        {
            Gl.glVertex3dv(new double[] { p.x, p.y, p.z });
        }
    }
}
