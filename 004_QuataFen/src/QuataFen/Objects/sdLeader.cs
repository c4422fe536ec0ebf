using System.IO;
using DimensionArrowBlocks;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A leader: a polyline through its vertices with an arrow at the first vertex, pointing at
    /// it, of the size its dimension style gives. The frame Frame gives its plane.
    /// </summary>
    public class sdLeader : sdBase
    {
        internal sdDimStyle dimStyle;
        internal sdBase annotation;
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
                arrow.SetPlacement(sdDimBase.FrameAxis(Frame, 2), body, vertexList[0], LineColor.RGBColor, dimStyle.ArrowSize * dimStyle.OverallScale);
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

        /// <summary>The text or other entity the leader points out, once the reader has found it by AnnotationHandle.</summary>
        public void AssignAnnotation(sdBase entity)
        {
            annotation = entity;
        }

        /// <summary>
        /// A LEADER record: the style's name, an arrow, straight segments, the vertices and, when
        /// its annotation is a multiline text written before it, that text under its handle.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Point3D normal = sdDimBase.FrameAxis(Frame, 2);
            WriteDxfHead(context, "LEADER");
            context.WriteString(100, "AcDbLeader");
            context.WriteString(3, dimStyle.Name);
            context.WriteInt(71, 1);
            context.WriteInt(72, 0);
            int at = drawArea == null ? -1 : drawArea.Entities.IndexOf(annotation);
            bool text = annotation is sdMText && at >= 0 && at < drawArea.Entities.IndexOf(this);
            context.WriteInt(73, text ? 0 : 3);
            context.WriteInt(76, vertexList.Count);
            for (int i = 0; i < vertexList.Count; i++)
                context.WriteCoordinates(10, vertexList[i].x, vertexList[i].y, vertexList[i].z);
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
            if (text)
                context.WriteHexValue(340, annotation.Handle);
        }

        /// <summary>The leader's own dimension style and the handle of its annotation.</summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            dimStyle.WriteBinary(writer);
            writer.Write(AnnotationHandle ?? "");
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            dimStyle = new sdDimStyle(null);
            dimStyle.ReadBinary(reader);
            AnnotationHandle = reader.ReadString();
        }
    }
}
