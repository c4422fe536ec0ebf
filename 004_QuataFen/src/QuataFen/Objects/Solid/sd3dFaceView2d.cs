using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>A face laid flat in its own plane, for telling where points of that plane lie.</summary>
    public class sd3dFaceView2d
    {
        public bool isCheck { get; set; }
        public int TestPoint(Point3D a0) { throw new NotImplementedException(); }
    }
}
