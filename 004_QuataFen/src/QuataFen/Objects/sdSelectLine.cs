using System.Collections;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>One straight segment of something picked, between two world points.</summary>
    public class sdSelectLine : sdSelectBase
    {
        private readonly Point3D start, end;

        public sdSelectLine(Point3D start, Point3D end)
        {
            this.start = start;
            this.end = end;
            SphereCenter = BoundingCenter = start.midPoint(end);
        }

        /// <summary>Draws the segment in its pick colour and adds it to the list of the pass.</summary>
        internal override void PickExtra(sdRender arx, ArrayList Selection)
        {
            SetID();
            arx.SetLineColor(new float[] { PickColor[0] / 255f, PickColor[1] / 255f, PickColor[2] / 255f });
            arx.DrawLines(new Point3D[] { start }, new Point3D[] { end });
            Selection.Add(this);
        }
    }
}
