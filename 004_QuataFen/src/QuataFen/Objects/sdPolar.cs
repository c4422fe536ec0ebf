using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdPolar
    {
        public void VIbyEeCjq(Point3D a0) { throw new NotImplementedException(); }
    }
}
