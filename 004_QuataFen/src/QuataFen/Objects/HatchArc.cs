using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>An arc edge of a hatch boundary: centre, radius, start and end angles in degrees and its direction.</summary>
    public class HatchArc
    {
        public Point3D center { get; set; }
        public bool counterClockWiseFlag { get; set; }
        public double EndAngle { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }

        /// <summary>
        /// Takes the angles of a clockwise arc, which a HATCH gives as 360 less theirs, to the
        /// angles the arc truly starts and ends at; a counter-clockwise arc keeps its own.
        /// </summary>
        public void NormalizeAngles()
        {
            if (counterClockWiseFlag)
                return;
            StartAngle = 360 - StartAngle;
            EndAngle = 360 - EndAngle;
        }
    }
}
