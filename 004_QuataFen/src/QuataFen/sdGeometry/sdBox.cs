using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class sdBox
    {
        public Point3D max;
        public Point3D min;
    }
}
