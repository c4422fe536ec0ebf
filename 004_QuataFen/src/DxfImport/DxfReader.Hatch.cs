using System;
using System.Collections.Generic;
using System.IO;
using ColorStyle;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>
        /// Reads a HATCH into a polyhatch: each boundary path as a closed outline (a polyline path
        /// through ReadBulgePolyline, the edges of an edge path one after another: lines through
        /// ReadPoints, arcs through ReadHatchArc, elliptic arcs and the control points of splines
        /// read here), in the object coordinate system of its extrusion at its elevation; the
        /// pattern from its line families, or none for a solid fill.
        /// </summary>
        public sdBase ReadHatch(StreamReader reader)
        {
            List<Point3DList> paths = new List<Point3DList>();
            List<int> flags = new List<int>();
            sdHatchPattern pattern = new sdHatchPattern();
            string name = "";
            bool solid = false;
            double elevation = 0;
            Point3D extrusion = new Point3D(0, 0, 1);
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "2": name = ReadRawValue(reader); break;
                    case "70": solid = ParseInt(ReadValue(reader)) == 1; break;
                    case "30": elevation = ParseDouble(ReadRawValue(reader)); break;
                    case "92":
                        int flag = ParseInt(ReadValue(reader));
                        flags.Add(flag);
                        paths.Add((flag & 2) != 0 ? ReadPolylinePath(reader) : ReadEdgePath(reader));
                        break;
                    case "53": pattern.Lines.Add(ReadPatternLine(reader)); break;
                    case "210": extrusion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "220": extrusion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "230": extrusion.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            pattern.PatternName = name;
            sdMatrix ocs = new sdMatrix();
            sdMath.GetOcsMatrix(extrusion, ocs);
            sdPolyhatch hatch = new sdPolyhatch();
            hatch.HatchPattern = solid ? null : pattern;
            for (int i = 0; i < paths.Count; i++)
            {
                Point3D[] points = paths[i].ToArray();
                for (int k = 0; k < points.Length; k++)
                {
                    points[k].z = elevation;
                }
                hatch.AddPolyPath(new Point3DList(points), flags[i]);
            }
            hatch.Frame = new Point3D[] { new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(0, 0, 1), new Point3D(0, 0, 0) };
            hatch.ApplyMatrix(ocs);
            ApplyHead(hatch, head);
            return hatch;
        }

        /// <summary>
        /// The arc from startPoint to endPoint whose bulge is the tangent of a quarter of its
        /// included angle, positive counter-clockwise, in the plane matrix places the XY plane in. The arc runs
        /// counter-clockwise in its frame; a clockwise one has its frame turned over, so its points
        /// always run from startPoint to endPoint.
        /// </summary>
        public sdArc ArcFromBulge(Point3D startPoint, Point3D endPoint, sdMatrix matrix, double bulge)
        {
            double chordX = endPoint.x - startPoint.x, chordY = endPoint.y - startPoint.y;
            double offset = (1 - bulge * bulge) / (4 * bulge);
            Point3D center = new Point3D((startPoint.x + endPoint.x) / 2 - chordY * offset, (startPoint.y + endPoint.y) / 2 + chordX * offset, startPoint.z);
            double turn = bulge < 0 ? -1 : 1;
            sdArc arc = new sdArc();
            arc.VertexList[0] = center;
            arc.Frame = new Point3D[]
            {
                center + new Point3D(1, 0, 0), center + new Point3D(0, turn, 0), center + new Point3D(0, 0, turn), center
            };
            arc.Radius = center.Distance(startPoint);
            arc.StartAngle = Math.Atan2(turn * (startPoint.y - center.y), startPoint.x - center.x) * 180 / Math.PI;
            arc.EndAngle = Math.Atan2(turn * (endPoint.y - center.y), endPoint.x - center.x) * 180 / Math.PI;
            arc.ApplyMatrix(matrix);
            return arc;
        }

        /// <summary>
        /// A polyline path: its flags, then the vertices with their bulges, which ReadBulgePolyline
        /// reads up to and including the count of the path's source objects.
        /// </summary>
        private Point3DList ReadPolylinePath(StreamReader reader)
        {
            while (ReadEntry(reader) != "93")
            {
                ReadValue(reader);
            }
            return ReadBulgePolyline(reader, ParseInt(ReadValue(reader)));
        }

        /// <summary>An edge path: the number of edges, then each edge after its type.</summary>
        private Point3DList ReadEdgePath(StreamReader reader)
        {
            Point3DList points = new Point3DList();
            while (ReadEntry(reader) != "93")
            {
                ReadValue(reader);
            }
            int count = ParseInt(ReadValue(reader));
            for (int i = 0; i < count; i++)
            {
                while (ReadEntry(reader) != "72")
                {
                    ReadValue(reader);
                }
                switch (ParseInt(ReadValue(reader)))
                {
                    case 1:
                        points.AddRange(ReadPoints(reader, 1));
                        break;
                    case 2:
                        points.AddRange(ArcPoints(ReadHatchArc(reader)));
                        break;
                    case 3:
                        points.AddRange(ReadEllipseEdge(reader));
                        break;
                    case 4:
                        points.AddRange(ReadSplineEdge(reader));
                        break;
                }
            }
            return points;
        }

        /// <summary>
        /// The points of an arc edge from its start to its end, counter-clockwise or clockwise as
        /// the edge runs.
        /// </summary>
        private static Point3D[] ArcPoints(HatchArc arc)
        {
            double sweep = arc.counterClockWiseFlag ? sdCircle.Sweep(arc.StartAngle, arc.EndAngle) : -sdCircle.Sweep(arc.EndAngle, arc.StartAngle);
            return ConicPoints(arc.center, new Point3D(arc.Radius, 0, 0), 1, arc.StartAngle, sweep);
        }

        /// <summary>
        /// An elliptic arc edge: centre, end of the major axis from the centre, the ratio of the
        /// minor axis to it, the start and end parameters in degrees and the counter-clockwise
        /// flag; a clockwise edge gives its parameters as 360 less theirs, as an arc edge does.
        /// </summary>
        private Point3D[] ReadEllipseEdge(StreamReader reader)
        {
            Point3D center = new Point3D(0, 0, 0);
            Point3D major = new Point3D(0, 0, 0);
            double ratio = 1, start = 0, end = 360;
            bool counterClockwise = true;
            string code;
            do
            {
                code = ReadEntry(reader);
                double value = ParseDouble(ReadValue(reader));
                switch (code)
                {
                    case "10": center.x = value; break;
                    case "20": center.y = value; break;
                    case "11": major.x = value; break;
                    case "21": major.y = value; break;
                    case "40": ratio = value; break;
                    case "50": start = value; break;
                    case "51": end = value; break;
                    case "73": counterClockwise = value == 1; break;
                }
            }
            while (code != "73");
            if (!counterClockwise)
            {
                start = 360 - start;
                end = 360 - end;
            }
            double sweep = counterClockwise ? sdCircle.Sweep(start, end) : -sdCircle.Sweep(end, start);
            return ConicPoints(center, major, ratio, start, sweep);
        }

        /// <summary>
        /// A spline edge, as the polyline through its control points: degree, rational and
        /// periodic flags, the numbers of knots and control points, the knots, then the control
        /// points, each with its weight when the spline is rational.
        /// </summary>
        private Point3D[] ReadSplineEdge(StreamReader reader)
        {
            int rational = 0, knots = 0, controls = 0;
            string code;
            do
            {
                code = ReadEntry(reader);
                int value = ParseInt(ReadValue(reader));
                if (code == "73") rational = value;
                else if (code == "95") knots = value;
                else if (code == "96") controls = value;
            }
            while (code != "96");
            for (int i = 0; i < knots; i++)
            {
                ReadEntry(reader);
                ReadValue(reader);
            }
            List<Point3D> points = new List<Point3D>();
            for (int i = 0; i < controls; i++)
            {
                ReadEntry(reader);
                double x = ParseDouble(ReadValue(reader));
                ReadEntry(reader);
                double y = ParseDouble(ReadValue(reader));
                points.Add(new Point3D(x, y, 0));
                if (rational != 0)
                {
                    ReadEntry(reader);
                    ReadValue(reader);
                }
            }
            return points.ToArray();
        }

        /// <summary>
        /// A pattern line family, from its angle on: base point, offset as a vector along the
        /// hatch's axes, and dashes. The offset is taken back into the line's own direction and
        /// across it, as a pattern keeps it.
        /// </summary>
        private sdPatternLine ReadPatternLine(StreamReader reader)
        {
            sdPatternLine line = new sdPatternLine();
            double angle = ParseDouble(ReadValue(reader));
            double offsetX = 0, offsetY = 0;
            int dashes = 0;
            string code;
            do
            {
                code = ReadEntry(reader);
                double value = ParseDouble(ReadValue(reader));
                switch (code)
                {
                    case "43": line.BaseX = value; break;
                    case "44": line.BaseY = value; break;
                    case "45": offsetX = value; break;
                    case "46": offsetY = value; break;
                    case "79": dashes = (int)value; break;
                }
            }
            while (code != "79");
            for (int i = 0; i < dashes; i++)
            {
                ReadEntry(reader);
                line.Dashs.Add(ParseDouble(ReadValue(reader)));
            }
            double radians = angle * Math.PI / 180.0;
            line.Angle = (int)Math.Round(angle);
            line.OffsetX = Math.Cos(radians) * offsetX + Math.Sin(radians) * offsetY;
            line.OffsetY = -Math.Sin(radians) * offsetX + Math.Cos(radians) * offsetY;
            return line;
        }

        /// <summary>
        /// Points of an elliptic arc about center with major axis major and the minor axis ratio
        /// times as long, a quarter turn counter-clockwise from it, from parameter start through
        /// sweep degrees.
        /// </summary>
        private static Point3D[] ConicPoints(Point3D center, Point3D major, double ratio, double start, double sweep)
        {
            Point3D minor = new Point3D(-major.y * ratio, major.x * ratio, 0);
            int count = sdArc.PointCount;
            Point3D[] points = new Point3D[count];
            for (int i = 0; i < count; i++)
            {
                double angle = (start + sweep * i / (count - 1)) * Math.PI / 180.0;
                points[i] = center + major * Math.Cos(angle) + minor * Math.Sin(angle);
            }
            return points;
        }
    }
}
