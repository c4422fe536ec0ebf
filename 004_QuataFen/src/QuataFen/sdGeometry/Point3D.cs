using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class Point3D
    {
        public Point3D(double a0, double a1, double a2) { }
        public Point3D(Point3D a0) { }
        public double Distance(Point3D a0) { throw new NotImplementedException(); }
        public bool Equal(Point3D a0, double a1) { throw new NotImplementedException(); }
        public Point3D InverseVec() { throw new NotImplementedException(); }
        public Point3D midPoint(Point3D a0) { throw new NotImplementedException(); }
        public static Point3D O { get; set; }
        public static Point3D UnitX { get; set; }
        public double x;
        public double X { get; set; }
        public double y;
        public double Y { get; set; }
        public double z;
        public double Z { get; set; }
        public static Point3D Zero { get; set; }
        public Point3D() { }
        public static Point3D operator +(Point3D a, Point3D b) { throw new NotImplementedException(); }
        public static Point3D operator *(Point3D a, Point3D b) { throw new NotImplementedException(); }
        public static Point3D operator *(Point3D a, double b) { throw new NotImplementedException(); }
        public void Normalize() { throw new NotImplementedException(); }
    }
}
