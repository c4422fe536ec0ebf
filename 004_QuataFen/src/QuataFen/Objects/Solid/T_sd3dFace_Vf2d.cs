using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    public partial class T_sd3dFace_Vf2d
    {
        public bool isCheck { get; set; }
        public int TestPoint(Point3D a0) { throw new NotImplementedException(); }
    }
}
