// Stand-in for the native triangulation solver (Triangulation.TriangulationNative), which is not available.
// A managed ear clipping of the polygon the segments outline: loops of segments that hold a hole point are
// holes and are bridged into the loop around them. Indices are zero-based, the options are not read, and
// no point is added: the output points are the input points.
using System;
using System.Collections.Generic;
using NativeInterop;

namespace Triangulation
{
    internal static class TriangulationNative
    {
        internal static NativeSolverBinding.NativeSolveDelegate Triangulation
        {
            get { return Solve; }
        }

        private static void Solve(string options, double[] inputPoints, int inputPointCount, int[] segments, int segmentCount, double[] holes, int holeCount, double[] outputPoints, ref int outputPointCount, int[] outputTriangles, ref int outputTriangleCount)
        {
            Array.Copy(inputPoints, outputPoints, 2 * inputPointCount);
            outputPointCount = inputPointCount;
            outputTriangleCount = 0;

            // A hole point makes the innermost loop around it a hole.
            List<List<int>> loops = Loops(inputPointCount, segments, segmentCount);
            loops.Sort((a, b) => Math.Abs(Area(inputPoints, a)).CompareTo(Math.Abs(Area(inputPoints, b))));
            HashSet<List<int>> holeSet = new HashSet<List<int>>();
            for (int h = 0; h < holeCount; h++)
            {
                List<int> around = loops.Find(loop => Inside(inputPoints, loop, holes[2 * h], holes[2 * h + 1]));
                if (around != null)
                {
                    holeSet.Add(around);
                }
            }
            List<List<int>> outers = new List<List<int>>();
            List<List<int>> holeLoops = new List<List<int>>();
            foreach (List<int> loop in loops)
            {
                bool isHole = holeSet.Contains(loop);
                if (isHole != (Area(inputPoints, loop) < 0))
                {
                    loop.Reverse();
                }
                (isHole ? holeLoops : outers).Add(loop);
            }

            foreach (List<int> outer in outers)
            {
                List<List<int>> inner = holeLoops.FindAll(loop => Inside(inputPoints, outer, inputPoints[2 * loop[0]], inputPoints[2 * loop[0] + 1]));
                inner.Sort((a, b) => MaxX(inputPoints, b).CompareTo(MaxX(inputPoints, a)));
                List<int> polygon = new List<int>(outer);
                foreach (List<int> hole in inner)
                {
                    Bridge(inputPoints, polygon, hole);
                }
                Clip(inputPoints, polygon, outputTriangles, ref outputTriangleCount);
            }
        }

        // The closed loops the segments form; without segments the points in order form one loop.
        private static List<List<int>> Loops(int pointCount, int[] segments, int segmentCount)
        {
            List<List<int>> loops = new List<List<int>>();
            if (segmentCount == 0)
            {
                List<int> all = new List<int>();
                for (int i = 0; i < pointCount; i++)
                {
                    all.Add(i);
                }
                loops.Add(all);
                return loops;
            }
            List<int>[] bySegment = new List<int>[pointCount];
            for (int s = 0; s < segmentCount; s++)
            {
                for (int end = 0; end < 2; end++)
                {
                    int p = segments[2 * s + end];
                    if (bySegment[p] == null)
                    {
                        bySegment[p] = new List<int>();
                    }
                    bySegment[p].Add(s);
                }
            }
            bool[] used = new bool[segmentCount];
            for (int s = 0; s < segmentCount; s++)
            {
                if (used[s])
                {
                    continue;
                }
                List<int> loop = new List<int>();
                int start = segments[2 * s];
                int current = start;
                int segment = s;
                while (segment >= 0)
                {
                    used[segment] = true;
                    loop.Add(current);
                    current = segments[2 * segment] == current ? segments[2 * segment + 1] : segments[2 * segment];
                    int following = bySegment[current].FindIndex(t => !used[t]);
                    segment = current == start || following < 0 ? -1 : bySegment[current][following];
                }
                loops.Add(loop);
            }
            return loops;
        }

        // Joins the hole into the polygon through a bridge from the hole's rightmost point to a polygon
        // point it sees (as in Eberly's "Triangulation by Ear Clipping").
        private static void Bridge(double[] pts, List<int> polygon, List<int> hole)
        {
            int m = 0;
            for (int i = 1; i < hole.Count; i++)
            {
                if (X(pts, hole[i]) > X(pts, hole[m]))
                {
                    m = i;
                }
            }
            double mx = X(pts, hole[m]), my = Y(pts, hole[m]);

            int edge = -1;
            double nearest = double.MaxValue;
            for (int i = 0; i < polygon.Count; i++)
            {
                int a = polygon[i], b = polygon[(i + 1) % polygon.Count];
                if ((Y(pts, a) <= my && Y(pts, b) >= my || Y(pts, a) >= my && Y(pts, b) <= my) && Y(pts, a) != Y(pts, b))
                {
                    double x = X(pts, a) + (my - Y(pts, a)) * (X(pts, b) - X(pts, a)) / (Y(pts, b) - Y(pts, a));
                    if (x >= mx && x < nearest)
                    {
                        nearest = x;
                        edge = i;
                    }
                }
            }
            int visible = X(pts, polygon[edge]) > X(pts, polygon[(edge + 1) % polygon.Count]) ? edge : (edge + 1) % polygon.Count;
            int pv = polygon[visible];
            double bestAngle = double.MaxValue;
            for (int i = 0; i < polygon.Count; i++)
            {
                int r = polygon[i];
                if (i == visible || X(pts, r) < mx || Convex(pts, polygon, i))
                {
                    continue;
                }
                if (InTriangle(mx, my, nearest, my, X(pts, pv), Y(pts, pv), X(pts, r), Y(pts, r)))
                {
                    double angle = Math.Abs(Math.Atan2(Y(pts, r) - my, X(pts, r) - mx));
                    if (angle < bestAngle)
                    {
                        bestAngle = angle;
                        visible = i;
                    }
                }
            }

            List<int> splice = new List<int>();
            for (int i = 0; i <= hole.Count; i++)
            {
                splice.Add(hole[(m + i) % hole.Count]);
            }
            splice.Add(polygon[visible]);
            polygon.InsertRange(visible + 1, splice);
        }

        private static void Clip(double[] pts, List<int> polygon, int[] triangles, ref int count)
        {
            int i = 0;
            int sinceLastClip = 0;
            while (polygon.Count > 3)
            {
                int n = polygon.Count;
                int prev = (i + n - 1) % n, next = (i + 1) % n;
                bool stuck = sinceLastClip >= n;
                if (stuck && Cross(pts, polygon[prev], polygon[i], polygon[next]) == 0)
                {
                    polygon.RemoveAt(i);
                }
                else if (stuck || Ear(pts, polygon, i))
                {
                    Add(triangles, ref count, polygon[prev], polygon[i], polygon[next]);
                    polygon.RemoveAt(i);
                }
                else
                {
                    i = next;
                    sinceLastClip++;
                    continue;
                }
                i = (i + polygon.Count - 1) % polygon.Count;
                sinceLastClip = 0;
            }
            if (polygon.Count == 3 && Cross(pts, polygon[0], polygon[1], polygon[2]) != 0)
            {
                Add(triangles, ref count, polygon[0], polygon[1], polygon[2]);
            }
        }

        private static bool Ear(double[] pts, List<int> polygon, int i)
        {
            int n = polygon.Count;
            int a = polygon[(i + n - 1) % n], b = polygon[i], c = polygon[(i + 1) % n];
            if (!Convex(pts, polygon, i))
            {
                return false;
            }
            for (int j = 0; j < n; j++)
            {
                int p = polygon[j];
                if (Same(pts, p, a) || Same(pts, p, b) || Same(pts, p, c))
                {
                    continue;
                }
                if (InTriangle(X(pts, a), Y(pts, a), X(pts, b), Y(pts, b), X(pts, c), Y(pts, c), X(pts, p), Y(pts, p)))
                {
                    return false;
                }
            }
            return true;
        }

        private static void Add(int[] triangles, ref int count, int a, int b, int c)
        {
            triangles[3 * count] = a;
            triangles[3 * count + 1] = b;
            triangles[3 * count + 2] = c;
            count++;
        }

        private static bool Convex(double[] pts, List<int> polygon, int i)
        {
            int n = polygon.Count;
            return Cross(pts, polygon[(i + n - 1) % n], polygon[i], polygon[(i + 1) % n]) > 0;
        }

        private static double Cross(double[] pts, int a, int b, int c)
        {
            return (X(pts, b) - X(pts, a)) * (Y(pts, c) - Y(pts, a)) - (Y(pts, b) - Y(pts, a)) * (X(pts, c) - X(pts, a));
        }

        // Inside or on the border of the triangle, whichever its orientation.
        private static bool InTriangle(double ax, double ay, double bx, double by, double cx, double cy, double px, double py)
        {
            double d1 = (bx - ax) * (py - ay) - (by - ay) * (px - ax);
            double d2 = (cx - bx) * (py - by) - (cy - by) * (px - bx);
            double d3 = (ax - cx) * (py - cy) - (ay - cy) * (px - cx);
            return !((d1 < 0 || d2 < 0 || d3 < 0) && (d1 > 0 || d2 > 0 || d3 > 0));
        }

        private static bool Inside(double[] pts, List<int> loop, double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
            {
                double xi = X(pts, loop[i]), yi = Y(pts, loop[i]), xj = X(pts, loop[j]), yj = Y(pts, loop[j]);
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        private static double Area(double[] pts, List<int> loop)
        {
            double area = 0;
            for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
            {
                area += X(pts, loop[j]) * Y(pts, loop[i]) - X(pts, loop[i]) * Y(pts, loop[j]);
            }
            return area / 2;
        }

        private static double MaxX(double[] pts, List<int> loop)
        {
            double max = double.MinValue;
            foreach (int p in loop)
            {
                max = Math.Max(max, X(pts, p));
            }
            return max;
        }

        private static bool Same(double[] pts, int a, int b)
        {
            return X(pts, a) == X(pts, b) && Y(pts, a) == Y(pts, b);
        }

        private static double X(double[] pts, int p) { return pts[2 * p]; }

        private static double Y(double[] pts, int p) { return pts[2 * p + 1]; }
    }
}
