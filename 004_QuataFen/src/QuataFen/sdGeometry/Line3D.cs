namespace QuataFen.sdGeometry
{
    public class Line3D
    {
        private const double Tolerance = 1E-8;

        private readonly Point3D p0;
        private readonly Point3D p1;

        public Line3D(Point3D start, Point3D end)
        {
            p0 = start;
            p1 = end;
        }

        /// <summary>The same segment, in either direction.</summary>
        public bool Equal(Line3D line)
        {
            return (p0.Equal(line.p0, Tolerance) && p1.Equal(line.p1, Tolerance))
                || (p0.Equal(line.p1, Tolerance) && p1.Equal(line.p0, Tolerance));
        }

        /// <summary>The line parameter of p projected on the line: 0 at p0, 1 at p1.</summary>
        public double GetIpos(Point3D p)
        {
            Point3D d = sdMath.Vector(p1, p0);
            return sdMath.Dot(sdMath.Vector(p, p0), d) / sdMath.Dot(d, d);
        }
    }
}
