using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;
using System.Collections;

namespace QuataFen.Objects
{
    public partial class sdSelectLine
    {
        public sdSelectLine(Point3D a0, Point3D a1) { }
        public void PickExtra(sdRender a0, ArrayList a1) { throw new NotImplementedException(); }
    }
}
