using System;
using System.Collections.Generic;

namespace QuataFen.Objects.Solid
{
    public partial class sd3dEdge
    {
        public sd3dEdge(sd3dVertex a0, sd3dVertex a1) { }
        public void nIc195EZX(sd3dFace a0) { throw new NotImplementedException(); }
    }
}
