using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A multiline: one polyline for each element of its style, offset from the vertices to the
    /// left (positive offsets) or right, with mitred corners, in the plane of the frame
    /// kEIFujQ3O.
    /// </summary>
    public class sdMline : sdBase
    {
        private Point3DList[] elements = new Point3DList[0];

        public sdMLineStyle MlineStyle { get; set; }

        public override void Regen()
        {
            double[] offsets = MlineStyle == null || vertexList.Count < 2 ? new double[0] : MlineStyle.offsets;
            Point3D normal = sdDimBase.FrameAxis(kEIFujQ3O, 2);
            int count = vertexList.Count;
            elements = new Point3DList[offsets.Length];
            for (int e = 0; e < offsets.Length; e++)
            {
                elements[e] = new Point3DList();
                for (int i = 0; i < count; i++)
                {
                    Point3D left = i > 0 ? LeftOf(i - 1, normal) : LeftOf(i, normal);
                    Point3D right = i < count - 1 ? LeftOf(i, normal) : left;
                    // The corner lies on the bisector, as far out as keeps both sides at the offset.
                    Point3D miter = left + right;
                    miter.Normalize();
                    elements[e].Add(vertexList[i] + miter * (offsets[e] / sdMath.Dot(miter, left)));
                }
            }
            base.Regen();
        }

        /// <summary>The unit vector to the left of the segment from vertex index to the next.</summary>
        private Point3D LeftOf(int index, Point3D normal)
        {
            Point3D left = sdMath.CrossProduct(normal, sdMath.Vector(vertexList[index + 1], vertexList[index]));
            left.Normalize();
            return left;
        }

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            Point3DList all = new Point3DList();
            foreach (Point3DList element in elements)
                all.AddRange(element);
            points = all.ToArray();
        }

        internal override void DrawWireObj(sdRender render)
        {
            Zbeyq39Ct(render);
        }

        /// <summary>Draws the element lines.</summary>
        public void Zbeyq39Ct(sdRender render)
        {
            foreach (Point3DList element in elements)
                render.DrawPolyline(element, Closed);
        }
    }
}
