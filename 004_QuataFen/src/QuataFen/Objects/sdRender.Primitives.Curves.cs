using QuataFen.sdGeometry;
using Gl = Tao.OpenGl.Gl;

namespace QuataFen.Objects
{
    /// <summary>
    /// Minimal primitives that drawing the line-like entities needs, until the renderer's own
    /// versions replace them: lighting switched off and on, and vertices sent as points, lines,
    /// line strips or loops, and polygons.
    /// </summary>
    public partial class sdRender
    {
        private const int CurvesGlPoints = 0x0000;
        private const int CurvesGlLines = 0x0001;
        private const int CurvesGlLineLoop = 0x0002;
        private const int CurvesGlLineStrip = 0x0003;
        private const int CurvesGlPolygon = 0x0009;
        private const int CurvesGlLighting = 0x0B50;
        private const int CurvesGlPolygonOffsetFill = 0x8037;

        public void DisableLight()
        {
            Gl.glDisable(CurvesGlLighting);
        }

        public void EnableLight()
        {
            Gl.glEnable(CurvesGlLighting);
        }

        /// <summary>Pushes the filled faces of the lit passes behind the wires drawn before them.</summary>
        public void __n58c2d8d07be3ccdcfe98918a()
        {
            Gl.glEnable(CurvesGlPolygonOffsetFill);
        }

        public void DrawPoint(Point3D point)
        {
            Gl.glBegin(CurvesGlPoints);
            CurvesVertex(point);
            Gl.glEnd();
        }

        public void DrawPolyline(Point3DList points, bool closed)
        {
            Gl.glBegin(closed ? CurvesGlLineLoop : CurvesGlLineStrip);
            for (int i = 0; i < points.Count; i++)
                CurvesVertex(points[i]);
            Gl.glEnd();
        }

        public void DrawLines(Point3D[] starts, Point3D[] ends)
        {
            Gl.glBegin(CurvesGlLines);
            for (int i = 0; i < starts.Length; i++)
            {
                CurvesVertex(starts[i]);
                CurvesVertex(ends[i]);
            }
            Gl.glEnd();
        }

        public void DrawPolygon(Point3D[] points)
        {
            Gl.glBegin(CurvesGlPolygon);
            foreach (Point3D p in points)
                CurvesVertex(p);
            Gl.glEnd();
        }

        public void DrawPolygon(Point3DList points)
        {
            DrawPolygon(points.ToArray());
        }

        private static void CurvesVertex(Point3D p)
        {
            Gl.glVertex3dv(new double[] { p.x, p.y, p.z });
        }
    }
}
