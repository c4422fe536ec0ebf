using System;
using System.Collections.Generic;
using FaceMerging;
using Modeling;
using NativeInterop;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// A planar face of a solid. Arrows holds its loops one after another, the outer loop first
    /// and counter-clockwise seen from outside the solid, then the holes; each loop ends where it
    /// started. Facets is its triangulation.
    /// </summary>
    public class sd3dFace
    {
        public sd3dFace()
        {
            Arrows = new List<sd3dEdgePointer>();
            Vertexes = new List<sd3dVertex>();
            mRelatedEdgeStructs = new List<sd3dEdge>();
            Facets = new sd3dFacetList();
        }

        /// <summary>A face bounded by the loops, outer first; each pointer has an edge of its own until the solid links them.</summary>
        internal sd3dFace(List<List<sd3dVertex>> loops, Point3D normal)
            : this()
        {
            SetLoops(loops);
            OPNormal = normal;
        }

        /// <summary>Cleans the loops of repeated corners and spikes; a loop left with fewer than three corners goes.</summary>
        public void CleanLoops()
        {
            List<List<sd3dVertex>> loops = new List<List<sd3dVertex>>();
            foreach (List<sd3dVertex> loop in GetLoops())
            {
                List<sd3dVertex> clean = sd3dSolid.Clean(loop);
                if (clean.Count >= 3)
                    loops.Add(clean);
            }
            SetLoops(loops);
        }
        public List<sd3dEdgePointer> Arrows { get; set; }

        /// <summary>The number of edge pointers in all loops.</summary>
        public int PointerCount()
        {
            return Arrows.Count;
        }

        /// <summary>Sets the normal from the outline, as a face walked from loose edges has none of its own.</summary>
        public void ComputeFaceLineArea()
        {
            ComputePlane();
        }

        /// <summary>Lists the face's edges, each once, and makes the face the owner of its pointers.</summary>
        public void ComputeMoreThanOneKeyForEPList()
        {
            mRelatedEdgeStructs.Clear();
            Vertexes.Clear();
            foreach (sd3dEdgePointer pointer in Arrows)
            {
                pointer.ParentFace = this;
                Vertexes.Add(pointer.FromVertex());
                if (!mRelatedEdgeStructs.Contains(pointer.Edge))
                    mRelatedEdgeStructs.Add(pointer.Edge);
            }
        }

        /// <summary>Lays the face flat in Vf2d: the matrix takes its points into the plane's frame.</summary>
        public void BuildView2d(sdMatrix matrix)
        {
            List<List<Point2D>> flat = new List<List<Point2D>>();
            double size = 0;
            foreach (List<sd3dVertex> loop in GetLoops())
            {
                List<Point2D> points = new List<Point2D>();
                foreach (sd3dVertex vertex in loop)
                {
                    Point3D p = vertex.Point;
                    matrix.TransFormPts(ref p);
                    points.Add(new Point2D(p.x, p.y));
                    size = Math.Max(size, Math.Max(Math.Abs(p.x), Math.Abs(p.y)));
                }
                flat.Add(points);
            }
            Vf2d = new sd3dFaceView2d(flat, 1E-9 * Math.Max(1, size));
        }
        public int FaceAttribute { get; set; }
        public sd3dFacetList Facets { get; set; }

        /// <summary>Turns the face over: every loop runs the other way and the normal points back.</summary>
        public void FlipFacePoints()
        {
            List<List<sd3dVertex>> loops = GetLoops();
            for (int i = 0; i < loops.Count; i++)
                loops[i].Reverse();
            SetLoops(loops);
            OPNormal = OPNormal.InverseVec();
            Facets.Reverse();
        }

        /// <summary>Links the face, turned over by FlipFacePoints, into the edges of its solid again.</summary>
        public void FlipTheFace(sd3dSolid solid)
        {
            if (solid != null && solid.Faces.Contains(this))
                solid.BuildEdgeIndex();
        }

        /// <summary>The index in Arrows of the first pointer that uses the edge, or -1.</summary>
        public int IndexOfEdge(sd3dEdge edge)
        {
            for (int i = 0; i < Arrows.Count; i++)
                if (Arrows[i].Edge == edge)
                    return i;
            return -1;
        }

        public bool HaveBeenDetermined { get; set; }
        public List<sd3dVertex> OutlineVertices { get; set; }
        public int iAreaSign { get; set; }
        public List<sd3dFace> RelatedFaces { get; set; }
        /// <summary>Whether the loop walked so far has come back to where it began.</summary>
        public bool IsFaceOver()
        {
            return Arrows.Count > 2 && Arrows[Arrows.Count - 1].ToVertex() == Arrows[0].FromVertex();
        }

        /// <summary>Set by a Boolean operation when the face lies inside the other solid.</summary>
        public bool IsInside { get; set; }

        public bool IsLineFacet { get; set; }
        /// <summary>Whether the face has the other's corners and faces the other way, so the two cancel out.</summary>
        public bool IsMatchingFace(sd3dFace other)
        {
            return SameCorners(other) && sdMath.Dot(OPNormal, other.OPNormal) < 0;
        }
        public bool IsMergedFace { get; set; }
        /// <summary>Whether the face has the other's corners and faces the same way.</summary>
        public bool IsTheSameFace(sd3dFace other)
        {
            return SameCorners(other) && sdMath.Dot(OPNormal, other.OPNormal) > 0;
        }

        /// <summary>Takes the pointers that use the edge out of the loops and out of the edge's users.</summary>
        public void RemoveEdge(sd3dEdge edge)
        {
            Arrows.RemoveAll(pointer => pointer.Edge == edge);
            edge.Users.RemoveAll(pointer => pointer.ParentFace == this);
            Vertexes.Clear();
            foreach (sd3dEdgePointer pointer in Arrows)
                Vertexes.Add(pointer.FromVertex());
        }
        /// <summary>Marks how the outer loop winds about the normal, 1 counter-clockwise and -1 clockwise, and turns the normal to match.</summary>
        public void MarkOuterWinding()
        {
            List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
            SplitLoops(outer, new List<List<sd3dEdgePointer>>());
            Point3D sum = new Point3D(0, 0, 0);
            foreach (sd3dEdgePointer pointer in outer)
                sum = sum + sdMath.CrossProduct(pointer.Start_Pt(), pointer.ToVertex().Point);
            iAreaSign = sdMath.Dot(sum, OPNormal) < 0 ? -1 : 1;
            if (iAreaSign < 0)
                OPNormal = OPNormal.InverseVec();
        }

        /// <summary>Splits Arrows into the outer loop and the hole loops.</summary>
        public void SplitLoops(List<sd3dEdgePointer> outer, List<List<sd3dEdgePointer>> holes)
        {
            List<sd3dEdgePointer> loop = null;
            for (int i = 0; i < Arrows.Count; i++)
            {
                if (loop == null)
                {
                    loop = i == 0 ? outer : new List<sd3dEdgePointer>();
                    if (i > 0)
                        holes.Add(loop);
                }
                loop.Add(Arrows[i]);
                if (Arrows[i].ToVertex() == loop[0].FromVertex())
                    loop = null;
            }
        }

        public List<sd3dEdge> mRelatedEdgeStructs { get; set; }
        /// <summary>Holes that do not lie inside the outer loop become faces of their own, turned the other way, in faces.</summary>
        internal void SeparateStrayHoles(List<sd3dFace> faces, SolidCombiner combiner)
        {
            List<List<sd3dVertex>> loops = GetLoops();
            if (loops.Count < 2)
                return;
            Point3D u, v;
            FaceSplitter.Axes(OPNormal, out u, out v);
            List<List<Point2D>> outer = new List<List<Point2D>>();
            outer.Add(FaceSplitter.Project(loops[0], u, v));
            List<List<sd3dVertex>> kept = new List<List<sd3dVertex>>();
            kept.Add(loops[0]);
            for (int i = 1; i < loops.Count; i++)
            {
                List<List<Point2D>> hole = new List<List<Point2D>>();
                hole.Add(FaceSplitter.Project(loops[i], u, v));
                Point2D inside;
                double margin;
                if (!FaceSplitter.InteriorPoint(hole, out inside, out margin) || FaceSplitter.Inside(inside, outer))
                {
                    kept.Add(loops[i]);
                    continue;
                }
                List<sd3dVertex> loop = new List<sd3dVertex>(loops[i]);
                loop.Reverse();
                List<List<sd3dVertex>> own = new List<List<sd3dVertex>>();
                own.Add(loop);
                sd3dFace face = new sd3dFace(own, OPNormal);
                face.SourceSolid = SourceSolid;
                face.FaceAttribute = FaceAttribute;
                if (!combiner.ContainsFace(face))
                    faces.Add(face);
            }
            if (kept.Count < loops.Count)
                SetLoops(kept);
        }

        /// <summary>The solid the face belongs to now.</summary>
        public sd3dSolid OwnerSolid { get; set; }

        /// <summary>The unit normal, pointing out of the solid.</summary>
        public Point3D OPNormal { get; set; }

        /// <summary>Readies the pointers for walking outlines: the face owns them, none is walked yet.</summary>
        public void PrepareEdgeKeys()
        {
            foreach (sd3dEdgePointer pointer in Arrows)
            {
                pointer.Resolved_edge = false;
                pointer.IsStraightEdge = false;
            }
            ComputeMoreThanOneKeyForEPList();
        }
        /// <summary>Makes Vertexes the start vertices of the pointers again, after the loops were edited.</summary>
        public void UpdateVertexes()
        {
            Vertexes.Clear();
            foreach (sd3dEdgePointer pointer in Arrows)
                Vertexes.Add(pointer.FromVertex());
        }
        /// <summary>Takes in the loops of a face lying inside this one, facing the other way, as holes.</summary>
        public void RelevantFaceLines(sd3dFace inner)
        {
            foreach (sd3dEdgePointer pointer in inner.Arrows)
            {
                pointer.ParentFace = this;
                Arrows.Add(pointer);
                Vertexes.Add(pointer.FromVertex());
                if (!mRelatedEdgeStructs.Contains(pointer.Edge))
                    mRelatedEdgeStructs.Add(pointer.Edge);
            }
        }
        public bool RemovableFacets { get; set; }
        /// <summary>
        /// The pointer not yet walked that goes on from where previous ends, its start within tolerance of that
        /// end, one from the same vertex first; it is marked walked. Null when there is none.
        /// </summary>
        public static sd3dEdgePointer Search(sd3dEdgePointer previous, List<sd3dEdgePointer> pointers, double tolerance)
        {
            sd3dVertex end = previous.ToVertex();
            sd3dEdgePointer found = null;
            foreach (sd3dEdgePointer pointer in pointers)
            {
                if (pointer.Resolved_edge || pointer == previous)
                    continue;
                if (pointer.FromVertex() == end)
                {
                    found = pointer;
                    break;
                }
                if (found == null && pointer.Start_Pt().Distance(end.Point) <= tolerance)
                    found = pointer;
            }
            if (found != null)
                found.Resolved_edge = true;
            return found;
        }

        /// <summary>
        /// Of the pointers not yet walked that start where previous ends, the one turning furthest to the
        /// left about the normal; it is marked walked. Null when there is none.
        /// </summary>
        public static sd3dEdgePointer SearchMaxAng(sd3dEdgePointer previous, List<sd3dEdgePointer> pointers, Point3D normal)
        {
            sd3dVertex end = previous.ToVertex();
            Point3D into = sdMath.Vector(end.Point, previous.Start_Pt());
            sd3dEdgePointer found = null;
            double best = double.NegativeInfinity;
            foreach (sd3dEdgePointer pointer in pointers)
            {
                if (pointer.Resolved_edge || pointer == previous || pointer.FromVertex() != end)
                    continue;
                Point3D from = sdMath.Vector(pointer.ToVertex().Point, end.Point);
                double angle = Math.Atan2(sdMath.Dot(sdMath.CrossProduct(into, from), normal), sdMath.Dot(into, from));
                if (angle > best)
                {
                    best = angle;
                    found = pointer;
                }
            }
            if (found != null)
                found.Resolved_edge = true;
            return found;
        }

        /// <summary>
        /// Marks how the walked loop winds about the normal: iAreaSign 1 and the normal itself
        /// when counter-clockwise, -1 and the reversed normal when clockwise.
        /// </summary>
        public void SetTheJudgeMark(Point3D normal)
        {
            Point3D sum = new Point3D(0, 0, 0);
            foreach (sd3dEdgePointer pointer in Arrows)
                sum = sum + sdMath.CrossProduct(pointer.Start_Pt(), pointer.ToVertex().Point);
            iAreaSign = sdMath.Dot(sum, normal) < 0 ? -1 : 1;
            OPNormal = iAreaSign < 0 ? normal.InverseVec() : normal;
        }

        /// <summary>The operand of a Boolean operation the face came from.</summary>
        public sd3dSolid SourceSolid { get; set; }

        /// <summary>The edge pointers of the loops, as the face wrapper edits them.</summary>
        public List<sd3dEdgePointer> EdgePointers
        {
            get { return Arrows; }
            set { Arrows = value; }
        }

        /// <summary>Makes the face the owner of its pointers and lists its edges.</summary>
        public void AdoptPointers()
        {
            ComputeMoreThanOneKeyForEPList();
        }
        /// <summary>The offset of the point from the face's plane, along the normal.</summary>
        public Point3D OffsetFromPlane(Point3D point)
        {
            return OPNormal * sdMath.Dot(OPNormal, sdMath.Vector(point, Origin()));
        }

        /// <summary>The start vertex of every pointer, in loop order.</summary>
        public List<sd3dVertex> Vertexes { get; set; }

        public sd3dFaceView2d Vf2d { get; set; }
        /// <summary>The origin of the face: the first corner of its outer loop.</summary>
        public Point3D Origin()
        {
            return Arrows[0].Start_Pt();
        }
        /// <summary>
        /// Sorts the face into the solid the operation puts it in, by its IsInside mark: 0
        /// (union) keeps the outside faces in their operand, 1 (intersection) puts the inside ones
        /// in the result, 2 (subtraction) keeps the first operand's outside faces in it and puts
        /// the second's inside ones, turned over, in the result. A kept face goes to the coplanar
        /// merger and to the sideFaces whose straight corners are removed later; a face not kept
        /// leaves its operand. False when the face was never judged.
        /// </summary>
        internal bool SortIntoSolid(sd3dSolid result, List<sd3dFace> pendingFaces, int operation, FaceMergeManager merger, sd3dSolid firstSolid, sd3dSolid secondSolid, List<sd3dFace> sideFaces)
        {
            if (!HaveBeenDetermined)
                return false;
            bool first = SourceSolid != secondSolid;
            sd3dSolid source = first ? firstSolid : secondSolid;
            bool keep = operation == 0 ? !IsInside : operation == 1 ? IsInside : first ? !IsInside : IsInside;
            source.RemoveTopFaces(this);
            pendingFaces.Remove(this);
            if (!keep)
                return true;
            if (operation == 2 && !first)
                FlipFacePoints();
            sd3dSolid target = operation == 0 || operation == 2 && first ? source : result;
            target.AddFacet(this);
            merger.ToggleFace(this);
            if (!sideFaces.Contains(this))
                sideFaces.Add(this);
            return true;
        }

        /// <summary>Works out the normal again from the outer loop.</summary>
        public void RecomputeNormal()
        {
            ComputePlane();
        }

        /// <summary>Loops after the first that wind the same way as the outer loop are outer loops of faces of their own, which go to faces.</summary>
        internal void SeparateOuterLoops(List<sd3dFace> faces, SolidCombiner combiner)
        {
            List<List<sd3dVertex>> loops = GetLoops();
            if (loops.Count < 2)
                return;
            Point3D u, v;
            FaceSplitter.Axes(OPNormal, out u, out v);
            List<List<sd3dVertex>> kept = new List<List<sd3dVertex>>();
            kept.Add(loops[0]);
            for (int i = 1; i < loops.Count; i++)
            {
                if (FaceSplitter.Area(FaceSplitter.Project(loops[i], u, v)) <= 0)
                {
                    kept.Add(loops[i]);
                    continue;
                }
                List<List<sd3dVertex>> own = new List<List<sd3dVertex>>();
                own.Add(loops[i]);
                sd3dFace face = new sd3dFace(own, OPNormal);
                face.SourceSolid = SourceSolid;
                face.FaceAttribute = FaceAttribute;
                if (!combiner.ContainsFace(face))
                    faces.Add(face);
            }
            if (kept.Count < loops.Count)
                SetLoops(kept);
        }

        /// <summary>
        /// Removes the straight-line vertices of the face: corners between two collinear edges
        /// that no third edge meets, found where Boolean operations cut edges. They go from this
        /// face and from the face across, which only may be when it is not null.
        /// </summary>
        public void RemoveStraightVertices(sd3dFace only)
        {
            List<sd3dVertex> straight = new List<sd3dVertex>();
            List<sd3dFace> across = new List<sd3dFace>();
            List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
            List<List<sd3dEdgePointer>> loops = new List<List<sd3dEdgePointer>>();
            SplitLoops(outer, loops);
            loops.Insert(0, outer);
            foreach (List<sd3dEdgePointer> loop in loops)
            {
                int kept = loop.Count;
                for (int i = 0; i < loop.Count && kept > 3; i++)
                {
                    sd3dEdgePointer into = loop[(i + loop.Count - 1) % loop.Count];
                    sd3dEdgePointer from = loop[i];
                    sd3dVertex v = from.FromVertex();
                    Point3D a = into.FromVertex().Point, b = from.ToVertex().Point;
                    if (v.Edges.Count != 2 || !FaceSplitter.OnSegment(v.Point, a, b, 1E-9 * Math.Max(1, a.Distance(b))))
                        continue;
                    List<sd3dFace> others = new List<sd3dFace>();
                    from.AddFacesAcross(others, this);
                    if (others.Count != 1 || only != null && others[0] != only)
                        continue;
                    straight.Add(v);
                    kept--;
                    if (!across.Contains(others[0]))
                        across.Add(others[0]);
                }
            }
            if (straight.Count == 0)
                return;
            across.Add(this);
            foreach (sd3dFace face in across)
            {
                List<List<sd3dVertex>> faceLoops = face.GetLoops();
                for (int i = 0; i < faceLoops.Count; i++)
                    faceLoops[i].RemoveAll(straight.Contains);
                face.SetLoops(faceLoops);
            }
            OwnerSolid.BuildEdgeIndex();
        }

        /// <summary>Triangulates the face again.</summary>
        public void Retriangulate()
        {
            Triangulate();
        }
        /// <summary>
        /// Puts the edge in place of the run of pointers lying along it, in each loop that has
        /// one; a pointer of the run that already uses the edge is kept for it.
        /// </summary>
        public void ReplaceRunByEdge(sd3dEdge edge)
        {
            Point3D a = edge.Start.Point, b = edge.End.Point;
            double tolerance = 1E-9 * Math.Max(1, a.Distance(b));
            List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
            List<List<sd3dEdgePointer>> loops = new List<List<sd3dEdgePointer>>();
            SplitLoops(outer, loops);
            loops.Insert(0, outer);
            bool changed = false;
            foreach (List<sd3dEdgePointer> loop in loops)
            {
                List<bool> along = new List<bool>();
                int count = 0;
                foreach (sd3dEdgePointer pointer in loop)
                {
                    bool on = FaceSplitter.OnSegment(pointer.Start_Pt(), a, b, tolerance) && FaceSplitter.OnSegment(pointer.ToVertex().Point, a, b, tolerance);
                    along.Add(on);
                    if (on)
                        count++;
                }
                if (count == 0 || count == loop.Count || count == 1 && loop[along.IndexOf(true)].Edge == edge)
                    continue;
                int first = 0;
                while (!along[first] || along[(first + loop.Count - 1) % loop.Count])
                    first++;
                sd3dEdgePointer merged = null;
                for (int i = 0; i < loop.Count; i++)
                    if (along[i] && loop[i].Edge == edge)
                        merged = loop[i];
                if (merged == null)
                {
                    merged = new sd3dEdgePointer(edge, true);
                    merged.ParentFace = this;
                }
                merged.Forward = sdMath.Dot(sdMath.Vector(loop[first].ToVertex().Point, loop[first].Start_Pt()), sdMath.Vector(b, a)) > 0;
                List<sd3dEdgePointer> result = new List<sd3dEdgePointer>();
                result.Add(merged);
                for (int k = 1; k < loop.Count; k++)
                {
                    int i = (first + k) % loop.Count;
                    if (!along[i])
                        result.Add(loop[i]);
                }
                loop.Clear();
                loop.AddRange(result);
                changed = true;
            }
            if (!changed)
                return;
            Arrows.Clear();
            Vertexes.Clear();
            foreach (List<sd3dEdgePointer> loop in loops)
                foreach (sd3dEdgePointer pointer in loop)
                {
                    Arrows.Add(pointer);
                    Vertexes.Add(pointer.FromVertex());
                }
        }

        /// <summary>Whether both faces have as many corners and each corner of this one lies on one of the other's.</summary>
        private bool SameCorners(sd3dFace other)
        {
            if (Arrows.Count != other.Arrows.Count)
                return false;
            double tolerance = OwnerSolid != null ? OwnerSolid.Tolerance() : 1E-9;
            foreach (sd3dEdgePointer pointer in Arrows)
            {
                Point3D p = pointer.Start_Pt();
                bool found = false;
                foreach (sd3dEdgePointer otherPointer in other.Arrows)
                    if (otherPointer.Start_Pt().Distance(p) <= tolerance)
                    {
                        found = true;
                        break;
                    }
                if (!found)
                    return false;
            }
            return true;
        }

        /// <summary>The loops as runs of vertices, outer first.</summary>
        internal List<List<sd3dVertex>> GetLoops()
        {
            List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
            List<List<sd3dEdgePointer>> holes = new List<List<sd3dEdgePointer>>();
            SplitLoops(outer, holes);
            holes.Insert(0, outer);
            List<List<sd3dVertex>> loops = new List<List<sd3dVertex>>();
            foreach (List<sd3dEdgePointer> pointers in holes)
            {
                List<sd3dVertex> loop = new List<sd3dVertex>();
                foreach (sd3dEdgePointer pointer in pointers)
                    loop.Add(pointer.FromVertex());
                loops.Add(loop);
            }
            return loops;
        }

        /// <summary>Replaces the loops; the owning solid links the new pointers to shared edges.</summary>
        internal void SetLoops(List<List<sd3dVertex>> loops)
        {
            Arrows.Clear();
            Vertexes.Clear();
            foreach (List<sd3dVertex> loop in loops)
            {
                for (int i = 0; i < loop.Count; i++)
                {
                    sd3dEdgePointer pointer = new sd3dEdgePointer(new sd3dEdge(loop[i], loop[(i + 1) % loop.Count]), true);
                    pointer.ParentFace = this;
                    Arrows.Add(pointer);
                    Vertexes.Add(loop[i]);
                }
            }
        }

        /// <summary>A copy with the same loops, normal and facets, its vertices mapped when map is given.</summary>
        internal sd3dFace Copy(Dictionary<sd3dVertex, sd3dVertex> map)
        {
            List<List<sd3dVertex>> loops = GetLoops();
            if (map != null)
                foreach (List<sd3dVertex> loop in loops)
                    for (int i = 0; i < loop.Count; i++)
                        loop[i] = map[loop[i]];
            sd3dFace copy = new sd3dFace(loops, OPNormal);
            copy.Facets = Facets.Copy(map);
            copy.SourceSolid = SourceSolid;
            copy.FaceAttribute = FaceAttribute;
            return copy;
        }

        /// <summary>Sets OPNormal from the outer loop and returns the outer loop's area.</summary>
        internal double ComputePlane()
        {
            Point3D sum = new Point3D(0, 0, 0);
            for (int i = 0; i < Arrows.Count; i++)
            {
                Point3D a = Arrows[i].FromVertex().Point, b = Arrows[i].ToVertex().Point;
                sum = sum + sdMath.CrossProduct(a, b);
                if (Arrows[i].ToVertex() == Arrows[0].FromVertex())
                    break;
            }
            double length = Math.Sqrt(sdMath.Dot(sum, sum));
            if (length > 0)
                OPNormal = sum * (1 / length);
            return length / 2;
        }

        /// <summary>Triangulates the loops into Facets, in the plane of the face.</summary>
        internal void Triangulate()
        {
            List<List<sd3dVertex>> loops = GetLoops();
            Point3D u, v;
            FaceSplitter.Axes(OPNormal, out u, out v);
            List<sd3dVertex> corners = new List<sd3dVertex>();
            List<int> segments = new List<int>();
            List<double> holes = new List<double>();
            for (int l = 0; l < loops.Count; l++)
            {
                int first = corners.Count;
                corners.AddRange(loops[l]);
                for (int i = 0; i < loops[l].Count; i++)
                {
                    segments.Add(first + i);
                    segments.Add(first + (i + 1) % loops[l].Count);
                }
                if (l > 0)
                {
                    List<List<Point2D>> hole = new List<List<Point2D>>();
                    hole.Add(FaceSplitter.Project(loops[l], u, v));
                    Point2D inside;
                    double margin;
                    if (FaceSplitter.InteriorPoint(hole, out inside, out margin))
                    {
                        holes.Add(inside.x);
                        holes.Add(inside.y);
                    }
                }
            }
            List<Point2D> flat = FaceSplitter.Project(corners, u, v);
            double[] points = new double[2 * flat.Count];
            for (int i = 0; i < flat.Count; i++)
            {
                points[2 * i] = flat[i].x;
                points[2 * i + 1] = flat[i].y;
            }
            double[] outPoints = new double[points.Length];
            int[] triangles = new int[6 * corners.Count];
            int outCount = 0, triangleCount = 0;
            NativeSolverBinding.Solver("pzQY", points, corners.Count, segments.ToArray(), segments.Count / 2, holes.ToArray(), holes.Count / 2, outPoints, ref outCount, triangles, ref triangleCount);
            Facets.Corners.Clear();
            for (int i = 0; i < triangleCount; i++)
            {
                int a = triangles[3 * i], b = triangles[3 * i + 1], c = triangles[3 * i + 2];
                double turn = (flat[b].x - flat[a].x) * (flat[c].y - flat[a].y) - (flat[b].y - flat[a].y) * (flat[c].x - flat[a].x);
                Facets.Corners.Add(corners[a]);
                Facets.Corners.Add(corners[turn < 0 ? c : b]);
                Facets.Corners.Add(corners[turn < 0 ? b : c]);
            }
        }
    }
}
