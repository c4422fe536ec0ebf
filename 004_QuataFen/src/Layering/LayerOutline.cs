/*
 * Holds a list of 3D points together with a height value.
 */
using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace Layering
{
    public class LayerOutline
    {
        public double Height { get; set; }
        public Point3DList Points { get; set; }
    }
}
