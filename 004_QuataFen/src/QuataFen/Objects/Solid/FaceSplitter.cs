/*
 * Split lays a face flat in the orthonormal axes from Axes and turns its loops and the cutting
 * segments into one graph of indexed vertices. It then repeatedly splits edges where vertices lie
 * on them and adds a pool vertex wherever two edges cross. Duplicate and dangling edges are then
 * dropped, and a walk over half-edges sorted by angle around each vertex traces every region.
 * Walks of positive area become pieces and the rest holes, each hole going to the smallest piece
 * that contains it. The VertexPool passed in is the shared state that makes face corners, segment
 * ends and crossing points within tolerance into one vertex object, and InteriorPoint, Inside and
 * Contains are internal, so the rest of the assembly can use them too.
 */
using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// Cuts a planar face along segments that lie in it, and the plane geometry this needs: the
    /// face is laid flat, its loops and the segments are split where they meet, and the regions
    /// they bound become the pieces.
    /// </summary>
    internal static class FaceSplitter
    {
        /// <summary>Unit axes u and v of a plane with normal n, with u x v = n.</summary>
        internal static void Axes(Point3D n, out Point3D u, out Point3D v)
        {
            // The helper axis is the first of x, y, z whose component in n is below 0.6 in size;
            // for a unit n, reaching z means |x| and |y| are at least 0.6, so |z| is at most about
            // 0.53, and the helper is never close to parallel with n, which keeps the cross
            // product well away from zero.
            Point3D axis = Math.Abs(n.x) < 0.6 ? new Point3D(1, 0, 0) : Math.Abs(n.y) < 0.6 ? new Point3D(0, 1, 0) : new Point3D(0, 0, 1);
            u = sdMath.CrossProduct(axis, n);
            u.Normalize();
            // For a unit n, v is already unit length because n and u are perpendicular unit
            // vectors; u x v = u x (n x u) = n(u·u) - u(u·n) = n.
            v = sdMath.CrossProduct(n, u);
        }

        /// <summary>
        /// Coordinates of p in the plane's u, v basis; the part along the normal is dropped, and
        /// since the basis is orthonormal, distances within the plane are kept.
        /// </summary>
        internal static Point2D Project(Point3D p, Point3D u, Point3D v)
        {
            return new Point2D(sdMath.Dot(p, u), sdMath.Dot(p, v));
        }

        /// <summary>
        /// The projected points keep the order of the vertices, so a loop stays a loop with the
        /// same winding.
        /// </summary>
        internal static List<Point2D> Project(List<sd3dVertex> vertices, Point3D u, Point3D v)
        {
            List<Point2D> points = new List<Point2D>(vertices.Count);
            foreach (sd3dVertex vertex in vertices)
                points.Add(Project(vertex.Point, u, v));
            return points;
        }

        /// <summary>True when p lies on the segment ab, within tol of it and between its ends.</summary>
        internal static bool OnSegment(Point3D p, Point3D a, Point3D b, double tol)
        {
            Point3D ab = sdMath.Vector(b, a), ap = sdMath.Vector(p, a);
            double length2 = sdMath.Dot(ab, ab);
            // A zero-length segment has no points on it here.
            if (length2 == 0)
                return false;
            // t is 0 at a and 1 at b; foot is the nearest point on the infinite line.
            double t = sdMath.Dot(ap, ab) / length2;
            Point3D foot = a + ab * t;
            double length = Math.Sqrt(length2);
            // t * length is the distance along from a, so each end may be overshot by up to tol;
            // e.g. a = (0,0,0), b = (10,0,0), p = (10.0005, 0.0002, 0), tol 0.001 gives t =
            // 1.00005, (1 - t) * 10 = -0.0005 and a foot distance of 0.0002, so true.
            return t * length >= -tol && (1 - t) * length >= -tol && foot.Distance(p) <= tol;
        }

        /// <summary>Twice the signed area: positive for a counter-clockwise loop.</summary>
        internal static double Area(List<Point2D> loop)
        {
            // Shoelace sum with j trailing i, starting at the last corner to close the loop; the
            // square (0,0),(1,0),(1,1),(0,1) gives terms 0, 0, 1, 1, so 2, twice its area; an
            // empty loop gives 0.
            double sum = 0;
            for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
                sum += loop[j].x * loop[i].y - loop[i].x * loop[j].y;
            return sum;
        }

        /// <summary>Whether p is inside the region the loops bound together, counting crossings.</summary>
        internal static bool Inside(Point2D p, List<List<Point2D>> loops)
        {
            // Even-odd rule over all loops at once, so crossing a hole's loop flips the point back
            // outside; the y test is half-open, so a corner on the ray is counted once, and points
            // exactly on an edge can go either way.
            bool inside = false;
            foreach (List<Point2D> loop in loops)
                for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
                    if ((loop[i].y > p.y) != (loop[j].y > p.y)
                        && p.x < loop[j].x + (p.y - loop[j].y) * (loop[i].x - loop[j].x) / (loop[i].y - loop[j].y))
                        inside = !inside;
            return inside;
        }

        /// <summary>
        /// A point well inside the region the loops bound: the middle of the widest span of a
        /// line across it, taken between rows of corners. margin is its distance to the nearest
        /// edge.
        /// </summary>
        internal static bool InteriorPoint(List<List<Point2D>> loops, out Point2D point, out double margin)
        {
            // With no corners, or all of them in one row, no gap exists, and the method returns
            // false with point (0,0) and margin 0.
            point = new Point2D(0, 0);
            margin = 0;
            List<double> ys = new List<double>();
            foreach (List<Point2D> loop in loops)
                foreach (Point2D p in loop)
                    ys.Add(p.y);
            ys.Sort();
            // Each gap holds its height and its middle y; a line through the middle of a gap
            // passes no corner, so every crossing below comes from an edge's interior.
            List<double[]> gaps = new List<double[]>();
            for (int i = 1; i < ys.Count; i++)
                if (ys[i] > ys[i - 1])
                    gaps.Add(new double[] { ys[i] - ys[i - 1], (ys[i] + ys[i - 1]) / 2 });
            // Widest gaps first, and only the first six are tried, to bound the work on loops with
            // many corners.
            gaps.Sort((a, b) => b[0].CompareTo(a[0]));
            for (int g = 0; g < gaps.Count && g < 6; g++)
            {
                double y = gaps[g][1];
                List<double> xs = new List<double>();
                foreach (List<Point2D> loop in loops)
                    for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
                        if ((loop[i].y > y) != (loop[j].y > y))
                            xs.Add(loop[j].x + (y - loop[j].y) * (loop[i].x - loop[j].x) / (loop[i].y - loop[j].y));
                xs.Sort();
                // Sorted crossings pair up as (0,1), (2,3), ... and under the even-odd rule each
                // pair spans the inside; e.g. the rectangle (0,0),(4,0),(4,2),(0,2) has one gap at
                // y = 1, crossings at 0 and 4, and candidate (2,1) with margin 1.
                for (int i = 0; i + 1 < xs.Count; i += 2)
                {
                    Point2D candidate = new Point2D((xs[i] + xs[i + 1]) / 2, y);
                    double distance = Distance(candidate, loops);
                    if (distance > margin)
                    {
                        margin = distance;
                        point = candidate;
                    }
                }
            }
            return margin > 0;
        }

        /// <summary>A point well inside the face, in its plane, and its distance to the nearest edge.</summary>
        internal static bool InteriorPoint(sd3dFace face, out Point3D point, out double margin)
        {
            // Projects the face's loops, finds a point in 2D and lifts it back: the u and v parts
            // are rebuilt and the normal part is the plane's offset n·p0, which puts the point in
            // the plane when OPNormal is unit length.
            Point3D u, v;
            Axes(face.OPNormal, out u, out v);
            List<List<Point2D>> loops = face.GetLoops().ConvertAll(loop => Project(loop, u, v));
            Point2D inside;
            bool found = InteriorPoint(loops, out inside, out margin);
            point = u * inside.x + v * inside.y + face.OPNormal * sdMath.Dot(face.OPNormal, face.Vertexes[0].Point);
            return found;
        }

        /// <summary>
        /// Smallest distance from p to any loop edge; the foot parameter is clamped to [0, 1] so
        /// ends count, and a zero-length edge measures to its corner; with no edges the result is
        /// double.MaxValue.
        /// </summary>
        private static double Distance(Point2D p, List<List<Point2D>> loops)
        {
            double best = double.MaxValue;
            foreach (List<Point2D> loop in loops)
                for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
                {
                    double dx = loop[i].x - loop[j].x, dy = loop[i].y - loop[j].y;
                    double length2 = dx * dx + dy * dy;
                    double t = length2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - loop[j].x) * dx + (p.y - loop[j].y) * dy) / length2));
                    double ex = loop[j].x + t * dx - p.x, ey = loop[j].y + t * dy - p.y;
                    best = Math.Min(best, Math.Sqrt(ex * ex + ey * ey));
                }
            return best;
        }

        /// <summary>
        /// The pieces the segments cut the face into, each as loops of vertices, outer loop first.
        /// Points where edges cross are welded through the pool.
        /// </summary>
        internal static List<List<List<sd3dVertex>>> Split(sd3dFace face, List<sd3dVertex[]> segments, VertexPool pool, double tol)
        {
            Point3D u, v;
            Axes(face.OPNormal, out u, out v);
            // Every face corner is passed through the pool first, so a segment end within tol of a
            // corner can be the same vertex object and join the graph at that corner.
            List<List<sd3dVertex>> loops = face.GetLoops().ConvertAll(loop => loop.ConvertAll(pool.Add));
            List<sd3dVertex> vertices = new List<sd3dVertex>();
            List<Point2D> xy = new List<Point2D>();
            Dictionary<sd3dVertex, int> index = new Dictionary<sd3dVertex, int>();
            // id gives each vertex a dense index on first sight and records its projection,
            // keeping vertices and xy as parallel lists indexed the same way.
            Func<sd3dVertex, int> id = vertex =>
            {
                int i;
                if (!index.TryGetValue(vertex, out i))
                {
                    i = vertices.Count;
                    index.Add(vertex, i);
                    vertices.Add(vertex);
                    xy.Add(Project(vertex.Point, u, v));
                }
                return i;
            };
            List<int[]> edges = new List<int[]>();
            foreach (List<sd3dVertex> loop in loops)
                for (int i = 0; i < loop.Count; i++)
                    edges.Add(new int[] { id(loop[i]), id(loop[(i + 1) % loop.Count]) });
            foreach (sd3dVertex[] segment in segments)
            {
                // A segment whose two ends are the same vertex would add a self-loop and is
                // skipped.
                int a = id(segment[0]), b = id(segment[1]);
                if (a != b)
                    edges.Add(new int[] { a, b });
            }

            // Each pass first cuts edges at the vertices lying on them, including the crossing
            // points made in the pass before, then looks for new crossings; at most eight passes
            // run, stopping at the first that finds none.
            for (int pass = 0; pass < 8; pass++)
            {
                edges = SplitAtVertices(edges, xy, tol);
                bool crossed = false;
                for (int i = 0; i < edges.Count; i++)
                    for (int j = i + 1; j < edges.Count; j++)
                    {
                        int[] e = edges[i], f = edges[j];
                        // Edges that share an end cannot cross properly; touching there is already
                        // a graph vertex.
                        if (e[0] == f[0] || e[0] == f[1] || e[1] == f[0] || e[1] == f[1])
                            continue;
                        double d1 = Side(xy[e[0]], xy[e[1]], xy[f[0]]), d2 = Side(xy[e[0]], xy[e[1]], xy[f[1]]);
                        double d3 = Side(xy[f[0]], xy[f[1]], xy[e[0]]), d4 = Side(xy[f[0]], xy[f[1]], xy[e[1]]);
                        // Only a proper crossing counts, with each edge's ends strictly on
                        // opposite sides of the other by more than tol; ends lying on the other
                        // edge are left to SplitAtVertices.
                        if (!(d1 > tol && d2 < -tol || d1 < -tol && d2 > tol) || !(d3 > tol && d4 < -tol || d3 < -tol && d4 > tol))
                            continue;
                        Point3D a = vertices[e[0]].Point, b = vertices[e[1]].Point;
                        // d3 and d4 are the distances of e's ends from f's line, so the crossing
                        // lies at d3 / (d3 - d4) along e, e.g. d3 = 2 and d4 = -1 give 2/3; it is
                        // built from the 3D points so it stays in the face's plane, and the pool
                        // welds it to a vertex already within tol.
                        id(pool.Get(a + sdMath.Vector(b, a) * (d3 / (d3 - d4))));
                        crossed = true;
                    }
                if (!crossed)
                    break;
            }

            // Keys an undirected edge as min * count + max, which is unique per pair since both
            // ends are below count; self-loops go, and of two edges on the same pair only the
            // first, with its direction, is kept.
            HashSet<long> seen = new HashSet<long>();
            List<int[]> unique = new List<int[]>();
            foreach (int[] e in edges)
                if (e[0] != e[1] && seen.Add(Math.Min(e[0], e[1]) * (long)vertices.Count + Math.Max(e[0], e[1])))
                    unique.Add(e);
            // Edges ending at a vertex of degree one cannot bound a region, so chains hanging off
            // the graph, such as a segment that stops inside the face, are peeled off.
            edges = RemoveDangling(unique, vertices.Count);

            // Half-edge 2k runs along edge k, 2k + 1 against it; the outgoing half-edges of each
            // vertex are sorted by angle, and a region is walked by turning as far right as possible.
            int count = edges.Count * 2;
            int[] origin = new int[count];
            List<int>[] outgoing = new List<int>[vertices.Count];
            for (int k = 0; k < edges.Count; k++)
            {
                // Half-edge h and its twin h ^ 1 differ only in the lowest bit, e.g. 4 and 5 are
                // the two directions of edge 2.
                origin[2 * k] = edges[k][0];
                origin[2 * k + 1] = edges[k][1];
            }
            for (int h = 0; h < count; h++)
            {
                // Vertices no kept edge touches keep a null list and are never reached by a walk.
                if (outgoing[origin[h]] == null)
                    outgoing[origin[h]] = new List<int>();
                outgoing[origin[h]].Add(h);
            }
            int[] position = new int[count];
            foreach (List<int> list in outgoing)
            {
                if (list == null)
                    continue;
                // Atan2 sorts each vertex's outgoing half-edges counter-clockwise, and position
                // gives each half-edge's slot in its vertex's list, so the next step of a walk can
                // be found without searching.
                list.Sort((a, b) => Angle(xy, origin, a).CompareTo(Angle(xy, origin, b)));
                for (int i = 0; i < list.Count; i++)
                    position[list[i]] = i;
            }
            int[] component = Components(edges, vertices.Count);
            // The component holding the first loop's first corner is the one whose outside walk is
            // thrown away.
            int outerComponent = component[index[loops[0][0]]];
            bool[] walked = new bool[count];
            List<List<int>> pieces = new List<List<int>>();
            List<List<int>> holes = new List<List<int>>();
            for (int h0 = 0; h0 < count; h0++)
            {
                if (walked[h0])
                    continue;
                List<int> cycle = new List<int>();
                // At each vertex the walk takes the outgoing half-edge one slot before its twin,
                // wrapping from slot 0 to the last. In the counter-clockwise square 0,1,2,3,
                // half-edge 0→1 reaches 1, whose list is 1→2 (π/2) then 1→0 (π), so slot 0 gives
                // 1→2 and the walk closes as 0,1,2,3 with positive area. Starting from 1→0 gives
                // 1,0,3,2, with negative area.
                for (int h = h0; !walked[h]; )
                {
                    walked[h] = true;
                    cycle.Add(origin[h]);
                    int twin = h ^ 1;
                    List<int> around = outgoing[origin[twin]];
                    h = around[(position[twin] + around.Count - 1) % around.Count];
                }
                // A walk with no positive area in the outer loop's component goes around that
                // component from outside and is dropped entirely; negative walks around separate
                // islands are kept and become holes.
                bool unbounded = Area(Points(xy, cycle)) <= 0 && component[cycle[0]] == outerComponent;
                // A walk can pass a vertex twice where regions touch at a point; each simple loop
                // cut from it is sorted into pieces or holes by its own area.
                foreach (List<int> loop in Simple(cycle))
                {
                    if (unbounded)
                        continue;
                    (Area(Points(xy, loop)) > 0 ? pieces : holes).Add(loop);
                }
            }

            List<List<int>>[] holesOf = new List<List<int>>[pieces.Count];
            // A hole goes to the smallest piece that contains it, which is the innermost when
            // pieces nest, e.g. a hole inside piece B (area 10), which lies inside piece A (area
            // 100), goes to B; a hole inside no piece is dropped.
            foreach (List<int> hole in holes)
            {
                int best = -1;
                for (int p = 0; p < pieces.Count; p++)
                {
                    if (!Contains(Points(xy, pieces[p]), Points(xy, hole)))
                        continue;
                    if (best < 0 || Area(Points(xy, pieces[p])) < Area(Points(xy, pieces[best])))
                        best = p;
                }
                if (best < 0)
                    continue;
                if (holesOf[best] == null)
                    holesOf[best] = new List<List<int>>();
                holesOf[best].Add(hole);
            }

            List<List<Point2D>> region = new List<List<Point2D>>();
            foreach (List<sd3dVertex> loop in loops)
                region.Add(Project(loop, u, v));
            List<List<List<sd3dVertex>>> result = new List<List<List<sd3dVertex>>>();
            for (int p = 0; p < pieces.Count; p++)
            {
                List<List<int>> pieceLoops = new List<List<int>>();
                pieceLoops.Add(pieces[p]);
                if (holesOf[p] != null)
                    pieceLoops.AddRange(holesOf[p]);
                List<List<Point2D>> flat = new List<List<Point2D>>();
                foreach (List<int> loop in pieceLoops)
                    flat.Add(Points(xy, loop));
                Point2D inside;
                double margin;
                // A piece is kept only when a point well inside it also lies inside the original
                // face's loops, so a region closed off inside one of the face's holes, or a piece
                // with no interior point, is left out.
                if (!InteriorPoint(flat, out inside, out margin) || !Inside(inside, region))
                    continue;
                List<List<sd3dVertex>> piece = new List<List<sd3dVertex>>();
                // Each piece lists its outer loop first and then its holes, turned back from
                // indices into the welded vertices.
                foreach (List<int> loop in pieceLoops)
                    piece.Add(loop.ConvertAll(i => vertices[i]));
                result.Add(piece);
            }
            return result;
        }

        /// <summary>A closed walk cut into simple loops where it passes a vertex again.</summary>
        private static List<List<int>> Simple(List<int> cycle)
        {
            // path works as a stack: when a vertex comes again, the run from its earlier place is
            // closed off as a loop and path is cut back to that vertex; walk 1,2,3,2,4 gives
            // [2,3], then path [1,2], then [1,2,4] as the last loop.
            List<List<int>> loops = new List<List<int>>();
            List<int> path = new List<int>();
            foreach (int vertex in cycle)
            {
                int at = path.IndexOf(vertex);
                if (at < 0)
                {
                    path.Add(vertex);
                    continue;
                }
                loops.Add(path.GetRange(at, path.Count - at));
                path.RemoveRange(at + 1, path.Count - at - 1);
            }
            loops.Add(path);
            return loops;
        }

        /// <summary>Signed distance of p from the line through a and b, positive on the left.</summary>
        private static double Side(Point2D a, Point2D b, Point2D p)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            return (dx * (p.y - a.y) - dy * (p.x - a.x)) / Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// The direction of half-edge h, from its origin to its twin's origin, which is its far
        /// end.
        /// </summary>
        private static double Angle(List<Point2D> xy, int[] origin, int h)
        {
            Point2D a = xy[origin[h]], b = xy[origin[h ^ 1]];
            return Math.Atan2(b.y - a.y, b.x - a.x);
        }

        private static List<Point2D> Points(List<Point2D> xy, List<int> cycle)
        {
            return cycle.ConvertAll(i => xy[i]);
        }

        /// <summary>Whether the loop inner lies inside outer, judged by its first corner clear of outer's edges.</summary>
        internal static bool Contains(List<Point2D> outer, List<Point2D> inner)
        {
            // Lifted to z = 0 for sdMath.PointInPolygon; corners of inner with a negative result
            // are passed over, and the first other result decides, with 1 as inside; an empty
            // inner, or one with every corner passed over, gives false.
            Point3D[] outline = outer.ConvertAll(p => new Point3D(p.x, p.y, 0)).ToArray();
            foreach (Point2D p in inner)
            {
                int where = sdMath.PointInPolygon(new Point3D(p.x, p.y, 0), outline, outline.Length);
                if (where >= 0)
                    return where == 1;
            }
            return false;
        }

        /// <summary>Splits every edge at the vertices that lie on it.</summary>
        private static List<int[]> SplitAtVertices(List<int[]> edges, List<Point2D> xy, double tol)
        {
            List<int[]> result = new List<int[]>();
            List<KeyValuePair<double, int>> cuts = new List<KeyValuePair<double, int>>();
            foreach (int[] e in edges)
            {
                Point2D a = xy[e[0]], b = xy[e[1]];
                double dx = b.x - a.x, dy = b.y - a.y, length = Math.Sqrt(dx * dx + dy * dy);
                // The box grown by tol is a quick test, so most vertices are turned away before
                // the projection is worked out.
                double minX = Math.Min(a.x, b.x) - tol, maxX = Math.Max(a.x, b.x) + tol, minY = Math.Min(a.y, b.y) - tol, maxY = Math.Max(a.y, b.y) + tol;
                cuts.Clear();
                for (int c = 0; c < xy.Count; c++)
                {
                    Point2D p = xy[c];
                    if (c == e[0] || c == e[1] || p.x < minX || p.x > maxX || p.y < minY || p.y > maxY)
                        continue;
                    // along is the distance from a along the edge, and off is the signed distance
                    // from its line.
                    double along = ((p.x - a.x) * dx + (p.y - a.y) * dy) / length;
                    double off = (dx * (p.y - a.y) - dy * (p.x - a.x)) / length;
                    // A cut must lie more than tol from both ends and within tol of the line.
                    if (along > tol && along < length - tol && Math.Abs(off) <= tol)
                        cuts.Add(new KeyValuePair<double, int>(along, c));
                }
                if (cuts.Count == 0)
                {
                    result.Add(e);
                    continue;
                }
                // Sorting by along chains the pieces in order from e[0] to e[1], keeping the
                // edge's direction; e.g. (0,0)-(10,0) with vertices at (7,0) and (3,0.0001), tol
                // 0.001, becomes a→(3), (3)→(7), (7)→b.
                cuts.Sort((p, q) => p.Key.CompareTo(q.Key));
                int from = e[0];
                foreach (KeyValuePair<double, int> cut in cuts)
                {
                    result.Add(new int[] { from, cut.Value });
                    from = cut.Value;
                }
                result.Add(new int[] { from, e[1] });
            }
            return result;
        }

        private static List<int[]> RemoveDangling(List<int[]> edges, int vertexCount)
        {
            int[] degree = new int[vertexCount];
            foreach (int[] e in edges)
            {
                degree[e[0]]++;
                degree[e[1]]++;
            }
            bool[] removed = new bool[edges.Count];
            // Removing an edge lowers both ends' degrees, which can expose new ends of degree one,
            // so the scan repeats until a pass removes nothing; the kept edges then all have both
            // ends of degree two or more.
            for (bool changed = true; changed; )
            {
                changed = false;
                for (int k = 0; k < edges.Count; k++)
                    if (!removed[k] && (degree[edges[k][0]] < 2 || degree[edges[k][1]] < 2))
                    {
                        removed[k] = true;
                        degree[edges[k][0]]--;
                        degree[edges[k][1]]--;
                        changed = true;
                    }
            }
            List<int[]> kept = new List<int[]>();
            for (int k = 0; k < edges.Count; k++)
                if (!removed[k])
                    kept.Add(edges[k]);
            return kept;
        }

        private static int[] Components(List<int[]> edges, int vertexCount)
        {
            int[] parent = new int[vertexCount];
            for (int i = 0; i < vertexCount; i++)
                parent[i] = i;
            // root is declared null first so the lambda can call itself; each call points nodes on
            // the path straight at the root.
            Func<int, int> root = null;
            root = i => parent[i] == i ? i : (parent[i] = root(parent[i]));
            foreach (int[] e in edges)
                parent[root(e[0])] = root(e[1]);
            int[] component = new int[vertexCount];
            for (int i = 0; i < vertexCount; i++)
                component[i] = root(i);
            return component;
        }
    }
}
