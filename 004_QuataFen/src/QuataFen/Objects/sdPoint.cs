/*
 * Draws a point entity as a marker built from lines, a closed polyline circle or a single dot, and
 * stores the point to DXF and to the binary drawing file. DrawWireObj first collects every marker
 * stroke into paired start and end lists. It then hands them to the renderer in one DrawLines
 * call, and draws any circle afterwards. The binary writer and reader must keep the same field
 * order after the base record.
 */
using System.Collections.Generic;
using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A point at VertexList[0], drawn as the figure of its style (the DXF PDMODE values: 0 a dot,
    /// 1 nothing, 2 a plus, 3 a cross, 4 a tick upwards; adding 32 draws a circle round it, 64 a
    /// square) at its size (PDSIZE: above 0 in drawing units, below 0 that percentage of the view
    /// height, 0 five percent of it). Its extents are the point itself.
    /// </summary>
    public class sdPoint : sdBase
    {
        public double PointSize { get; set; }
        public int PointStyle { get; set; }

        internal override void DrawWireObj(sdRender render)
        {
            Point3D p = vertexList[0];
            double half = MarkerSize() / 2;
            List<Point3D> starts = new List<Point3D>();
            List<Point3D> ends = new List<Point3D>();
            // Only the low three bits choose the figure. Values 1 and 5 to 7 match no case and add
            // no figure, while the 32 and 64 bits are tested separately below.
            switch (PointStyle & 7)
            {
                case 0:
                    render.DrawPoint(p);
                    break;
                case 2:
                    AddLine(starts, ends, p, -half, 0, half, 0);
                    AddLine(starts, ends, p, 0, -half, 0, half);
                    break;
                case 3:
                    AddLine(starts, ends, p, -half, -half, half, half);
                    AddLine(starts, ends, p, -half, half, half, -half);
                    break;
                case 4:
                    AddLine(starts, ends, p, 0, 0, 0, half);
                    break;
            }
            if ((PointStyle & 64) != 0)
            {
                AddLine(starts, ends, p, -half, -half, half, -half);
                AddLine(starts, ends, p, half, -half, half, half);
                AddLine(starts, ends, p, half, half, -half, half);
                AddLine(starts, ends, p, -half, half, -half, -half);
            }
            // The lists stay empty when no figure strokes and no square were added, for example
            // style 0 or 1 alone.
            if (starts.Count > 0)
                render.DrawLines(starts.ToArray(), ends.ToArray());
            if ((PointStyle & 32) != 0)
                render.DrawPolyline(sdCircle.GetCirclePoint(sdCircle.Segments, p, half), true);
        }

        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            // Only the position goes to DXF; size and style are not written.
            WriteDxfHead(context, "POINT");
            context.WriteString(100, "AcDbPoint");
            context.WriteCoordinates(10, vertexList[0].x, vertexList[0].y, vertexList[0].z);
        }

        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            // This version mark is read back by DrawingFile.ReadVersion in ReadBinary, before size
            // and style in this same order.
            writer.Write((short)1);
            writer.Write(PointSize);
            writer.Write(PointStyle);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            PointSize = reader.ReadDouble();
            PointStyle = reader.ReadInt32();
        }

        private double MarkerSize()
        {
            if (PointSize > 0)
                return PointSize;
            // Example: with PointSize -10 and yMax 50 the height is 100, so the marker is 10 wide;
            // PointSize 0 gives 5.
            double height = 2 * drawArea.ActiveView.yMax;
            return PointSize < 0 ? -PointSize / 100 * height : 0.05 * height;
        }

        private static void AddLine(List<Point3D> starts, List<Point3D> ends, Point3D p, double x0, double y0, double x1, double y1)
        {
            // The offsets move x and y only, so the marker lies flat at the point's z.
            starts.Add(new Point3D(p.x + x0, p.y + y0, p.z));
            ends.Add(new Point3D(p.x + x1, p.y + y1, p.z));
        }
    }
}
