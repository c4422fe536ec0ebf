using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdCircle : QuataFen.Objects.sdBase
    {
        public static Point3DList GetCirclePoint(int a0, Point3D a1, double a2) { throw new NotImplementedException(); }
        public double Radius { get; set; }
        public double TbSnXk2VH { get; set; }
        public void vqr9ckCQm(sdRender a0) { throw new NotImplementedException(); }
    }
}
