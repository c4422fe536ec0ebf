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
        public sdPolyhatch ReadPoint(StreamReader a0)
        {
            Point3D point = new Point3D(0, 0, 0);
            string layer = "0";
            string lineType = sdLineType.ByLayerName;
            string label = "";
            int color = -1;
            EntityContext context = new EntityContext();
            string code;
            while ((code = ReadEntry(a0)) != "0")
            {
                switch (code)
                {
                    case "10": point.x = ParseDouble(ReadUntilEntryStartsWith(a0)); break;
                    case "20": point.y = ParseDouble(ReadUntilEntryStartsWith(a0)); break;
                    case "30": point.z = ParseDouble(ReadUntilEntryStartsWith(a0)); break;
                    case "5": label = ReadValue(a0); break;
                    case "8": layer = ReadUntilEntryStartsWith(a0); break;
                    case "6": lineType = ReadUntilEntryStartsWith(a0); break;
                    case "62": color = ParseInt(ReadValue(a0)); break;
                    default:
                        if (WiENnJW3J(code, a0, context) != 1)
                        {
                            ReadUntilEntryStartsWith(a0);
                        }
                        break;
                }
            }
            sdPolyhatch hatch = new sdPolyhatch();
            hatch.fc = DrawArea;
            hatch.VertexList.Add(point);
            hatch.Label = label;
            hatch.LayerName = layer;
            Mrs6PEmjM(hatch, color);
            hatch.LineType = DrawArea.LineTypes.Find(lineType);
            context.ApplyColor(hatch);
            return hatch;
        }

        /// <summary>
        /// Reads a SPLINE, as the drawing has no spline of its own, into the polyline through its
        /// fit points, or through its control points when it has none; closed when the spline is.
        /// </summary>
        public sdBase ReadSpline(StreamReader a0)
        {
            Point3DList controls = new Point3DList();
            Point3DList fits = new Point3DList();
            int flags = 0;
            string layer = "0";
            string lineType = sdLineType.ByLayerName;
            string label = "";
            int color = -1;
            EntityContext context = new EntityContext();
            string code;
            while ((code = ReadEntry(a0)) != "0")
            {
                switch (code)
                {
                    case "10": controls.Add(new Point3D(ParseDouble(ReadUntilEntryStartsWith(a0)), 0, 0)); break;
                    case "20": SetLast(controls, 1, ParseDouble(ReadUntilEntryStartsWith(a0))); break;
                    case "30": SetLast(controls, 2, ParseDouble(ReadUntilEntryStartsWith(a0))); break;
                    case "11": fits.Add(new Point3D(ParseDouble(ReadUntilEntryStartsWith(a0)), 0, 0)); break;
                    case "21": SetLast(fits, 1, ParseDouble(ReadUntilEntryStartsWith(a0))); break;
                    case "31": SetLast(fits, 2, ParseDouble(ReadUntilEntryStartsWith(a0))); break;
                    case "70": flags = ParseInt(ReadValue(a0)); break;
                    case "5": label = ReadValue(a0); break;
                    case "8": layer = ReadUntilEntryStartsWith(a0); break;
                    case "6": lineType = ReadUntilEntryStartsWith(a0); break;
                    case "62": color = ParseInt(ReadValue(a0)); break;
                    default:
                        if (WiENnJW3J(code, a0, context) != 1)
                        {
                            ReadUntilEntryStartsWith(a0);
                        }
                        break;
                }
            }
            sdPolyline polyline = DrawArea.CreatePolyline();
            polyline.VertexList.AddRange(fits.Count > 0 ? fits : controls);
            polyline.Closed = (flags & 1) == 1;
            polyline.Label = label;
            polyline.LayerName = layer;
            Mrs6PEmjM(polyline, color);
            polyline.LineType = DrawArea.LineTypes.Find(lineType);
            context.ApplyColor(polyline);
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
