using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdPolyhatch : QuataFen.Objects.sdBase
    {
        public void AddPolyPath(Point3DList a0, int a1) { throw new NotImplementedException(); }
        public sdHatchPattern HatchPattern { get; set; }
        public void kacigQ0Ru(sdRender a0) { throw new NotImplementedException(); }
    }
}
