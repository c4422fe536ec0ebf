using System;

namespace QuataFen.sdGeometry
{
    public class Line2D
    {
        public Line2D(Point2D p0, Point2D p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public Point2D P0 { get; set; }
        public Point2D P1 { get; set; }

        /// <summary>
        /// The offset of length distance at right angles to the line: to the left of P0->P1 when
        /// left is true, to the right otherwise.
        /// </summary>
        public Point2D GetParallel(double distance, bool left)
        {
            double dx = P1.x - P0.x, dy = P1.y - P0.y;
            double scale = distance / Math.Sqrt(dx * dx + dy * dy);
            if (!left) scale = -scale;
            return new Point2D(-dy * scale, dx * scale);
        }

        /// <summary>The foot of the perpendicular from p on the infinite line.</summary>
        public Point2D MapPointToLine(Point2D p)
        {
            double dx = P1.x - P0.x, dy = P1.y - P0.y;
            double t = ((p.x - P0.x) * dx + (p.y - P0.y) * dy) / (dx * dx + dy * dy);
            return new Point2D(P0.x + t * dx, P0.y + t * dy);
        }
    }
}
