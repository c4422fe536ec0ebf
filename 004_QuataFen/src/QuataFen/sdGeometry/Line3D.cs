using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class Line3D
    {
        public Line3D(Point3D a0, Point3D a1) { }
        public bool Equal(Line3D a0) { throw new NotImplementedException(); }
        public double GetIpos(Point3D a0) { throw new NotImplementedException(); }
    }
}
