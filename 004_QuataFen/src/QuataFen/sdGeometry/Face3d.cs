using System;
using System.Collections.Generic;
using QuataFen.Objects;
using System.Collections;

namespace QuataFen.sdGeometry
{
    public partial class Face3d
    {
        public Face3d(int a0, int a1, int a2, int a3) { }
        public void BKaCKbMSx(sdRender a0) { throw new NotImplementedException(); }
        public int[] fy { get; set; }
        public Point3D fz() { throw new NotImplementedException(); }
        public void JlnPN7N1k() { throw new NotImplementedException(); }
        public void UGTLjrSCj(int a0, ArrayList a1) { throw new NotImplementedException(); }
    }
}
