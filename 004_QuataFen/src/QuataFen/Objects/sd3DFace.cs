using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sd3DFace : QuataFen.Objects.sdBase
    {
        public void ywptLidHV(sdRender a0, Point3D a1, bool a2) { throw new NotImplementedException(); }
    }
}
