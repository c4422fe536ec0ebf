using System;
using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A multiline: one polyline for each element of its style, offset from the vertices to the
    /// left (positive offsets) or right, with mitred corners, in the plane of the frame
    /// Frame.
    /// </summary>
    public class sdMline : sdBase
    {
        private Point3DList[] elements = new Point3DList[0];

        public sdMLineStyle MlineStyle { get; set; }

        public override void Regen()
        {
            double[] offsets = MlineStyle == null || vertexList.Count < 2 ? new double[0] : MlineStyle.offsets;
            Point3D normal = sdDimBase.FrameAxis(Frame, 2);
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
            DrawElements(render);
        }

        /// <summary>
        /// An MLINE record: the style's name, the vertices with the direction of the segment from
        /// each and the direction its corner is mitred in, and the number of elements.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Point3D normal = sdDimBase.FrameAxis(Frame, 2);
            int count = vertexList.Count;
            int elementCount = MlineStyle == null ? 0 : MlineStyle.offsets.Length;
            WriteDxfHead(context, "MLINE");
            context.WriteString(100, "AcDbMline");
            context.WriteString(2, MlineStyle == null ? "" : MlineStyle.name);
            context.WriteDouble(40, 1);
            context.WriteInt(70, 1);
            context.WriteInt(71, count > 0 ? (Closed ? 3 : 1) : 0);
            context.WriteInt(72, count);
            context.WriteInt(73, elementCount);
            if (count > 0)
                context.WriteCoordinates(10, vertexList[0].x, vertexList[0].y, vertexList[0].z);
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
            for (int i = 0; i < count; i++)
            {
                int segment = Math.Max(0, Math.Min(i, count - 2));
                Point3D direction = count > 1 ? sdMath.Vector(vertexList[segment + 1], vertexList[segment]) : Point3D.UnitX;
                direction.Normalize();
                // The corner lies on the bisector of the sides before and after the vertex, as Regen mitres it.
                Point3D miter = count > 1 ? LeftOf(Math.Max(0, i - 1), normal) + LeftOf(segment, normal) : sdMath.CrossProduct(normal, direction);
                miter.Normalize();
                context.WriteCoordinates(11, vertexList[i].x, vertexList[i].y, vertexList[i].z);
                context.WriteCoordinates(12, direction.x, direction.y, direction.z);
                context.WriteCoordinates(13, miter.x, miter.y, miter.z);
                for (int e = 0; e < elementCount; e++)
                {
                    context.WriteInt(74, 0);
                    context.WriteInt(75, 0);
                }
            }
        }

        /// <summary>The name of the style, which the drawing's multiline styles hold.</summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(MlineStyle == null ? "" : MlineStyle.name);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            MlineStyle = file.FindMlineStyle(reader.ReadString());
        }

        /// <summary>Draws the element lines.</summary>
        public void DrawElements(sdRender render)
        {
            foreach (Point3DList element in elements)
                render.DrawPolyline(element, Closed);
        }
    }
}
