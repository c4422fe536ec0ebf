using System;
using System.Collections;
using QuataFen.Objects;

namespace QuataFen.sdGeometry
{
    /// <summary>
    /// A polyface face: four indices into the owner's vertex list, as given by the caller. A
    /// negative index marks an invisible edge, so readers take its absolute value.
    /// </summary>
    public class Face3d
    {
        public Face3d(int i0, int i1, int i2, int i3)
        {
            fy = new int[] { i0, i1, i2, i3 };
        }

        public int[] fy { get; set; }

        public void BKaCKbMSx(sdRender a0) { throw new NotImplementedException(); }
        public Point3D fz() { throw new NotImplementedException(); }
        public void JlnPN7N1k() { throw new NotImplementedException(); }
        public void UGTLjrSCj(int a0, ArrayList a1) { throw new NotImplementedException(); }
    }
}
