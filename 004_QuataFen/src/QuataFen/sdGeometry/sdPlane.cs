using System;

namespace QuataFen.sdGeometry
{
    /// <summary>The plane A*x + B*y + C*z + D = 0.</summary>
    public class sdPlane
    {
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }
        public double D { get; set; }

        public Point3D normal()
        {
            return new Point3D(A, B, C);
        }

        /// <summary>
        /// The plane through three points, with unit normal (p1 - p0) x (p2 - p0). Collinear
        /// points leave a zero normal.
        /// </summary>
        public void Set(Point3D p0, Point3D p1, Point3D p2)
        {
            Point3D n = sdMath.CrossProduct(sdMath.Vector(p1, p0), sdMath.Vector(p2, p0));
            double length = Math.Sqrt(sdMath.Dot(n, n));
            if (length > 0) n = n * (1 / length);
            A = n.x;
            B = n.y;
            C = n.z;
            D = -sdMath.Dot(n, p0);
        }
    }
}
