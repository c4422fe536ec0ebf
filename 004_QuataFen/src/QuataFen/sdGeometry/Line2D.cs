using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class Line2D
    {
        public Line2D(Point2D a0, Point2D a1) { }
        public Point2D GetParallel(double a0, bool a1) { throw new NotImplementedException(); }
        public Point2D MapPointToLine(Point2D a0) { throw new NotImplementedException(); }
        public Point2D P0 { get; set; }
        public Point2D P1 { get; set; }
    }
}
