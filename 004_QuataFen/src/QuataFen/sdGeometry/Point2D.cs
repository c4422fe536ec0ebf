using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class Point2D
    {
        public Point2D(double a0, double a1) { }
        public Point2D(Point3D a0) { }
        public Point2D midPoint(Point2D a0) { throw new NotImplementedException(); }
        public double x { get; set; }
        public double X { get; set; }
        public double y { get; set; }
        public double Y { get; set; }
        public Point2D() { }
        public static Point2D operator +(Point2D a, Point2D b) { throw new NotImplementedException(); }
    }
}
