using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Modeling;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using SettingsStore;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        private const int SphereSegments = 24;

        #region Primitives

        /// <summary>A box from the corner along +X, +Y and +Z.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSolidBox(Point3D corner, double length, double width, double height)
        {
            List<Point3D> ring = new List<Point3D>();
            ring.Add(corner);
            ring.Add(new Point3D(corner.x + length, corner.y, corner.z));
            ring.Add(new Point3D(corner.x + length, corner.y + width, corner.z));
            ring.Add(new Point3D(corner.x, corner.y + width, corner.z));
            AddObject(sd3dSolid.FromPolygons(Prism(ring, Shifted(ring, new Point3D(0, 0, height)))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSolidSphere(Point3D centre, double radius)
        {
            List<Point3D[]> polygons = new List<Point3D[]>();
            int rings = SphereSegments / 2;
            Point3D[][] grid = new Point3D[rings + 1][];
            for (int j = 0; j <= rings; j++)
            {
                double polar = Math.PI * j / rings;
                grid[j] = Circle(new Point3D(centre.x, centre.y, centre.z + radius * Math.Cos(polar)), radius * Math.Sin(polar), SphereSegments).ToArray();
            }
            for (int j = 0; j < rings; j++)
                for (int i = 0; i < SphereSegments; i++)
                {
                    int k = (i + 1) % SphereSegments;
                    if (j == 0)
                        polygons.Add(new Point3D[] { grid[1][k], grid[1][i], grid[0][0] });
                    else if (j == rings - 1)
                        polygons.Add(new Point3D[] { grid[j][i], grid[j][k], grid[rings][0] });
                    else
                        polygons.Add(new Point3D[] { grid[j][i], grid[j][k], grid[j + 1][k], grid[j + 1][i] });
                }
            AddObject(sd3dSolid.FromPolygons(polygons));
        }

        /// <summary>A torus about the Z axis through the centre: the tube of minorRadius turns at majorRadius.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSolidTorus(Point3D centre, double majorRadius, double minorRadius, int majorSegments, int minorSegments)
        {
            Point3D[][] grid = new Point3D[majorSegments][];
            for (int i = 0; i < majorSegments; i++)
            {
                double around = 2 * Math.PI * i / majorSegments;
                grid[i] = new Point3D[minorSegments];
                for (int j = 0; j < minorSegments; j++)
                {
                    double tube = 2 * Math.PI * j / minorSegments;
                    double r = majorRadius + minorRadius * Math.Cos(tube);
                    grid[i][j] = new Point3D(centre.x + r * Math.Cos(around), centre.y + r * Math.Sin(around), centre.z + minorRadius * Math.Sin(tube));
                }
            }
            List<Point3D[]> polygons = new List<Point3D[]>();
            for (int i = 0; i < majorSegments; i++)
                for (int j = 0; j < minorSegments; j++)
                {
                    int i1 = (i + 1) % majorSegments, j1 = (j + 1) % minorSegments;
                    polygons.Add(new Point3D[] { grid[i][j], grid[i1][j], grid[i1][j1], grid[i][j1] });
                }
            AddObject(sd3dSolid.FromPolygons(polygons));
        }

        /// <summary>A cone standing on its base circle around baseCentre, its tip height above it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidCone(Point3D baseCentre, double radius, double height, int segments)
        {
            List<Point3D> ring = Circle(baseCentre, radius, segments);
            Point3D tip = new Point3D(baseCentre.x, baseCentre.y, baseCentre.z + height);
            List<Point3D[]> polygons = new List<Point3D[]>();
            Point3D[] bottom = ring.ToArray();
            Array.Reverse(bottom);
            polygons.Add(bottom);
            for (int i = 0; i < segments; i++)
                polygons.Add(new Point3D[] { ring[i], ring[(i + 1) % segments], tip });
            sd3dSolid solid = sd3dSolid.FromPolygons(polygons);
            AddObject(solid);
            return solid;
        }

        /// <summary>A cylinder standing on its base circle around baseCentre.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidCylinder(Point3D baseCentre, double radius, double height, int segments)
        {
            List<Point3D> ring = Circle(baseCentre, radius, segments);
            sd3dSolid solid = sd3dSolid.FromPolygons(Prism(ring, Shifted(ring, new Point3D(0, 0, height))));
            AddObject(solid);
            return solid;
        }

        #endregion

        #region Extrusions

        /// <summary>The profile's outline extruded along its normal (the side towards +Z) by height.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidExtruded(sdBase profile, double height)
        {
            sd3dSolid solid = Extrude(profile, height, 90);
            AddObject(solid);
            return solid;
        }

        /// <summary>
        /// The profile extruded by height with its sides leaning in at angle degrees from the
        /// profile's plane: 90 keeps them upright, and the top outline lies height / tan(angle)
        /// inside the profile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidExtruded(sdBase profile, double height, double angle)
        {
            sd3dSolid solid = Extrude(profile, height, angle);
            AddObject(solid);
            return solid;
        }

        /// <summary>
        /// The profile swept through the points of path. At every point the profile's X and Y axes
        /// follow the path's normal (towards the centre of its bend) and binormal, its plane lying
        /// across the path, and its origin on the path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidExtruded(sdBase profile, Point3DList path)
        {
            Point3D normal;
            List<Point3D> outline = Profile(profile, out normal);
            sdMatrix ocs = new sdMatrix();
            sdMath.GetMatrixDxf(normal, ocs);
            Point3D ax = new Point3D(ocs.mat[0, 0], ocs.mat[1, 0], ocs.mat[2, 0]), ay = new Point3D(ocs.mat[0, 1], ocs.mat[1, 1], ocs.mat[2, 1]);
            List<Point3D> points = Distinct(path.ToArray());
            int n = points.Count;
            Point3D[] tangents = new Point3D[n], normals = new Point3D[n];
            int bent = -1;
            for (int k = 0; k < n; k++)
            {
                tangents[k] = sdMath.Vector(points[Math.Min(k + 1, n - 1)], points[Math.Max(k - 1, 0)]);
                tangents[k].Normalize();
                if (k == 0 || k == n - 1)
                    continue;
                Point3D bend = sdMath.Vector(points[k + 1], points[k]) + sdMath.Vector(points[k - 1], points[k]);
                bend = bend + tangents[k] * -sdMath.Dot(bend, tangents[k]);
                if (Length(bend) <= 1E-9 * points[k + 1].Distance(points[k - 1]))
                    continue;
                normals[k] = bend * (1 / Length(bend));
                if (bent < 0)
                    bent = k;
            }
            // Where the path runs straight, and at its ends, the normal of the neighbour is carried over.
            if (bent < 0)
            {
                bent = 0;
                normals[0] = Across(new Point3D(0, 0, 0), tangents[0]);
            }
            for (int k = bent - 1; k >= 0; k--)
                normals[k] = Across(normals[k + 1], tangents[k]);
            for (int k = bent + 1; k < n; k++)
                if (k == n - 1 || Length(normals[k]) == 0)
                    normals[k] = Across(normals[k - 1], tangents[k]);
            List<Point3D[]> sections = new List<Point3D[]>();
            for (int k = 0; k < n; k++)
            {
                Point3D binormal = sdMath.CrossProduct(tangents[k], normals[k]);
                Point3D[] section = new Point3D[outline.Count];
                for (int i = 0; i < outline.Count; i++)
                    section[i] = points[k] + normals[k] * sdMath.Dot(outline[i], ax) + binormal * sdMath.Dot(outline[i], ay);
                sections.Add(section);
            }
            List<Point3D[]> polygons = new List<Point3D[]>();
            Point3D[] first = (Point3D[])sections[0].Clone();
            Array.Reverse(first);
            polygons.Add(first);
            polygons.Add(sections[n - 1]);
            for (int k = 0; k + 1 < n; k++)
                for (int i = 0; i < outline.Count; i++)
                {
                    int j = (i + 1) % outline.Count;
                    polygons.Add(new Point3D[] { sections[k][i], sections[k][j], sections[k + 1][j] });
                    polygons.Add(new Point3D[] { sections[k][i], sections[k + 1][j], sections[k + 1][i] });
                }
            sd3dSolid solid = sd3dSolid.FromPolygons(polygons);
            AddObject(solid);
            return solid;
        }

        /// <summary>As AddSolidExtruded, but the solid is not listed in the drawing.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid CreateSolidExtruded(sdCircle profile, double height)
        {
            sd3dSolid solid = Extrude(profile, height, 90);
            AttachEntity(solid);
            return solid;
        }

        /// <summary>
        /// count copies of the solid turned about the axis from axisStart to axisEnd, the k-th by
        /// k times angle / count, each turned as Rotate turns; they are added to the drawing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<sd3dSolid> AddMultipleRevolveSolid(sd3dSolid solid, int count, double angle, Point3D axisStart, Point3D axisEnd)
        {
            List<sd3dSolid> copies = new List<sd3dSolid>();
            for (int k = 1; k <= count; k++)
            {
                sd3dSolid copy = solid.Duplicate();
                copy.Rotate(axisStart, axisEnd, angle * k / count);
                AddObject(copy);
                copies.Add(copy);
            }
            return copies;
        }

        #endregion

        #region Boolean operations

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidUnion(sd3dSolid pA, sd3dSolid pB)
        {
            return AddSolidUnion(pA, pB, false, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidUnion(sd3dSolid pA, List<sd3dSolid> pBs)
        {
            return AddSolidUnion(pA, pBs, false, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidSubtract(sd3dSolid pA, sd3dSolid pB)
        {
            return AddSolidSubtract(pA, pB, false, false);
        }

        /// <summary>
        /// The common part of the two solids, which take its place: they leave the drawing and the
        /// caller adds the result. Null, with both left as they are, when they do not overlap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid AddSolidIntersect(sd3dSolid pA, sd3dSolid pB)
        {
            return CreateSolidIntersect(pA, pB, false, false);
        }

        /// <summary>
        /// pA combined with each of pBs in turn: mode 0 joins them, 1 keeps what they share, 2
        /// takes them away. The result is a new solid, not yet in the drawing; the operands leave
        /// the drawing unless kept. Null when nothing is left or an operation fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sd3dSolid CombineSolids(sd3dSolid pA, List<sd3dSolid> pBs, int mode, bool KeepA, bool KeepBs)
        {
            PrepareSolidOperation();
            sd3dSolid current = pA;
            foreach (sd3dSolid pB in pBs)
            {
                List<sd3dSolid> parts = mode == 0 ? UnionSolids(current, pB) : mode == 1 ? IntersectSolids(current, pB) : SubtractSolids(current, pB);
                current.RestoreState();
                pB.RestoreState();
                sd3dSolid next = null;
                if (parts != null && parts.Count > 0)
                {
                    next = parts[0];
                    for (int i = 1; i < parts.Count; i++)
                        parts[i].TransferFacesTo(next);
                }
                else if (parts != null && mode == 0)
                {
                    // The union left nothing of A: A lies inside B.
                    next = pB.Duplicate();
                }
                if (current != pA)
                    current.Dispose();
                if (next == null)
                    return null;
                current = next;
            }
            sd3dSolid result = current.Duplicate();
            if (current != pA)
                current.Dispose();
            if (!KeepA)
                RemoveObj(pA);
            if (!KeepBs)
                foreach (sd3dSolid pB in pBs)
                    RemoveObj(pB);
            return result;
        }

        /// <summary>Sets the length below which solid operations take points as one, from the size of the drawing.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareSolidOperation()
        {
            Point3D max = new Point3D(), min = new Point3D();
            GetMaxMinWorld(ref max, ref min);
            SolidFace.nomalLineLen = 1E-9 * Math.Max(1, min.Distance(max));
        }

        /// <summary>
        /// Where the faces of A and B cut each other: a segment in both faces where they cross,
        /// and where two faces lie in one plane, the edges of each that run inside the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CollectIntersections(List<SolidFace> intersections, sd3dSolid solidA, sd3dSolid solidB)
        {
            double tol = BooleanTolerance(solidA, solidB);
            List<FacetSet> setsB = solidB.Faces.ConvertAll(face => new FacetSet(face));
            foreach (sd3dFace faceA in solidA.Faces)
            {
                FacetSet a = new FacetSet(faceA);
                foreach (FacetSet b in setsB)
                {
                    if (!FacetSet.Overlaps(a.Box, b.Box, tol))
                        continue;
                    List<SolidFace> found = new List<SolidFace>();
                    for (int i = 0; i < a.Count; i++)
                        for (int j = 0; j < b.Count; j++)
                            if (FacetSet.Overlaps(a.Boxes[i], b.Boxes[j], tol))
                                Intersect(found, a, i, b, j, tol);
                    intersections.AddRange(Joined(found, tol));
                }
            }
        }

        /// <summary>
        /// Cuts the faces of A and B along the intersections and keeps the pieces the operation
        /// needs, judging each by whether the other solid lies behind and before it. Mode 0 (union)
        /// leaves A's and B's pieces in A and B, mode 1 (intersection) puts both in result, and
        /// mode 2 (subtraction) leaves A's in A and puts B's, turned over, in result. The pieces
        /// made by cutting go to the combiner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SplitSolids(List<SolidFace> intersections, sd3dSolid solidA, sd3dSolid solidB, sd3dSolid result, SolidCombiner combiner, int mode)
        {
            double size = BooleanSize(solidA, solidB), tol = BooleanTolerance(solidA, solidB);
            VertexPool pool = new VertexPool(tol);
            foreach (sd3dSolid solid in new sd3dSolid[] { solidA, solidB })
                foreach (sd3dFace face in solid.Faces)
                    foreach (sd3dVertex vertex in face.Vertexes)
                        pool.Add(vertex);
            Dictionary<sd3dFace, List<sd3dVertex[]>> cuts = new Dictionary<sd3dFace, List<sd3dVertex[]>>();
            foreach (SolidFace intersection in intersections)
            {
                sd3dVertex start = pool.Get(intersection.Start), end = pool.Get(intersection.End);
                if (start == end)
                    continue;
                foreach (sd3dFace face in new sd3dFace[] { intersection.First, intersection.Second })
                {
                    if (face == null)
                        continue;
                    List<sd3dVertex[]> list;
                    if (!cuts.TryGetValue(face, out list))
                        cuts.Add(face, list = new List<sd3dVertex[]>());
                    list.Add(new sd3dVertex[] { start, end });
                }
            }
            List<sd3dFace> keptA = new List<sd3dFace>(), keptB = new List<sd3dFace>();
            foreach (sd3dSolid solid in new sd3dSolid[] { solidA, solidB })
            {
                sd3dSolid other = solid == solidA ? solidB : solidA;
                sdBox otherBox = FacetSet.BoxOf(other);
                bool first = solid.OperandTag == 10;
                foreach (sd3dFace face in solid.Faces)
                {
                    List<sd3dFace> pieces = new List<sd3dFace>();
                    List<sd3dVertex[]> segments;
                    if (cuts.TryGetValue(face, out segments))
                        foreach (List<List<sd3dVertex>> loops in FaceSplitter.Split(face, segments, pool, tol))
                        {
                            sd3dFace piece = new sd3dFace(loops, face.OPNormal);
                            piece.SourceSolid = face.SourceSolid;
                            piece.FaceAttribute = face.FaceAttribute;
                            combiner.AddFace(piece);
                            pieces.Add(piece);
                        }
                    else
                        pieces.Add(face);
                    if (pieces.Count == 0)
                        return false;
                    foreach (sd3dFace piece in pieces)
                    {
                        Point3D p;
                        double margin;
                        if (!FaceSplitter.InteriorPoint(piece, out p, out margin))
                            continue;
                        double eps = Math.Min(1E-6 * size, margin / 4);
                        Point3D back = p + piece.OPNormal * -eps, front = p + piece.OPNormal * eps;
                        bool inBack = FacetSet.Contains(otherBox, back, eps) && other.Winding(back) > 0.5;
                        bool inFront = FacetSet.Contains(otherBox, front, eps) && other.Winding(front) > 0.5;
                        piece.IsInside = inBack;
                        piece.HaveBeenDetermined = true;
                        bool keep;
                        if (first)
                            keep = mode == 0 ? !inFront : mode == 1 ? inBack : !inBack;
                        else
                            keep = inBack == inFront && (mode == 0 ? !inBack : inBack);
                        if (keep)
                            (first ? keptA : keptB).Add(piece);
                    }
                }
            }
            if (mode != 1)
            {
                solidA.Faces = new List<sd3dFace>();
                foreach (sd3dFace face in keptA)
                    solidA.AddFacet(face);
            }
            if (mode == 0)
            {
                solidB.Faces = new List<sd3dFace>();
                foreach (sd3dFace face in keptB)
                    solidB.AddFacet(face);
                return true;
            }
            if (mode == 1)
                foreach (sd3dFace face in keptA)
                    result.AddFacet(face);
            foreach (sd3dFace face in keptB)
            {
                if (mode == 2)
                    face.FlipFacePoints();
                result.AddFacet(face);
            }
            return true;
        }

        #endregion

        /// <summary>The diagonal of the box around A and B, 1 at least.</summary>
        private static double BooleanSize(sd3dSolid solidA, sd3dSolid solidB)
        {
            sdBox box = FacetSet.Union(FacetSet.BoxOf(solidA), FacetSet.BoxOf(solidB));
            return Math.Max(1, box.min.Distance(box.max));
        }

        /// <summary>The length below which points of A and B count as one.</summary>
        private static double BooleanTolerance(sd3dSolid solidA, sd3dSolid solidB)
        {
            return Math.Max(SolidFace.nomalLineLen, 1E-9 * BooleanSize(solidA, solidB));
        }

        /// <summary>
        /// Adds what the facet i of a and the facet j of b share. Crossing facets share a segment,
        /// bounded by the points where the edges of each pass through the other's plane; those
        /// points are worked out from the edge alone, so the faces on both sides of an edge get
        /// the same point. Facets in one plane cut each other along their faces' edges.
        /// </summary>
        private static void Intersect(List<SolidFace> intersections, FacetSet a, int i, FacetSet b, int j, double tol)
        {
            Point3D[] ta = a.Triangle(i), tb = b.Triangle(j);
            double[] da = b.Distances(ta, tol), db = a.Distances(tb, tol);
            if (Apart(da) || Apart(db))
                return;
            if (da[0] == 0 && da[1] == 0 && da[2] == 0 || db[0] == 0 && db[1] == 0 && db[2] == 0)
            {
                foreach (Point3D[] edge in b.FaceEdges(j))
                {
                    Point3D[] clipped = a.Clip(i, edge[0], edge[1], tol);
                    if (clipped != null)
                        intersections.Add(new SolidFace(a.Face, null, clipped[0], clipped[1]));
                }
                foreach (Point3D[] edge in a.FaceEdges(i))
                {
                    Point3D[] clipped = b.Clip(j, edge[0], edge[1], tol);
                    if (clipped != null)
                        intersections.Add(new SolidFace(null, b.Face, clipped[0], clipped[1]));
                }
                return;
            }
            List<Point3D> onA = OnPlane(ta, da), onB = OnPlane(tb, db);
            if (onA.Count < 2 || onB.Count < 2)
                return;
            Point3D line = sdMath.CrossProduct(a.Face.OPNormal, b.Face.OPNormal);
            Point3D lowA, highA, lowB, highB;
            double minA = Span(onA, line, out lowA, out highA), maxA = sdMath.Dot(highA, line);
            double minB = Span(onB, line, out lowB, out highB), maxB = sdMath.Dot(highB, line);
            double length = Math.Sqrt(sdMath.Dot(line, line));
            if ((Math.Min(maxA, maxB) - Math.Max(minA, minB)) / length <= tol)
                return;
            intersections.Add(new SolidFace(a.Face, b.Face, minA >= minB ? lowA : lowB, maxA <= maxB ? highA : highB));
        }

        /// <summary>
        /// The segments with those that continue each other along one line, in the same faces,
        /// made one: facets of a face cut by the same plane give a segment each.
        /// </summary>
        private static List<SolidFace> Joined(List<SolidFace> segments, double tol)
        {
            for (int i = 0; i < segments.Count; i++)
                for (int j = segments.Count - 1; j > i; j--)
                {
                    SolidFace s = segments[i], t = segments[j];
                    if (s.First != t.First || s.Second != t.Second)
                        continue;
                    Point3D line = sdMath.Vector(s.End, s.Start);
                    double length = Math.Sqrt(sdMath.Dot(line, line));
                    line = line * (1 / length);
                    double a = sdMath.Dot(sdMath.Vector(t.Start, s.Start), line), b = sdMath.Dot(sdMath.Vector(t.End, s.Start), line);
                    if ((s.Start + line * a).Distance(t.Start) > tol || (s.Start + line * b).Distance(t.End) > tol
                        || Math.Max(a, b) < -tol || Math.Min(a, b) > length + tol)
                        continue;
                    if (Math.Min(a, b) < 0)
                        s.Start = a < b ? t.Start : t.End;
                    if (Math.Max(a, b) > length)
                        s.End = a > b ? t.Start : t.End;
                    segments.RemoveAt(j);
                    j = segments.Count;
                }
            return segments;
        }

        private static bool Apart(double[] d)
        {
            return d[0] > 0 && d[1] > 0 && d[2] > 0 || d[0] < 0 && d[1] < 0 && d[2] < 0;
        }

        /// <summary>The corners of the triangle on the plane and the points where its edges cross it.</summary>
        private static List<Point3D> OnPlane(Point3D[] triangle, double[] d)
        {
            List<Point3D> points = new List<Point3D>();
            for (int k = 0; k < 3; k++)
            {
                int m = (k + 1) % 3;
                if (d[k] == 0)
                    points.Add(triangle[k]);
                else if (d[k] * d[m] < 0)
                {
                    // The ends are taken in a fixed order, so that both faces of the edge get the same point.
                    bool swap = Less(triangle[m], triangle[k]);
                    Point3D p = swap ? triangle[m] : triangle[k], q = swap ? triangle[k] : triangle[m];
                    double dp = swap ? d[m] : d[k], dq = swap ? d[k] : d[m];
                    points.Add(p + sdMath.Vector(q, p) * (dp / (dp - dq)));
                }
            }
            return points;
        }

        private static bool Less(Point3D p, Point3D q)
        {
            return p.x < q.x || p.x == q.x && (p.y < q.y || p.y == q.y && p.z < q.z);
        }

        private static double Span(List<Point3D> points, Point3D line, out Point3D low, out Point3D high)
        {
            low = high = points[0];
            double min = sdMath.Dot(low, line), max = min;
            foreach (Point3D p in points)
            {
                double t = sdMath.Dot(p, line);
                if (t < min)
                {
                    min = t;
                    low = p;
                }
                if (t > max)
                {
                    max = t;
                    high = p;
                }
            }
            return min;
        }

        /// <summary>The profile's outline, counter-clockwise about its normal, which points towards +Z.</summary>
        private static List<Point3D> Profile(sdBase profile, out Point3D normal)
        {
            Point3D[] generated = null;
            profile.GetGeneratedPoints(ref generated);
            List<Point3D> points = Distinct(generated ?? new Point3D[0]);
            if (points.Count < 3)
                points = Distinct(profile.VertexList.ToArray());
            normal = new Point3D(0, 0, 0);
            for (int i = 0; i < points.Count; i++)
                normal = normal + sdMath.CrossProduct(points[i], points[(i + 1) % points.Count]);
            normal.Normalize();
            if (normal.z < 0)
            {
                normal = normal.InverseVec();
                points.Reverse();
            }
            return points;
        }

        private static List<Point3D> Distinct(Point3D[] points)
        {
            List<Point3D> result = new List<Point3D>();
            foreach (Point3D p in points)
                if (result.Count == 0 || result[result.Count - 1].Distance(p) > 1E-12 * Math.Max(1, Math.Abs(p.x) + Math.Abs(p.y) + Math.Abs(p.z)))
                    result.Add(p);
            while (result.Count > 1 && result[0].Distance(result[result.Count - 1]) <= 1E-12 * Math.Max(1, Math.Abs(result[0].x) + Math.Abs(result[0].y) + Math.Abs(result[0].z)))
                result.RemoveAt(result.Count - 1);
            return result;
        }

        private static sd3dSolid Extrude(sdBase profile, double height, double angle)
        {
            Point3D normal;
            List<Point3D> outline = Profile(profile, out normal);
            double inset = height / Math.Tan(angle * Math.PI / 180);
            List<Point3D> top = new List<Point3D>();
            for (int i = 0; i < outline.Count; i++)
            {
                Point3D before = Inward(outline[(i + outline.Count - 1) % outline.Count], outline[i], normal);
                Point3D after = Inward(outline[i], outline[(i + 1) % outline.Count], normal);
                top.Add(outline[i] + (before + after) * (inset / (1 + sdMath.Dot(before, after))) + normal * height);
            }
            return sd3dSolid.FromPolygons(Prism(outline, top));
        }

        /// <summary>The unit vector in the plane pointing into the outline from the edge ab.</summary>
        private static Point3D Inward(Point3D a, Point3D b, Point3D normal)
        {
            Point3D left = sdMath.CrossProduct(normal, sdMath.Vector(b, a));
            left.Normalize();
            return left;
        }

        /// <summary>
        /// The part of v square to the unit vector t, made a unit vector; any unit vector square to
        /// t when v runs along t.
        /// </summary>
        private static Point3D Across(Point3D v, Point3D t)
        {
            Point3D across = v + t * -sdMath.Dot(v, t);
            double length = Length(across);
            if (length > 1E-12 * Math.Max(1, Length(v)))
                return across * (1 / length);
            Point3D u, w;
            FaceSplitter.Axes(t, out u, out w);
            return u;
        }

        private static double Length(Point3D v)
        {
            return Math.Sqrt(sdMath.Dot(v, v));
        }

        private static List<Point3D> Circle(Point3D centre, double radius, int segments)
        {
            List<Point3D> ring = new List<Point3D>();
            for (int i = 0; i < segments; i++)
            {
                double a = 2 * Math.PI * i / segments;
                ring.Add(new Point3D(centre.x + radius * Math.Cos(a), centre.y + radius * Math.Sin(a), centre.z));
            }
            return ring;
        }

        private static List<Point3D> Shifted(List<Point3D> ring, Point3D offset)
        {
            return ring.ConvertAll(p => p + offset);
        }

        /// <summary>The faces between two rings of corners: the bottom, the top and a side per edge.</summary>
        private static List<Point3D[]> Prism(List<Point3D> bottom, List<Point3D> top)
        {
            List<Point3D[]> polygons = new List<Point3D[]>();
            Point3D[] under = bottom.ToArray();
            Array.Reverse(under);
            polygons.Add(under);
            polygons.Add(top.ToArray());
            for (int i = 0; i < bottom.Count; i++)
            {
                int j = (i + 1) % bottom.Count;
                polygons.Add(new Point3D[] { bottom[i], bottom[j], top[j], top[i] });
            }
            return polygons;
        }
    }
}
