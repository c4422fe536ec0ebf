using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using System.Drawing;

namespace QuataFen.Objects
{
    public partial class sdObjectSnap
    {
        public double CatchSize() { throw new NotImplementedException(); }
        public void SetCatchSize(double a0) { throw new NotImplementedException(); }
        public void SetSnapColor(Color a0) { throw new NotImplementedException(); }
        public Color SnapColor() { throw new NotImplementedException(); }
        public OSnapType SnapType { get; set; }
        public Point3D WorldPoint { get; set; }
    }
}
