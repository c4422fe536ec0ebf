using Display;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A 2D solid: the polygon of its three or four vertices, in their order, filled. An erased
    /// solid stays in its drawing, undrawn, until the drawing purges it.
    /// </summary>
    public class sdSolid : sdBase
    {
        internal bool erased;

        public void SetErased(bool value)
        {
            erased = value;
        }

        internal override void AddArrangeObject(ArrangeContext geom)
        {
            if (!erased)
                base.AddArrangeObject(geom);
        }

        internal override void DrawWireObj(sdRender render)
        {
            render.DrawPolygon(new Point3DList(vertexList.ToArray()));
        }
    }
}
