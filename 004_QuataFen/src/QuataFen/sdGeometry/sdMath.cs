using System;

namespace QuataFen.sdGeometry
{
    public static class sdMath
    {
        /// <summary>a - b.</summary>
        public static Point3D Vector(Point3D a, Point3D b)
        {
            return new Point3D(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static double Dot(Point3D a, Point3D b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Point3D CrossProduct(Point3D a, Point3D b)
        {
            return new Point3D(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static double ToDegree(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>The unit normal (p1 - p0) x (p2 - p0) of the first three points.</summary>
        public static Point3D Face_Normal(Point3D[] points)
        {
            Point3D n = CrossProduct(Vector(points[1], points[0]), Vector(points[2], points[0]));
            n.Normalize();
            return n;
        }

        /// <summary>D of the plane n.p + D = 0 through point.</summary>
        public static double Distance_P_Plane(Point3D normal, Point3D point)
        {
            return -Dot(normal, point);
        }

        /// <summary>
        /// The object coordinate system of a DXF extrusion direction (the arbitrary axis
        /// algorithm): the columns of the matrix are its x, y and z axes, so it maps object
        /// coordinates to world coordinates.
        /// </summary>
        public static void GetMatrixDxf(Point3D extrusion, sdMatrix matrix)
        {
            Point3D az = extrusion;
            az.Normalize();
            const double limit = 1.0 / 64.0;
            Point3D ax = Math.Abs(az.x) < limit && Math.Abs(az.y) < limit
                ? CrossProduct(new Point3D(0, 1, 0), az)
                : CrossProduct(new Point3D(0, 0, 1), az);
            ax.Normalize();
            Point3D ay = CrossProduct(az, ax);
            ay.Normalize();
            SetAxes(matrix, ax, ay, az, new Point3D(0, 0, 0));
        }

        public static void GetOcsMatrix(Point3D extrusion, sdMatrix matrix)
        {
            GetMatrixDxf(extrusion, matrix);
        }

        /// <summary>The frame with z along normal and x along xAxis (made square to z).</summary>
        public static void GetMatrixAx(Point3D normal, Point3D xAxis, sdMatrix matrix)
        {
            Point3D az = normal;
            az.Normalize();
            Point3D ay = CrossProduct(az, xAxis);
            ay.Normalize();
            SetAxes(matrix, CrossProduct(ay, az), ay, az, new Point3D(0, 0, 0));
        }

        /// <summary>The frame with z along normal and y along yAxis (made square to z).</summary>
        public static void GetMatrixAy(Point3D normal, Point3D yAxis, sdMatrix matrix)
        {
            Point3D az = normal;
            az.Normalize();
            Point3D ax = CrossProduct(yAxis, az);
            ax.Normalize();
            SetAxes(matrix, ax, CrossProduct(az, ax), az, new Point3D(0, 0, 0));
        }

        /// <summary>The matrix of a frame given as its three axes and its origin.</summary>
        public static void GetMatrixFrame(Point3D[] frame, sdMatrix matrix)
        {
            SetAxes(matrix, frame[0], frame[1], frame[2], frame[3]);
        }

        /// <summary>
        /// Where point lies against the closed outline of the first count points, in the XY
        /// plane: 1 inside, 0 outside, -1 on an edge.
        /// </summary>
        public static int PointInPolygon(Point3D point, Point3D[] outline, int count)
        {
            const double tolerance = 1E-8;
            bool inside = false;
            for (int i = 0, j = count - 1; i < count; j = i++)
            {
                Point3D a = outline[j], b = outline[i];
                double cross = (b.x - a.x) * (point.y - a.y) - (b.y - a.y) * (point.x - a.x);
                double length = Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
                if (Math.Abs(cross) <= tolerance * Math.Max(length, 1)
                    && point.x >= Math.Min(a.x, b.x) - tolerance && point.x <= Math.Max(a.x, b.x) + tolerance
                    && point.y >= Math.Min(a.y, b.y) - tolerance && point.y <= Math.Max(a.y, b.y) + tolerance)
                    return -1;
                if ((a.y > point.y) != (b.y > point.y)
                    && point.x < a.x + (point.y - a.y) * (b.x - a.x) / (b.y - a.y))
                    inside = !inside;
            }
            return inside ? 1 : 0;
        }

        /// <summary>
        /// count points on the arc from start to end with the given bulge (tan of a quarter of
        /// the included angle, positive counter-clockwise). For a negative bulge the points run
        /// from end back to start. The points take the z of start.
        /// </summary>
        public static Point3D[] CalculateArcEndPoints(Point3D start, Point3D end, double bulge, int count)
        {
            if (bulge < 0)
            {
                Point3D t = start;
                start = end;
                end = t;
                bulge = -bulge;
            }
            double chordX = end.x - start.x, chordY = end.y - start.y;
            // The centre lies off the chord midpoint, to the left for a bulge below 1.
            double offset = (1 - bulge * bulge) / (4 * bulge);
            double cx = (start.x + end.x) / 2 - chordY * offset;
            double cy = (start.y + end.y) / 2 + chordX * offset;
            double radius = Math.Sqrt((start.x - cx) * (start.x - cx) + (start.y - cy) * (start.y - cy));
            double startAngle = Math.Atan2(start.y - cy, start.x - cx);
            double sweep = 4 * Math.Atan(bulge);
            Point3D[] points = new Point3D[count];
            for (int i = 0; i < count; i++)
            {
                double a = startAngle + sweep * i / (count - 1);
                points[i] = new Point3D(cx + radius * Math.Cos(a), cy + radius * Math.Sin(a), start.z);
            }
            points[count - 1] = new Point3D(end.x, end.y, start.z);
            return points;
        }

        /// <summary>
        /// Cuts the polyline through points (closed back to the first point when closed is true)
        /// into the dashes of pattern: a positive value is a dash, a negative one a gap, zero a
        /// dot. The pattern repeats and runs on across corners; each straight piece of a dash adds
        /// its start to starts and its end to ends. An empty pattern draws the polyline solid.
        /// </summary>
        public static void ApplyDashPattern(double[] pattern, Point3D[] points, bool closed, Point3DList starts, Point3DList ends)
        {
            double period = 0;
            if (pattern != null)
                foreach (double d in pattern) period += Math.Abs(d);
            int segments = closed ? points.Length : points.Length - 1;
            int index = 0;
            double left = period > 0 ? Math.Abs(pattern[0]) : 0;
            for (int s = 0; s < segments; s++)
            {
                Point3D a = points[s];
                Point3D b = points[(s + 1) % points.Length];
                double length = a.Distance(b);
                if (period <= 0)
                {
                    starts.Add(a);
                    ends.Add(b);
                    continue;
                }
                double pos = 0;
                while (true)
                {
                    double value = pattern[index];
                    if (value != 0)
                    {
                        if (pos >= length) break;
                        double step = Math.Min(left, length - pos);
                        double next = step == length - pos ? length : pos + step;
                        if (value > 0)
                        {
                            starts.Add(PointAt(a, b, length, pos));
                            ends.Add(PointAt(a, b, length, next));
                        }
                        pos = next;
                        left -= step;
                        if (left > 0) continue;
                    }
                    else
                    {
                        Point3D dot = PointAt(a, b, length, pos);
                        starts.Add(dot);
                        ends.Add(dot);
                    }
                    index = (index + 1) % pattern.Length;
                    left = Math.Abs(pattern[index]);
                }
            }
        }

        /// <summary>
        /// The two edges of a band drawn along center from range[0] to range[1] (distances along
        /// it), whose half width goes from startHalfWidth at the first point to endHalfWidth at
        /// the last: inside on the left, outside on the right, one point on each per kept center
        /// point (the ends of the range and the vertices between them), at elevation z.
        /// </summary>
        public static void ComputeBoundOfBandLine(double[] range, Point3DList center, bool closed, Point3DList inside, Point3DList outside, double startHalfWidth, double endHalfWidth, double z)
        {
            Point3D[] points = center.ToArray();
            if (closed && points.Length > 1)
            {
                Array.Resize(ref points, points.Length + 1);
                points[points.Length - 1] = points[0];
            }
            if (points.Length < 2)
                return;
            double[] along = new double[points.Length];
            for (int i = 1; i < points.Length; i++)
                along[i] = along[i - 1] + points[i - 1].Distance(points[i]);
            double total = along[points.Length - 1];
            double from = Math.Max(0, Math.Min(range[0], range[1]));
            double to = Math.Min(total, Math.Max(range[0], range[1]));
            if (total == 0 || from > to)
                return;
            int segment = 0;
            while (segment < points.Length - 2 && along[segment + 1] <= from)
                segment++;
            AddBandPoints(points, along, segment, from, total, startHalfWidth, endHalfWidth, z, inside, outside);
            for (int i = segment + 1; i < points.Length - 1 && along[i] < to; i++)
                AddBandPoints(points, along, -i, along[i], total, startHalfWidth, endHalfWidth, z, inside, outside);
            while (segment < points.Length - 2 && along[segment + 1] < to)
                segment++;
            AddBandPoints(points, along, segment, to, total, startHalfWidth, endHalfWidth, z, inside, outside);
        }

        /// <summary>
        /// Adds the edge points at distance d: on segment (from points[segment]) when segment is 0
        /// or more, at vertex -segment (its corner mitred) otherwise.
        /// </summary>
        private static void AddBandPoints(Point3D[] points, double[] along, int segment, double d, double total, double startHalfWidth, double endHalfWidth, double z, Point3DList inside, Point3DList outside)
        {
            double halfWidth = startHalfWidth + (endHalfWidth - startHalfWidth) * d / total;
            Point3D at;
            Point3D normal;
            if (segment >= 0)
            {
                at = PointAt(points[segment], points[segment + 1], along[segment + 1] - along[segment], d - along[segment]);
                normal = LeftNormal(points[segment], points[segment + 1]);
            }
            else
            {
                int vertex = -segment;
                at = points[vertex];
                Point3D before = LeftNormal(points[vertex - 1], points[vertex]);
                Point3D after = LeftNormal(points[vertex], points[vertex + 1]);
                normal = new Point3D(before.x + after.x, before.y + after.y, 0);
                double cos = Dot(normal, after);
                if (normal.x == 0 && normal.y == 0 || cos == 0)
                    normal = after;
                else
                    normal = normal * (1 / cos);
            }
            inside.Add(new Point3D(at.x + normal.x * halfWidth, at.y + normal.y * halfWidth, z));
            outside.Add(new Point3D(at.x - normal.x * halfWidth, at.y - normal.y * halfWidth, z));
        }

        private static Point3D LeftNormal(Point3D a, Point3D b)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
                return new Point3D(0, 0, 0);
            return new Point3D(-dy / length, dx / length, 0);
        }

        private static Point3D PointAt(Point3D a, Point3D b, double length, double distance)
        {
            if (length == 0) return a;
            double t = distance / length;
            return new Point3D(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        private static void SetAxes(sdMatrix matrix, Point3D ax, Point3D ay, Point3D az, Point3D origin)
        {
            matrix.SetIdentity();
            Point3D[] columns = { ax, ay, az, origin };
            for (int c = 0; c < 4; c++)
            {
                matrix.mat[0, c] = columns[c].x;
                matrix.mat[1, c] = columns[c].y;
                matrix.mat[2, c] = columns[c].z;
            }
        }
    }
}
