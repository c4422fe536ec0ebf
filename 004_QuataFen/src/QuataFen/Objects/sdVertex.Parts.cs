using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdVertex
    {
        public Point3D nQqF4vTZ8 { get; set; }
    }
}
