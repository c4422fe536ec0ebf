using System;
using System.Collections.Generic;
using FaceMerging2;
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
        public void Aixtn1EW1M()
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
        public int aRuFkdi1Y()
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
                Vertexes.Add(pointer.pSRS1vl8H());
                if (!mRelatedEdgeStructs.Contains(pointer.Edge))
                    mRelatedEdgeStructs.Add(pointer.Edge);
            }
        }

        /// <summary>Lays the face flat in Vf2d: the matrix takes its points into the plane's frame.</summary>
        public void DetermineGridType(sdMatrix a0)
        {
            List<List<Point2D>> flat = new List<List<Point2D>>();
            double size = 0;
            foreach (List<sd3dVertex> loop in GetLoops())
            {
                List<Point2D> points = new List<Point2D>();
                foreach (sd3dVertex vertex in loop)
                {
                    Point3D p = vertex.Point;
                    a0.TransFormPts(ref p);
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
        public void FlipTheFace(sd3dSolid a0)
        {
            if (a0 != null && a0.Faces.Contains(this))
                a0.BuildEdgeIndex();
        }

        /// <summary>The index in Arrows of the first pointer that uses the edge, or -1.</summary>
        public int g4mtY1kLSX(sd3dEdge edge)
        {
            for (int i = 0; i < Arrows.Count; i++)
                if (Arrows[i].Edge == edge)
                    return i;
            return -1;
        }

        public bool HaveBeenDetermined { get; set; }
        public List<sd3dVertex> hcugDsxPpL { get; set; }
        public int iAreaSign { get; set; }
        public List<sd3dFace> iIIg6ROe2E { get; set; }
        /// <summary>Whether the loop walked so far has come back to where it began.</summary>
        public bool IsFaceOver()
        {
            return Arrows.Count > 2 && Arrows[Arrows.Count - 1].I8VBW6Tw4() == Arrows[0].pSRS1vl8H();
        }

        /// <summary>Set by a Boolean operation when the face lies inside the other solid.</summary>
        public bool IsInside { get; set; }

        public bool IsLnFacet { get; set; }
        /// <summary>Whether the face has the other's corners and faces the other way, so the two cancel out.</summary>
        public bool IsMatchingFace(sd3dFace a0)
        {
            return SameCorners(a0) && sdMath.Dot(OPNormal, a0.OPNormal) < 0;
        }
        public bool IsMergedFace { get; set; }
        /// <summary>Whether the face has the other's corners and faces the same way.</summary>
        public bool IsTheSameFace(sd3dFace a0)
        {
            return SameCorners(a0) && sdMath.Dot(OPNormal, a0.OPNormal) > 0;
        }

        /// <summary>Takes the pointers that use the edge out of the loops and out of the edge's users.</summary>
        public void k5MgqHg7uB(sd3dEdge a0)
        {
            Arrows.RemoveAll(pointer => pointer.Edge == a0);
            a0.Users.RemoveAll(pointer => pointer.ParentFace == this);
            Vertexes.Clear();
            foreach (sd3dEdgePointer pointer in Arrows)
                Vertexes.Add(pointer.pSRS1vl8H());
        }
        /// <summary>Marks how the outer loop winds about the normal, 1 counter-clockwise and -1 clockwise, and turns the normal to match.</summary>
        public void KEgtz4CVW1()
        {
            List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
            lC0t0R54lf(outer, new List<List<sd3dEdgePointer>>());
            Point3D sum = new Point3D(0, 0, 0);
            foreach (sd3dEdgePointer pointer in outer)
                sum = sum + sdMath.CrossProduct(pointer.Start_Pt(), pointer.I8VBW6Tw4().Point);
            iAreaSign = sdMath.Dot(sum, OPNormal) < 0 ? -1 : 1;
            if (iAreaSign < 0)
                OPNormal = OPNormal.InverseVec();
        }

        /// <summary>Splits Arrows into the outer loop and the hole loops.</summary>
        public void lC0t0R54lf(List<sd3dEdgePointer> outer, List<List<sd3dEdgePointer>> holes)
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
                if (Arrows[i].I8VBW6Tw4() == loop[0].pSRS1vl8H())
                    loop = null;
            }
        }

        public List<sd3dEdge> mRelatedEdgeStructs { get; set; }
        /// <summary>Holes that do not lie inside the outer loop become faces of their own, turned the other way, in a0.</summary>
        internal void N3lgtjRJHL(List<sd3dFace> a0, SolidCombiner a1)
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
                if (!a1.ContainsFace(face))
                    a0.Add(face);
            }
            if (kept.Count < loops.Count)
                SetLoops(kept);
        }

        /// <summary>The solid the face belongs to now.</summary>
        public sd3dSolid ontology { get; set; }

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
        public void PXQtNadT5x()
        {
            Vertexes.Clear();
            foreach (sd3dEdgePointer pointer in Arrows)
                Vertexes.Add(pointer.pSRS1vl8H());
        }
        /// <summary>Takes in the loops of a face lying inside this one, facing the other way, as holes.</summary>
        public void RelevantFaceLines(sd3dFace a0)
        {
            foreach (sd3dEdgePointer pointer in a0.Arrows)
            {
                pointer.ParentFace = this;
                Arrows.Add(pointer);
                Vertexes.Add(pointer.pSRS1vl8H());
                if (!mRelatedEdgeStructs.Contains(pointer.Edge))
                    mRelatedEdgeStructs.Add(pointer.Edge);
            }
        }
        public bool RemovableFacets { get; set; }
        /// <summary>
        /// The pointer not yet walked that goes on from where a0 ends, its start within a2 of that
        /// end, one from the same vertex first; it is marked walked. Null when there is none.
        /// </summary>
        public static sd3dEdgePointer Search(sd3dEdgePointer a0, List<sd3dEdgePointer> a1, double a2)
        {
            sd3dVertex end = a0.I8VBW6Tw4();
            sd3dEdgePointer found = null;
            foreach (sd3dEdgePointer pointer in a1)
            {
                if (pointer.Resolved_edge || pointer == a0)
                    continue;
                if (pointer.pSRS1vl8H() == end)
                {
                    found = pointer;
                    break;
                }
                if (found == null && pointer.Start_Pt().Distance(end.Point) <= a2)
                    found = pointer;
            }
            if (found != null)
                found.Resolved_edge = true;
            return found;
        }

        /// <summary>
        /// Of the pointers not yet walked that start where a0 ends, the one turning furthest to the
        /// left about the normal; it is marked walked. Null when there is none.
        /// </summary>
        public static sd3dEdgePointer SearchMaxAng(sd3dEdgePointer a0, List<sd3dEdgePointer> a1, Point3D a2)
        {
            sd3dVertex end = a0.I8VBW6Tw4();
            Point3D into = sdMath.Vector(end.Point, a0.Start_Pt());
            sd3dEdgePointer found = null;
            double best = double.NegativeInfinity;
            foreach (sd3dEdgePointer pointer in a1)
            {
                if (pointer.Resolved_edge || pointer == a0 || pointer.pSRS1vl8H() != end)
                    continue;
                Point3D from = sdMath.Vector(pointer.I8VBW6Tw4().Point, end.Point);
                double angle = Math.Atan2(sdMath.Dot(sdMath.CrossProduct(into, from), a2), sdMath.Dot(into, from));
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
        public void SetTheJudgeMark(Point3D a0)
        {
            Point3D sum = new Point3D(0, 0, 0);
            foreach (sd3dEdgePointer pointer in Arrows)
                sum = sum + sdMath.CrossProduct(pointer.Start_Pt(), pointer.I8VBW6Tw4().Point);
            iAreaSign = sdMath.Dot(sum, a0) < 0 ? -1 : 1;
            OPNormal = iAreaSign < 0 ? a0.InverseVec() : a0;
        }

        /// <summary>The operand of a Boolean operation the face came from.</summary>
        public sd3dSolid SourceSolid { get; set; }

        /// <summary>The edge pointers of the loops, as the face wrapper edits them.</summary>
        public List<sd3dEdgePointer> sy6gKUSjZW
        {
            get { return Arrows; }
            set { Arrows = value; }
        }

        /// <summary>Makes the face the owner of its pointers and lists its edges.</summary>
        public void UmJtGHTkFQ()
        {
            ComputeMoreThanOneKeyForEPList();
        }
        /// <summary>The offset of the point from the face's plane, along the normal.</summary>
        public Point3D uov5IHvt9(Point3D a0)
        {
            return OPNormal * sdMath.Dot(OPNormal, sdMath.Vector(a0, vk()));
        }

        /// <summary>The start vertex of every pointer, in loop order.</summary>
        public List<sd3dVertex> Vertexes { get; set; }

        public sd3dFaceView2d Vf2d { get; set; }
        /// <summary>The origin of the face: the first corner of its outer loop.</summary>
        public Point3D vk()
        {
            return Arrows[0].Start_Pt();
        }
        /// <summary>
        /// Sorts the face into the solid the operation a2 puts it in, by its IsInside mark: 0
        /// (union) keeps the outside faces in their operand, 1 (intersection) puts the inside ones
        /// in the result a0, 2 (subtraction) keeps the first operand's outside faces in it and puts
        /// the second's inside ones, turned over, in the result. A kept face goes to the coplanar
        /// mergers a3 and to the faces a6 whose straight corners are removed later; a face not kept
        /// leaves its operand. False when the face was never judged.
        /// </summary>
        internal bool vp(sd3dSolid a0, List<sd3dFace> a1, int a2, FaceMergeManager a3, sd3dSolid a4, sd3dSolid a5, List<sd3dFace> a6)
        {
            if (!HaveBeenDetermined)
                return false;
            bool first = SourceSolid != a5;
            sd3dSolid source = first ? a4 : a5;
            bool keep = a2 == 0 ? !IsInside : a2 == 1 ? IsInside : first ? !IsInside : IsInside;
            source.RemoveTopFaces(this);
            a1.Remove(this);
            if (!keep)
                return true;
            if (a2 == 2 && !first)
                FlipFacePoints();
            sd3dSolid target = a2 == 0 || a2 == 2 && first ? source : a0;
            target.AddFacet(this);
            a3.ToggleFace(this);
            if (!a6.Contains(this))
                a6.Add(this);
            return true;
        }

        /// <summary>Works out the normal again from the outer loop.</summary>
        public void vw()
        {
            ComputePlane();
        }

        /// <summary>Loops after the first that wind the same way as the outer loop are outer loops of faces of their own, which go to a0.</summary>
        internal void vx(List<sd3dFace> a0, SolidCombiner a1)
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
                if (!a1.ContainsFace(face))
                    a0.Add(face);
            }
            if (kept.Count < loops.Count)
                SetLoops(kept);
        }

        /// <summary>
        /// Removes the straight-line vertices of the face: corners between two collinear edges
        /// that no third edge meets, found where Boolean operations cut edges. They go from this
        /// face and from the face across, which only may be when it is not null.
        /// </summary>
        public void x6vtEQFjGT(sd3dFace only)
        {
            List<sd3dVertex> straight = new List<sd3dVertex>();
            List<sd3dFace> across = new List<sd3dFace>();
            List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
            List<List<sd3dEdgePointer>> loops = new List<List<sd3dEdgePointer>>();
            lC0t0R54lf(outer, loops);
            loops.Insert(0, outer);
            foreach (List<sd3dEdgePointer> loop in loops)
            {
                int kept = loop.Count;
                for (int i = 0; i < loop.Count && kept > 3; i++)
                {
                    sd3dEdgePointer into = loop[(i + loop.Count - 1) % loop.Count];
                    sd3dEdgePointer from = loop[i];
                    sd3dVertex v = from.pSRS1vl8H();
                    Point3D a = into.pSRS1vl8H().Point, b = from.I8VBW6Tw4().Point;
                    if (v.Edges.Count != 2 || !FaceSplitter.OnSegment(v.Point, a, b, 1E-9 * Math.Max(1, a.Distance(b))))
                        continue;
                    List<sd3dFace> others = new List<sd3dFace>();
                    from.SXaCN9Fyn(others, this);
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
            ontology.BuildEdgeIndex();
        }

        /// <summary>Triangulates the face again.</summary>
        public void XX7ggP5vTx()
        {
            Triangulate();
        }
        /// <summary>
        /// Puts the edge in place of the run of pointers lying along it, in each loop that has
        /// one; a pointer of the run that already uses the edge is kept for it.
        /// </summary>
        public void xYCtWu64df(sd3dEdge a0)
        {
            Point3D a = a0.Start.Point, b = a0.End.Point;
            double tolerance = 1E-9 * Math.Max(1, a.Distance(b));
            List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
            List<List<sd3dEdgePointer>> loops = new List<List<sd3dEdgePointer>>();
            lC0t0R54lf(outer, loops);
            loops.Insert(0, outer);
            bool changed = false;
            foreach (List<sd3dEdgePointer> loop in loops)
            {
                List<bool> along = new List<bool>();
                int count = 0;
                foreach (sd3dEdgePointer pointer in loop)
                {
                    bool on = FaceSplitter.OnSegment(pointer.Start_Pt(), a, b, tolerance) && FaceSplitter.OnSegment(pointer.I8VBW6Tw4().Point, a, b, tolerance);
                    along.Add(on);
                    if (on)
                        count++;
                }
                if (count == 0 || count == loop.Count || count == 1 && loop[along.IndexOf(true)].Edge == a0)
                    continue;
                int first = 0;
                while (!along[first] || along[(first + loop.Count - 1) % loop.Count])
                    first++;
                sd3dEdgePointer merged = null;
                for (int i = 0; i < loop.Count; i++)
                    if (along[i] && loop[i].Edge == a0)
                        merged = loop[i];
                if (merged == null)
                {
                    merged = new sd3dEdgePointer(a0, true);
                    merged.ParentFace = this;
                }
                merged.Forward = sdMath.Dot(sdMath.Vector(loop[first].I8VBW6Tw4().Point, loop[first].Start_Pt()), sdMath.Vector(b, a)) > 0;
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
                    Vertexes.Add(pointer.pSRS1vl8H());
                }
        }

        /// <summary>Whether both faces have as many corners and each corner of this one lies on one of the other's.</summary>
        private bool SameCorners(sd3dFace other)
        {
            if (Arrows.Count != other.Arrows.Count)
                return false;
            double tolerance = ontology != null ? ontology.Tolerance() : 1E-9;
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
            lC0t0R54lf(outer, holes);
            holes.Insert(0, outer);
            List<List<sd3dVertex>> loops = new List<List<sd3dVertex>>();
            foreach (List<sd3dEdgePointer> pointers in holes)
            {
                List<sd3dVertex> loop = new List<sd3dVertex>();
                foreach (sd3dEdgePointer pointer in pointers)
                    loop.Add(pointer.pSRS1vl8H());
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
                Point3D a = Arrows[i].pSRS1vl8H().Point, b = Arrows[i].I8VBW6Tw4().Point;
                sum = sum + sdMath.CrossProduct(a, b);
                if (Arrows[i].I8VBW6Tw4() == Arrows[0].pSRS1vl8H())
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
