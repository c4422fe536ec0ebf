/*
 * A mutable 2D point value with public fields and matching properties. midPoint and + return new
 * points and change neither operand.
 */
namespace QuataFen.sdGeometry
{
    public struct Point2D
    {
        public double x;
        public double y;

        public Point2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Keeps x and y of p and drops z, which projects the point onto the XY plane.
        /// </summary>
        public Point2D(Point3D p)
        {
            x = p.x;
            y = p.y;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }

        public Point2D midPoint(Point2D p)
        {
            return new Point2D((x + p.x) / 2, (y + p.y) / 2);
        }

        public static Point2D operator +(Point2D a, Point2D b)
        {
            return new Point2D(a.x + b.x, a.y + b.y);
        }
    }
}
