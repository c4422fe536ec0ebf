using System;
using DimensionArrowBlocks;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A leader: a polyline through its vertices with an arrow at the first vertex, pointing at
    /// it, of the size its dimension style gives. The frame kEIFujQ3O gives its plane.
    /// </summary>
    public class sdLeader : sdBase
    {
        internal sdDimStyle dimStyle;
        private ArrowGlyph arrow;

        public sdLeader()
        {
            dimStyle = new sdDimStyle(null);
        }

        public string AnnotationHandle { get; set; }

        public override void Regen()
        {
            arrow = null;
            if (vertexList.Count > 1)
            {
                Point3D body = sdMath.Vector(vertexList[1], vertexList[0]);
                body.Normalize();
                arrow = new ArrowGlyph(this);
                arrow.SetPlacement(sdDimBase.FrameAxis(kEIFujQ3O, 2), body, vertexList[0], LineColor.RGBColor, dimStyle.ArrowSize * dimStyle.OverallScale);
            }
            base.Regen();
        }

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            Point3DList all = new Point3DList(vertexList.ToArray());
            if (arrow != null)
            {
                for (int i = 0; i < 3; i++)
                    all.Add(arrow.Vertices[i]);
            }
            points = all.ToArray();
        }

        internal override void DrawWireObj(sdRender render)
        {
            render.DrawPolyline(vertexList, false);
            if (arrow != null)
            {
                arrow.SetColor(LineColor.RGBColor);
                arrow.DrawVertices(render, false);
            }
        }

        /// <summary>A copy with its own style and arrow.</summary>
        public override sdBase Clone()
        {
            sdLeader copy = (sdLeader)base.Clone();
            copy.dimStyle = new sdDimStyle(null);
            copy.dimStyle.Copy(dimStyle);
            copy.Regen();
            return copy;
        }

        public void AssignAnnotation(sdBase a0) { throw new NotImplementedException(); }
    }
}
