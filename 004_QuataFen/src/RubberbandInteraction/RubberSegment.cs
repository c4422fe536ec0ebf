using QuataFen.sdGeometry;

namespace RubberbandInteraction
{
    /// <summary>
    /// The two window points a rubber band was last drawn between, so that drawing it there again
    /// takes it away; Start and End are the start and the end under the names the tools use.
    /// </summary>
    public class RubberSegment
    {
        public RubberSegment(Point2D start, Point2D end)
        {
            StartPoint = start;
            EndPoint = end;
        }

        public Point2D StartPoint { get; set; }
        public Point2D EndPoint { get; set; }

        public Point2D Start
        {
            get { return StartPoint; }
            set { StartPoint = value; }
        }

        public Point2D End
        {
            get { return EndPoint; }
            set { EndPoint = value; }
        }
    }
}
