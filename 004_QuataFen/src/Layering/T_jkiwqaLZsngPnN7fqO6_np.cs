using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace Layering
{
    public class T_jkiwqaLZsngPnN7fqO6_np
    {
        public double Height { get; set; }
        public Point3DList kO5c84xUb { get; set; }
    }
}
