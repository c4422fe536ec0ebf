using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdArc : QuataFen.Objects.sdBase
    {
        public static int AOJQkIt4r { get; set; }
        public void ff(bool a0) { throw new NotImplementedException(); }
        public void GetAllPoint(Point3DList a0) { throw new NotImplementedException(); }
        public static void kxn7yIeHH(Point3D a0, Point3D a1, Point3D a2, out Point3D a3, out double a4) { throw new NotImplementedException(); }
    }
}
