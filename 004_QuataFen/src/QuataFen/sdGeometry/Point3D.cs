/*
 * A mutable 3D point or vector value with arithmetic operators that return new values and two
 * kinds of equality: == and Equals compare exactly, while Equal allows a distance tolerance. Being
 * a struct, it is copied on assignment, so Normalize changes only the copy it is called on.
 */
using System;

namespace QuataFen.sdGeometry
{
    public struct Point3D
    {
        public double x;
        public double y;
        public double z;

        public Point3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Point3D(Point3D p)
        {
            x = p.x;
            y = p.y;
            z = p.z;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }

        /// <summary>
        /// O and Zero both build a fresh origin on every read.
        /// </summary>
        public static Point3D O { get { return new Point3D(0, 0, 0); } }
        public static Point3D Zero { get { return new Point3D(0, 0, 0); } }
        public static Point3D UnitX { get { return new Point3D(1, 0, 0); } }

        public double Distance(Point3D p)
        {
            double dx = x - p.x, dy = y - p.y, dz = z - p.z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Inclusive Euclidean test: with tolerance 0.1, points exactly 0.1 apart count as equal,
        /// whereas == needs bit-exact coordinates.
        /// </summary>
        public bool Equal(Point3D p, double tolerance)
        {
            return Distance(p) <= tolerance;
        }

        /// <summary>
        /// Negates every component, so (1,-2,3) becomes (-1,2,-3).
        /// </summary>
        public Point3D InverseVec()
        {
            return new Point3D(-x, -y, -z);
        }

        public Point3D midPoint(Point3D p)
        {
            return new Point3D((x + p.x) / 2, (y + p.y) / 2, (z + p.z) / 2);
        }

        // A zero vector becomes NaN; callers test for that.
        public void Normalize()
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            x /= length;
            y /= length;
            z /= length;
        }

        public static Point3D operator +(Point3D a, Point3D b)
        {
            return new Point3D(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        // Component-wise, as used for scaling by a factor per axis.
        public static Point3D operator *(Point3D a, Point3D b)
        {
            return new Point3D(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Point3D operator *(Point3D a, double b)
        {
            // Scales all three components by the one factor b.
            return new Point3D(a.x * b, a.y * b, a.z * b);
        }

        public static bool operator ==(Point3D a, Point3D b)
        {
            // Exact comparison, so rounding noise makes points unequal. A point holding NaN, such
            // as a normalized zero vector, is never equal even to itself.
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Point3D a, Point3D b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3D && this == (Point3D)obj;
        }

        public override int GetHashCode()
        {
            // Shifting y and z before the XOR stops swapped coordinates, such as (1,2,0) and
            // (2,1,0), from hashing alike by symmetry.
            return x.GetHashCode() ^ (y.GetHashCode() << 7) ^ (z.GetHashCode() << 14);
        }
    }
}
