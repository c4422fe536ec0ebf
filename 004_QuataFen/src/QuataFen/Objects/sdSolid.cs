using System;
using System.IO;
using Display;
using DxfOutput;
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

        /// <summary>
        /// A SOLID record. DXF gives the corners crosswise, the third and fourth swapped against
        /// the outline; three corners repeat the third.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "SOLID");
            context.WriteString(100, "AcDbTrace");
            int last = vertexList.Count - 1;
            int[] corners = { 0, 1, last, Math.Min(2, last) };
            for (int i = 0; i < 4; i++)
            {
                Point3D p = vertexList[corners[i]];
                context.WriteCoordinates(10 + i, p.x, p.y, p.z);
            }
        }

        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(erased);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            erased = reader.ReadBoolean();
        }
    }
}
