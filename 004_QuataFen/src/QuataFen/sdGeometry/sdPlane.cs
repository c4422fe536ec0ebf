using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class sdPlane
    {
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }
        public double D { get; set; }
        public Point3D normal() { throw new NotImplementedException(); }
        public void Set(Point3D a0, Point3D a1, Point3D a2) { throw new NotImplementedException(); }
    }
}
