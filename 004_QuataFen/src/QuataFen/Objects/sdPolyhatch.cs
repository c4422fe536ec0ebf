using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Runtime.CompilerServices;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A hatch: the lines of its pattern clipped to its boundary paths. A point is hatched when it
    /// lies inside an odd number of paths, so a path inside another one makes a hole. The pattern
    /// is laid out in the hatch's own frame (Frame: the ends of the X, Y and Z axes, then the
    /// origin), which turns with the hatch; Regen builds the lines from the paths and the pattern.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdPolyhatch : sdBase
    {
        private List<Point3DList> paths = new List<Point3DList>();
        private List<int> pathFlags = new List<int>();
        private Point3DList hatchStarts = new Point3DList();
        private Point3DList hatchEnds = new Point3DList();
        private sdHatchPattern hatchPattern;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdPolyhatch()
        {
            LicenseManager.Validate(typeof(sdPolyhatch));
            Frame = new Point3D[] { new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(0, 0, 1), new Point3D(0, 0, 0) };
        }

        [Editor(typeof(HatchEditors.HatchPatternEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PassThroughConverter))]
        public sdHatchPattern HatchPattern
        {
            get { return hatchPattern; }
            set
            {
                hatchPattern = value;
                Regen();
            }
        }

        /// <summary>
        /// Adds a closed boundary path (the last point joins the first) with its path type flag.
        /// The hatch is built by the next Regen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPolyPath(Point3DList path, int flag)
        {
            paths.Add(new Point3DList(path.ToArray()));
            pathFlags.Add(flag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Regen()
        {
            hatchStarts.Clear();
            hatchEnds.Clear();
            if (HatchPattern != null && paths.Count > 0)
                BuildHatch();
            base.Regen();
        }

        /// <summary>The hatch segments: start and end of each in turn.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            points = new Point3D[hatchStarts.Count * 2];
            for (int i = 0; i < hatchStarts.Count; i++)
            {
                points[2 * i] = hatchStarts[i];
                points[2 * i + 1] = hatchEnds[i];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyMatrix(sdMatrix matrix)
        {
            for (int i = 0; i < paths.Count; i++)
                matrix.TransFormPts(paths[i], paths[i].Count);
            base.ApplyMatrix(matrix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawWireObj(sdRender render)
        {
            render.DrawLines(hatchStarts, hatchEnds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawHatch(sdRender render)
        {
            DrawWireObj(render);
        }

        /// <summary>
        /// A HATCH record in the object coordinate system of the hatch's plane: each path as a
        /// closed polyline path with its flag, then the pattern's lines as the pattern writes
        /// them, or a solid fill when the hatch has no pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Point3D normal = sdCircle.FrameAxis(Frame, 2);
            double elevation = paths.Count > 0 && paths[0].Count > 0 ? sdCircle.ToOcs(paths[0][0], normal).z : 0;
            WriteDxfHead(context, "HATCH");
            context.WriteString(100, "AcDbHatch");
            context.WriteCoordinates(10, 0, 0, elevation);
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
            context.WriteString(2, HatchPattern == null ? "SOLID" : HatchPattern.Name);
            context.WriteInt(70, HatchPattern == null ? 1 : 0);
            context.WriteInt(71, 0);
            context.WriteInt(91, paths.Count);
            for (int i = 0; i < paths.Count; i++)
            {
                context.WriteInt(92, pathFlags[i] | 2);
                context.WriteInt(72, 0);
                context.WriteInt(73, 1);
                context.WriteInt(93, paths[i].Count);
                for (int k = 0; k < paths[i].Count; k++)
                {
                    Point3D p = sdCircle.ToOcs(paths[i][k], normal);
                    context.WriteDouble(10, p.x);
                    context.WriteDouble(20, p.y);
                }
                context.WriteInt(97, 0);
            }
            context.WriteInt(75, 0);
            context.WriteInt(76, 1);
            if (HatchPattern != null)
            {
                context.WriteDouble(52, sdCircle.OcsAngle(sdCircle.FrameAxis(Frame, 0), normal));
                context.WriteDouble(41, 1);
                context.WriteInt(77, 0);
                HatchPattern.WriteDxf(writer, context, this, 1);
            }
            context.WriteInt(98, 0);
        }

        /// <summary>Each path with its flag, then the pattern as it serializes itself, when there is one.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(paths.Count);
            for (int i = 0; i < paths.Count; i++)
            {
                DrawingFile.WritePoints(writer, paths[i].ToArray());
                writer.Write(pathFlags[i]);
            }
            writer.Write(HatchPattern != null);
            if (HatchPattern != null)
                HatchPattern.Serialize(writer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            paths = new List<Point3DList>();
            pathFlags = new List<int>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                paths.Add(new Point3DList(DrawingFile.ReadPoints(reader) ?? new Point3D[0]));
                pathFlags.Add(reader.ReadInt32());
            }
            HatchPattern = null;
            if (reader.ReadBoolean())
            {
                HatchPattern = new sdHatchPattern();
                HatchPattern.Deserialize(reader);
            }
        }

        /// <summary>
        /// Lays each pattern line family over the paths in the hatch frame: every line of the family
        /// that crosses the paths is cut at the crossings, the parts inside are dashed from the
        /// line's own base point, and the dashes are taken back to world coordinates.
        /// </summary>
        private void BuildHatch()
        {
            sdMatrix toWorld = new sdMatrix();
            Point3D origin = Frame[3];
            sdMath.GetMatrixFrame(new Point3D[] { sdMath.Vector(Frame[0], origin), sdMath.Vector(Frame[1], origin),
                sdMath.Vector(Frame[2], origin), origin }, toWorld);
            sdMatrix toLocal = toWorld.Inverse();
            List<Point3D[]> local = new List<Point3D[]>();
            for (int i = 0; i < paths.Count; i++)
            {
                Point3D[] points = paths[i].ToArray();
                toLocal.TransFormPts(points);
                local.Add(points);
            }
            // The paths lie in a plane of the frame; the hatch takes its elevation.
            double elevation = local[0].Length > 0 ? local[0][0].z : 0;

            foreach (sdPatternLine line in HatchPattern.HatchLines)
            {
                // With no spacing across the lines the family has no lines apart to lay out.
                if (line.OffsetY == 0)
                    continue;
                double angle = line.Angle * Math.PI / 180.0;
                Point3D along = new Point3D(Math.Cos(angle), Math.Sin(angle), 0);
                Point3D across = new Point3D(-Math.Sin(angle), Math.Cos(angle), 0);
                Point3D basePoint = new Point3D(line.BaseX, line.BaseY, elevation);
                Point3D step = along * line.OffsetX + across * line.OffsetY;

                // The lines k whose distance k * OffsetY from the base line falls within the paths.
                double low = double.MaxValue, high = double.MinValue;
                foreach (Point3D[] points in local)
                    foreach (Point3D p in points)
                    {
                        double s = sdMath.Dot(sdMath.Vector(p, basePoint), across) / line.OffsetY;
                        low = Math.Min(low, s);
                        high = Math.Max(high, s);
                    }
                for (int k = (int)Math.Ceiling(low); k <= (int)Math.Floor(high); k++)
                {
                    Point3D lineOrigin = basePoint + step * k;
                    List<double> crossings = new List<double>();
                    foreach (Point3D[] points in local)
                        AddCrossings(points, lineOrigin, along, across, crossings);
                    crossings.Sort();
                    for (int i = 0; i + 1 < crossings.Count; i += 2)
                        if (crossings[i + 1] > crossings[i])
                            AddDashes(line.Dashs, lineOrigin, along, crossings[i], crossings[i + 1], toWorld);
                }
            }
        }

        /// <summary>
        /// The positions along the line where it crosses the closed path. An edge counts when its
        /// ends lie on different sides, a point on the line counting as below it, so a line through a
        /// corner is cut once where it passes the path and twice, at the same place, where it only
        /// touches it.
        /// </summary>
        private static void AddCrossings(Point3D[] points, Point3D lineOrigin, Point3D along, Point3D across, List<double> crossings)
        {
            for (int i = 0; i < points.Length; i++)
            {
                Point3D a = points[i], b = points[(i + 1) % points.Length];
                double sa = sdMath.Dot(sdMath.Vector(a, lineOrigin), across);
                double sb = sdMath.Dot(sdMath.Vector(b, lineOrigin), across);
                if ((sa > 0) == (sb > 0))
                    continue;
                Point3D hit = a + sdMath.Vector(b, a) * (sa / (sa - sb));
                crossings.Add(sdMath.Dot(sdMath.Vector(hit, lineOrigin), along));
            }
        }

        /// <summary>
        /// The dashes of the line between positions from and to; the dash sequence repeats from
        /// the line's origin.
        /// </summary>
        private void AddDashes(List<double> dashes, Point3D lineOrigin, Point3D along, double from, double to, sdMatrix toWorld)
        {
            double period = 0;
            foreach (double dash in dashes)
                period += Math.Abs(dash);
            if (period == 0)
            {
                AddSegment(lineOrigin, along, from, to, toWorld);
                return;
            }
            double position = Math.Floor(from / period) * period;
            while (position < to)
            {
                foreach (double dash in dashes)
                {
                    double end = position + Math.Abs(dash);
                    if (dash > 0 && end > from && position < to)
                        AddSegment(lineOrigin, along, Math.Max(position, from), Math.Min(end, to), toWorld);
                    else if (dash == 0 && position >= from && position <= to)
                        AddSegment(lineOrigin, along, position, position, toWorld);
                    position = end;
                }
            }
        }

        private void AddSegment(Point3D lineOrigin, Point3D along, double from, double to, sdMatrix toWorld)
        {
            Point3D start = lineOrigin + along * from;
            Point3D end = lineOrigin + along * to;
            toWorld.TransFormPts(ref start);
            toWorld.TransFormPts(ref end);
            hatchStarts.Add(start);
            hatchEnds.Add(end);
        }
    }
}
