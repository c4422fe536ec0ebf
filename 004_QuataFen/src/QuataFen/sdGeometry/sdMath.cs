using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public static class sdMath
    {
        public static void ApplyDashPattern(double[] a0, Point3D[] a1, bool a2, Point3DList a3, Point3DList a4) { throw new NotImplementedException(); }
        public static Point3D[] CalculateArcEndPoints(Point3D a0, Point3D a1, double a2, int a3) { throw new NotImplementedException(); }
        public static void ComputeBoundOfBandLine(double[] a0, Point3DList a1, bool a2, Point3DList a3, Point3DList a4, double a5, double a6, double a7) { throw new NotImplementedException(); }
        public static Point3D CrossProduct(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public static double Distance_P_Plane(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public static double Dot(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public static Point3D Face_Normal(Point3D[] a0) { throw new NotImplementedException(); }
        public static void GetMatrixAx(Point3D a0, Point3D a1, sdMatrix a2) { throw new NotImplementedException(); }
        public static void GetMatrixAy(Point3D a0, Point3D a1, sdMatrix a2) { throw new NotImplementedException(); }
        public static void GetMatrixDxf(Point3D a0, sdMatrix a1) { throw new NotImplementedException(); }
        public static void GetOcsMatrix(Point3D a0, sdMatrix a1) { throw new NotImplementedException(); }
        public static int IGHhMKMP1(Point3D a0, Point3D[] a1, int a2) { throw new NotImplementedException(); }
        public static void Thf9PM33f(Point3D[] a0, sdMatrix a1) { throw new NotImplementedException(); }
        public static double ToDegree(double a0) { throw new NotImplementedException(); }
        public static Point3D Vector(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
    }
}
