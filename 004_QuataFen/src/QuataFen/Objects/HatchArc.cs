using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class HatchArc
    {
        public Point3D center { get; set; }
        public bool counterClockWiseFlag { get; set; }
        public double EndAngle { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public void u1xtGGqB2() { throw new NotImplementedException(); }
    }
}
