using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// Object snap: while SnapType is not none, WorldPoint is the snap point of that kind nearest
    /// to the cursor within the catch size (pixels), or else the world point under the cursor.
    /// The tools take WorldPoint in place of the clicked point.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdObjectSnap
    {
        private double catchSize;
        private Color snapColor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdObjectSnap()
        {
            LicenseManager.Validate(typeof(sdObjectSnap));
            catchSize = 10;
            snapColor = Color.Yellow;
            SnapType = OSnapType.none;
            WorldPoint = new Point3D(0, 0, 0);
        }

        public OSnapType SnapType { get; set; }
        public Point3D WorldPoint { get; set; }

        public double CatchSize()
        {
            return catchSize;
        }

        public void SetCatchSize(double size)
        {
            catchSize = size;
        }

        public Color SnapColor()
        {
            return snapColor;
        }

        public void SetSnapColor(Color color)
        {
            snapColor = color;
        }

        /// <summary>Finds WorldPoint for the cursor at a window pixel among the document's entities.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Update(sdDrawArea area, Point2D pixel)
        {
            WorldPoint = area.GetMapPoint(pixel);
            if (SnapType == OSnapType.none)
                return;
            double nearest = catchSize;
            Point3DList candidates = new Point3DList();
            foreach (sdBase entity in area.Entities)
            {
                candidates.Clear();
                CollectPoints(entity, candidates);
                for (int i = 0; i < candidates.Count; i++)
                {
                    Point3D window = area.GetWindowPoint(candidates[i]);
                    double distance = new Point3D(window.x, window.y, 0).Distance(new Point3D(pixel.x, pixel.y, 0));
                    if (distance <= nearest)
                    {
                        nearest = distance;
                        WorldPoint = candidates[i];
                    }
                }
            }
        }

        /// <summary>
        /// The points of the snap kind on an entity: ends of lines, arcs and polyline segments,
        /// middles of lines, and centres of circles and arcs.
        /// </summary>
        private void CollectPoints(sdBase entity, Point3DList points)
        {
            switch (SnapType)
            {
                case OSnapType.end:
                    if (entity is sdLine || entity is sdPolyline || entity is sdLwPolyline)
                    {
                        points.AddRange(entity.VertexList);
                    }
                    else if (entity is sdArc)
                    {
                        Point3D[] drawn = null;
                        entity.GetGeneratedPoints(ref drawn);
                        points.Add(drawn[0]);
                        points.Add(drawn[drawn.Length - 1]);
                    }
                    break;
                case OSnapType.mid:
                    if (entity is sdLine)
                        points.Add(entity.VertexList[0].midPoint(entity.VertexList[1]));
                    break;
                case OSnapType.center:
                    if (entity is sdCircle || entity is sdArc)
                        points.Add(entity.VertexList[0]);
                    break;
            }
        }
    }
}
