using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace wljiriOLHZwRHOH4TqL
{
    public partial class RubberSegment
    {
        public RubberSegment(Point2D a0, Point2D a1) { }
        public Point2D EndPoint { get; set; }
        public Point2D os { get; set; }
        public Point2D QZ6trJYLr { get; set; }
        public Point2D StartPoint { get; set; }
    }
}
