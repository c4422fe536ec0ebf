using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class sdMatrix
    {
        public sdMatrix Inverse() { throw new NotImplementedException(); }
        public bool IsIdentity() { throw new NotImplementedException(); }
        public double[,] mat { get; set; }
        public void matrix4x4PreMultiply(double[,] a0, double[,] a1) { throw new NotImplementedException(); }
        public static void MatrixToArray(double[,] a0, double[] a1) { throw new NotImplementedException(); }
        public void Rotate(Point3D a0, Point3D a1, double a2) { throw new NotImplementedException(); }
        public void Scale(double a0, double a1, double a2, Point3D a3) { throw new NotImplementedException(); }
        public static void sdToglMatrix(double[,] a0, double[] a1) { throw new NotImplementedException(); }
        public static void sdToglMatrix9(double[,] a0, double[] a1) { throw new NotImplementedException(); }
        public void SetIdentity() { throw new NotImplementedException(); }
        public static void TransformPoints(Point3D[] a0, double[,] a1, int a2) { throw new NotImplementedException(); }
        public void Translate(double a0, double a1, double a2) { throw new NotImplementedException(); }
        public static void wqCCIAga1(double[] a0, double[,] a1) { throw new NotImplementedException(); }
        public static void XdHDhAbRc(double[,] a0, double[] a1) { throw new NotImplementedException(); }
        public static void oc2NQB6Ah(Point3D[] a0, double[,] a1, int a2) { throw new NotImplementedException(); }
        public void TransFormPts(ref Point3D a0) { throw new NotImplementedException(); }
        public void TransFormPts(Point3D[] a0) { throw new NotImplementedException(); }
        public void TransFormPts(Point3D[] a0, int a1) { throw new NotImplementedException(); }
        public void TransFormPts(Point3DList a0, int a1) { throw new NotImplementedException(); }
        public void TransFormPts(ref Point3DList a0, int a1) { throw new NotImplementedException(); }
    }
}
