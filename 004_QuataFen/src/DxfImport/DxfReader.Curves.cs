using System.IO;
using ColorStyle;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>
        /// Reads a POINT into a polyhatch, as LoadEntities takes it: the point, in world
        /// coordinates, is its only vertex; it has no paths and no pattern.
        /// </summary>
        public sdPolyhatch ReadPoint(StreamReader reader)
        {
            Point3D point = new Point3D(0, 0, 0);
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10": point.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": point.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": point.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdPolyhatch hatch = new sdPolyhatch();
            hatch.VertexList.Add(point);
            ApplyHead(hatch, head);
            return hatch;
        }

        /// <summary>
        /// Reads a SPLINE, as the drawing has no spline of its own, into the polyline through its
        /// fit points, or through its control points when it has none; closed when the spline is.
        /// </summary>
        public sdBase ReadSpline(StreamReader reader)
        {
            Point3DList controls = new Point3DList();
            Point3DList fits = new Point3DList();
            int flags = 0;
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10": controls.Add(new Point3D(ParseDouble(ReadRawValue(reader)), 0, 0)); break;
                    case "20": SetLast(controls, 1, ParseDouble(ReadRawValue(reader))); break;
                    case "30": SetLast(controls, 2, ParseDouble(ReadRawValue(reader))); break;
                    case "11": fits.Add(new Point3D(ParseDouble(ReadRawValue(reader)), 0, 0)); break;
                    case "21": SetLast(fits, 1, ParseDouble(ReadRawValue(reader))); break;
                    case "31": SetLast(fits, 2, ParseDouble(ReadRawValue(reader))); break;
                    case "70": flags = ParseInt(ReadValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdPolyline polyline = DrawArea.CreatePolyline();
            polyline.VertexList.AddRange(fits.Count > 0 ? fits : controls);
            polyline.Closed = (flags & 1) == 1;
            polyline.Label = head.Label;
            polyline.LayerName = head.Layer;
            ApplyEntityColor(polyline, head.Color);
            polyline.LineType = DrawArea.LineTypes.Find(head.LineType);
            head.Context.ApplyColor(polyline);
            polyline.Regen();
            return polyline;
        }

        /// <summary>Sets coordinate 1 (y) or 2 (z) of the last point of points.</summary>
        private static void SetLast(Point3DList points, int coordinate, double value)
        {
            Point3D last = points[points.Count - 1];
            if (coordinate == 1)
                last.y = value;
            else
                last.z = value;
            points[points.Count - 1] = last;
        }
    }
}
