using System;
using System.Collections.Generic;
using Display;
using QuataFen.sdGeometry;
using RenderEffects;
using SurfaceShading;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// A closed solid bounded by planar faces. The faces' loops run through edge pointers to
    /// edges shared by the two faces beside them (BuildEdgeIndex links them); Vertices holds the
    /// vertices and Triangles the triangles of all facets, indexing them.
    /// </summary>
    public partial class sd3dSolid : sdBase, ShadedObject, GouraudObject
    {
        private List<sd3dFace> savedFaces;

        public sd3dSolid()
        {
            Faces = new List<sd3dFace>();
            Vertices = new List<sd3dVertex>();
            Triangles = new List<Face3d>();
        }

        public void AddFacet(sd3dFace face)
        {
            face.OwnerSolid = this;
            Faces.Add(face);
        }

        /// <summary>Adds copies of the faces to target; they keep this solid's vertices.</summary>
        public void AppendFacesTo(sd3dSolid target)
        {
            foreach (sd3dFace face in Faces)
                target.AddFacet(face.Copy(null));
        }

        /// <summary>Clears the Boolean marks of the faces the solid received as a result.</summary>
        public void ResetResultFlags()
        {
            ResetFaceFlags();
        }

        /// <summary>
        /// Links the faces through their edges: the pointers of two faces along the same two
        /// vertices come to share one edge, each edge lists its pointers and each vertex its
        /// edges, and Vertices is made the list of the vertices used.
        /// </summary>
        public void BuildEdgeIndex()
        {
            Vertices.Clear();
            HashSet<sd3dVertex> seen = new HashSet<sd3dVertex>();
            foreach (sd3dFace face in Faces)
                foreach (sd3dEdgePointer pointer in face.Arrows)
                {
                    sd3dVertex vertex = pointer.FromVertex();
                    if (seen.Add(vertex))
                    {
                        vertex.Index = Vertices.Count;
                        vertex.Edges.Clear();
                        Vertices.Add(vertex);
                    }
                }
            long count = Vertices.Count;
            Dictionary<long, sd3dEdge> edges = new Dictionary<long, sd3dEdge>();
            foreach (sd3dFace face in Faces)
                foreach (sd3dEdgePointer pointer in face.Arrows)
                {
                    sd3dVertex start = pointer.FromVertex(), end = pointer.ToVertex();
                    long key = Math.Min(start.Index, end.Index) * count + Math.Max(start.Index, end.Index);
                    sd3dEdge edge;
                    if (!edges.TryGetValue(key, out edge))
                    {
                        edge = new sd3dEdge(start, end);
                        edges.Add(key, edge);
                        start.Edges.Add(edge);
                        end.Edges.Add(edge);
                    }
                    pointer.Edge = edge;
                    pointer.Forward = edge.Start == start;
                    pointer.ParentFace = face;
                    edge.Users.Add(pointer);
                }
        }

        public void ClearFaces()
        {
            Faces.Clear();
            Vertices.Clear();
            Triangles.Clear();
        }

        /// <summary>A copy with faces and vertices of its own, owned by the same drawing.</summary>
        public override sdBase Clone()
        {
            sd3dSolid copy = EmptyCopy();
            Dictionary<sd3dVertex, sd3dVertex> map = new Dictionary<sd3dVertex, sd3dVertex>();
            foreach (sd3dFace face in Faces)
                foreach (sd3dVertex vertex in face.Vertexes)
                    if (!map.ContainsKey(vertex))
                        map.Add(vertex, new sd3dVertex(vertex.Point));
            foreach (sd3dFace face in Faces)
                copy.AddFacet(face.Copy(map));
            copy.BuildEdgeIndex();
            copy.UpdateMesh();
            return copy;
        }

        public sd3dSolid Duplicate()
        {
            return (sd3dSolid)Clone();
        }

        public List<sd3dFace> Faces { get; set; }

        /// <summary>The vertices of the solid, in the order of their Index.</summary>
        public List<sd3dVertex> Vertices { get; set; }

        /// <summary>
        /// Welds the faces into one surface and joins neighbouring faces that lie in one plane and
        /// face the same way into single faces, as Boolean operations leave them in pieces. Corners
        /// left on straight edges are removed, and the facets are made again.
        /// </summary>
        public void MergeCoplanarFaces()
        {
            double tol = Tolerance();
            VertexPool pool = new VertexPool(tol);
            List<sd3dFace> faces = new List<sd3dFace>();
            List<sd3dVertex> used = new List<sd3dVertex>();
            HashSet<sd3dVertex> seen = new HashSet<sd3dVertex>();
            foreach (sd3dFace face in Faces)
            {
                List<List<sd3dVertex>> loops = new List<List<sd3dVertex>>();
                foreach (List<sd3dVertex> loop in face.GetLoops())
                {
                    List<sd3dVertex> welded = Clean(loop.ConvertAll(pool.Add));
                    if (welded.Count >= 3)
                        loops.Add(welded);
                    else if (loops.Count == 0)
                        break;
                }
                if (loops.Count == 0)
                    continue;
                foreach (List<sd3dVertex> loop in loops)
                    foreach (sd3dVertex vertex in loop)
                        if (seen.Add(vertex))
                            used.Add(vertex);
                sd3dFace copy = new sd3dFace(loops, face.OPNormal);
                copy.SourceSolid = face.SourceSolid;
                copy.FaceAttribute = face.FaceAttribute;
                faces.Add(copy);
            }
            // A corner of one face lying on an edge of another is put into that edge too.
            used.Sort((a, b) => a.Point.x.CompareTo(b.Point.x));
            double[] xs = used.ConvertAll(vertex => vertex.Point.x).ToArray();
            Faces.Clear();
            foreach (sd3dFace face in faces)
            {
                List<List<sd3dVertex>> loops = face.GetLoops();
                for (int l = 0; l < loops.Count; l++)
                {
                    List<sd3dVertex> loop = new List<sd3dVertex>();
                    for (int i = 0; i < loops[l].Count; i++)
                    {
                        Point3D a = loops[l][i].Point, b = loops[l][(i + 1) % loops[l].Count].Point;
                        loop.Add(loops[l][i]);
                        loop.AddRange(OnEdge(used, xs, a, b, tol));
                    }
                    loops[l] = loop;
                }
                face.SetLoops(loops);
                Point3D normal = face.OPNormal;
                double area = face.ComputePlane(), perimeter = 0;
                face.OPNormal = normal;
                for (int i = 0; i < loops[0].Count; i++)
                    perimeter += loops[0][i].Point.Distance(loops[0][(i + 1) % loops[0].Count].Point);
                if (area > tol * perimeter)
                    AddFacet(face);
            }
            BuildEdgeIndex();

            List<sd3dFace> merged = new List<sd3dFace>();
            foreach (List<sd3dFace> members in FaceGroups(join =>
            {
                foreach (sd3dVertex vertex in Vertices)
                    foreach (sd3dEdge edge in vertex.Edges)
                    {
                        if (edge.Start != vertex || edge.Users.Count != 2)
                            continue;
                        sd3dFace f = edge.Users[0].ParentFace, g = edge.Users[1].ParentFace;
                        if (f != g && sdMath.Dot(f.OPNormal, g.OPNormal) > 1 - 1E-9
                            && Math.Abs(sdMath.Dot(f.OPNormal, sdMath.Vector(g.Vertexes[0].Point, f.Vertexes[0].Point))) <= tol)
                            join(f, g);
                    }
            }))
            {
                List<sd3dFace> joined = members.Count > 1 ? JoinFaces(members) : null;
                merged.AddRange(joined ?? members);
            }
            Faces.Clear();
            foreach (sd3dFace face in merged)
                AddFacet(face);
            BuildEdgeIndex();
            foreach (sd3dFace face in new List<sd3dFace>(Faces))
                face.RemoveStraightVertices(null);
            foreach (sd3dFace face in Faces)
                face.Triangulate();
            UpdateMesh();
        }

        /// <summary>The triangles of all facets, as polyface faces indexing Vertices.</summary>
        public List<Face3d> Triangles { get; set; }

        /// <summary>Which operand of a Boolean operation the solid is: 10 the first, 11 the second, 12 the result.</summary>
        public int OperandTag { get; set; }

        /// <summary>
        /// Keeps the faces aside for RestoreState and gives the solid working copies of them,
        /// which a Boolean operation then cuts up and sorts.
        /// </summary>
        public void PrepareBoolean()
        {
            if (savedFaces == null)
                savedFaces = Faces;
            Faces = new List<sd3dFace>();
            foreach (sd3dFace face in savedFaces)
            {
                sd3dFace copy = face.Copy(null);
                copy.SourceSolid = this;
                AddFacet(copy);
            }
        }

        /// <summary>Lets go of the faces, which other solids now hold; with withVertices also of the vertices and triangles.</summary>
        public void ReleaseFaces(bool withVertices)
        {
            Faces = new List<sd3dFace>();
            if (withVertices)
            {
                Vertices = new List<sd3dVertex>();
                Triangles = new List<Face3d>();
            }
        }

        public void RemoveTopFaces(sd3dFace face)
        {
            Faces.Remove(face);
        }

        /// <summary>Clears the marks a Boolean operation leaves on the faces.</summary>
        public void ResetFaceFlags()
        {
            foreach (sd3dFace face in Faces)
            {
                face.IsInside = false;
                face.HaveBeenDetermined = false;
                face.RemovableFacets = false;
                face.IsMergedFace = false;
            }
        }

        /// <summary>Gives back the faces PrepareBoolean kept aside.</summary>
        public void RestoreState()
        {
            if (savedFaces == null)
                return;
            Faces = new List<sd3dFace>();
            foreach (sd3dFace face in savedFaces)
                AddFacet(face);
            savedFaces = null;
            BuildEdgeIndex();
            UpdateMesh();
        }

        /// <summary>
        /// The faces in groups, in the order of each group's first face: joinFaces is handed the
        /// join that puts two faces, and all faces joined to either, into one group.
        /// </summary>
        private List<List<sd3dFace>> FaceGroups(Action<Action<sd3dFace, sd3dFace>> joinFaces)
        {
            int[] group = new int[Faces.Count];
            Dictionary<sd3dFace, int> number = new Dictionary<sd3dFace, int>();
            for (int i = 0; i < Faces.Count; i++)
            {
                group[i] = i;
                number.Add(Faces[i], i);
            }
            Func<int, int> root = null;
            root = i => group[i] == i ? i : (group[i] = root(group[i]));
            joinFaces((f, g) => group[root(number[f])] = root(number[g]));
            Dictionary<int, List<sd3dFace>> groups = new Dictionary<int, List<sd3dFace>>();
            for (int i = 0; i < Faces.Count; i++)
            {
                List<sd3dFace> members;
                if (!groups.TryGetValue(root(i), out members))
                    groups.Add(root(i), members = new List<sd3dFace>());
                members.Add(Faces[i]);
            }
            return new List<List<sd3dFace>>(groups.Values);
        }

        /// <summary>
        /// Parts of the solid whose faces do not meet, each as a solid of its own that takes the
        /// faces over. An inner surface, the boundary of a void, stays with the part around it.
        /// </summary>
        public List<sd3dSolid> SeparateUnConnectedPart()
        {
            BuildEdgeIndex();
            List<sd3dSolid> parts = new List<sd3dSolid>();
            List<sd3dSolid> voids = new List<sd3dSolid>();
            foreach (List<sd3dFace> members in FaceGroups(join =>
            {
                foreach (sd3dFace face in Faces)
                    foreach (sd3dEdgePointer pointer in face.Arrows)
                        foreach (sd3dEdgePointer user in pointer.Edge.Users)
                            join(face, user.ParentFace);
            }))
            {
                sd3dSolid shell = EmptyCopy();
                foreach (sd3dFace face in members)
                    shell.AddFacet(face);
                (shell.Volume() >= 0 ? parts : voids).Add(shell);
            }
            foreach (sd3dSolid inner in voids)
            {
                Point3D p = inner.Faces[0].Vertexes[0].Point;
                sd3dSolid around = null;
                foreach (sd3dSolid part in parts)
                    if (part.Winding(p) > 0.5 && (around == null || part.Volume() < around.Volume()))
                        around = part;
                if (around == null)
                    parts.Add(inner);
                else
                    inner.TransferFacesTo(around);
            }
            foreach (sd3dSolid part in parts)
            {
                part.BuildEdgeIndex();
                part.UpdateMesh();
            }
            return parts;
        }

        /// <summary>Moves the faces to target; this solid is left without faces.</summary>
        public void TransferFacesTo(sd3dSolid target)
        {
            foreach (sd3dFace face in Faces)
                target.AddFacet(face);
            Faces.Clear();
        }

        /// <summary>
        /// Makes the result of combining first and second whole: its faces are linked through shared
        /// edges, triangulated, and its mesh and normals worked out.
        /// </summary>
        public void CompleteResult(sd3dSolid first, sd3dSolid second)
        {
            BuildEdgeIndex();
            foreach (sd3dFace face in Faces)
                face.Triangulate();
            ReComputeFaceAndVertexNormal();
        }

        /// <summary>
        /// Whether the faces close the solid: every edge is used by exactly two faces, once in
        /// each direction, and every loop has three corners at least.
        /// </summary>
        public bool Validate()
        {
            BuildEdgeIndex();
            foreach (sd3dFace face in Faces)
            {
                if (face.Arrows.Count < 3)
                    return false;
                foreach (sd3dEdgePointer pointer in face.Arrows)
                {
                    List<sd3dEdgePointer> users = pointer.Edge.Users;
                    if (users.Count != 2 || users[0].Forward == users[1].Forward || users[0].ParentFace == users[1].ParentFace)
                        return false;
                }
            }
            return true;
        }

        /// <summary>An operand after the operation: it gets back the faces PrepareBoolean kept aside.</summary>
        public void RestoreOperand()
        {
            RestoreState();
        }
        public CsgTreeNode.CSG_Operation FacesGroupID { get; set; }
        /// <summary>
        /// Hands the faces an operation left in this operand to the result. A face lying back
        /// to back with a face of the other operand, opposite, goes with that face, as the two bound
        /// nothing; one the result holds already is not given twice.
        /// </summary>
        public void HandOverFaces(sd3dSolid opposite, sd3dSolid result)
        {
            foreach (sd3dFace face in Faces)
            {
                sd3dFace match = opposite.Faces.Find(other => face.IsMatchingFace(other));
                if (match != null)
                {
                    opposite.RemoveTopFaces(match);
                    continue;
                }
                if (!result.Faces.Contains(face) && !result.Faces.Exists(other => face.IsTheSameFace(other)))
                    result.AddFacet(face);
            }
            Faces = new List<sd3dFace>();
        }

        #region Entity

        /// <summary>The vertices, in world coordinates.</summary>
        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            points = Vertices.ConvertAll(vertex => vertex.Point).ToArray();
        }

        /// <summary>Moves the vertices; the faces follow, and their normals are worked out again.</summary>
        public override void ApplyMatrix(sdMatrix matrix)
        {
            BuildEdgeIndex();
            foreach (sd3dVertex vertex in Vertices)
            {
                Point3D p = vertex.Point;
                matrix.TransFormPts(ref p);
                vertex.Point = p;
            }
            ReComputeFaceAndVertexNormal();
        }

        /// <summary>Drawn in the document's shading mode: Gouraud, flat, or as wire edges.</summary>
        internal override void AddArrangeObject(ArrangeContext geom)
        {
            if (drawArea != null && drawArea.shadeGouraud)
                geom.Gouraud.Add(this);
            else if (drawArea != null && drawArea.shadeFlat)
                geom.Shaded.Add(this);
            else
                base.AddArrangeObject(geom);
        }

        /// <summary>Draws every edge once.</summary>
        internal override void DrawWireObj(sdRender render)
        {
            List<Point3D> starts = new List<Point3D>(), ends = new List<Point3D>();
            foreach (sd3dFace face in Faces)
                foreach (sd3dEdgePointer pointer in face.Arrows)
                    if (pointer.Forward || pointer.Edge.Users.Count < 2)
                    {
                        starts.Add(pointer.FromVertex().Point);
                        ends.Add(pointer.ToVertex().Point);
                    }
            render.DrawLines(starts.ToArray(), ends.ToArray());
        }

        /// <summary>Fills every facet, lit by the normal of its face.</summary>
        public void DrawShadedObj(sdRender render)
        {
            render.sdin_Render_SetShadeModel();
            foreach (sd3dFace face in Faces)
            {
                Point3DList points = face.Facets.GetFacetPoints();
                for (int i = 0; i + 2 < points.Count; i += 3)
                    render.DrawPolygon(new Point3DList(new Point3D[] { points[i], points[i + 1], points[i + 2] }), face.OPNormal, LineColor.Components);
            }
        }

        /// <summary>Fills every facet, lit by the normals of its corners.</summary>
        public void DrawGouroundObj(sdRender render)
        {
            render.sdin_Render_SetShadeModel();
            foreach (sd3dFace face in Faces)
            {
                List<sd3dVertex> corners = face.Facets.Corners;
                for (int i = 0; i + 2 < corners.Count; i += 3)
                    render.DrawPolygon(new Point3D[] { corners[i].Point, corners[i + 1].Point, corners[i + 2].Point },
                        new Point3D[] { corners[i].Normal, corners[i + 1].Normal, corners[i + 2].Normal }, LineColor.Components);
            }
        }

        public void DrawWireEx(sdRender render)
        {
            DrawWireObj(render);
        }

        /// <summary>Fills the triangles of the mesh, each lit by its own normal; false when there is no mesh to draw.</summary>
        public bool DrawPolyfaceFast(sdRender render)
        {
            if (Triangles.Count == 0)
                return false;
            foreach (Face3d triangle in Triangles)
            {
                Point3D a = Vertices[triangle.VertexIndices[0]].Point, b = Vertices[triangle.VertexIndices[1]].Point, c = Vertices[triangle.VertexIndices[2]].Point;
                Point3D normal = sdMath.CrossProduct(sdMath.Vector(b, a), sdMath.Vector(c, a));
                normal.Normalize();
                render.DrawPolygon(new Point3DList(new Point3D[] { a, b, c }), normal, LineColor.Components);
            }
            return true;
        }

        /// <summary>The solid mirrored in the floor it stands on, the plane through its lowest point.</summary>
        public void DrawReflection(sdRender render)
        {
            double floor = FloorLevel();
            foreach (sd3dFace face in Faces)
            {
                Point3DList points = face.Facets.GetFacetPoints();
                Point3D normal = new Point3D(face.OPNormal.x, face.OPNormal.y, -face.OPNormal.z);
                for (int i = 0; i + 2 < points.Count; i += 3)
                {
                    Point3D[] triangle = new Point3D[] { points[i], points[i + 2], points[i + 1] };
                    for (int k = 0; k < 3; k++)
                        triangle[k] = new Point3D(triangle[k].x, triangle[k].y, 2 * floor - triangle[k].z);
                    render.DrawPolygon(new Point3DList(triangle), normal, LineColor.Components);
                }
            }
        }

        /// <summary>The shadow of a light straight above: the upward facets laid flat on the floor, in a dark translucent grey.</summary>
        public void DrawShadow(sdRender render)
        {
            float[] shadow = new float[] { 0.2f, 0.2f, 0.2f, 0.5f };
            foreach (Point3D[] triangle in ShadowTriangles())
                render.FillPolygon(triangle, shadow);
        }

        /// <summary>Writes the shadow into the stencil buffer, so that what follows is drawn only where it falls.</summary>
        public void DrawShadowStencil(sdRender render)
        {
            render.BeginDrawStencilFloor();
            foreach (Point3D[] triangle in ShadowTriangles())
                render.DrawPolygon(new Point3DList(triangle));
            render.EndDrawStencilFloor();
        }

        /// <summary>The lowest z of the vertices, 0 when there are none.</summary>
        private double FloorLevel()
        {
            if (Vertices.Count == 0)
                return 0;
            double floor = double.MaxValue;
            foreach (sd3dVertex vertex in Vertices)
                floor = Math.Min(floor, vertex.Point.z);
            return floor;
        }

        /// <summary>The facets that face upwards, laid flat on the floor.</summary>
        private List<Point3D[]> ShadowTriangles()
        {
            double floor = FloorLevel();
            List<Point3D[]> triangles = new List<Point3D[]>();
            foreach (sd3dFace face in Faces)
            {
                if (face.OPNormal.z <= 0)
                    continue;
                Point3DList points = face.Facets.GetFacetPoints();
                for (int i = 0; i + 2 < points.Count; i += 3)
                    triangles.Add(new Point3D[] { new Point3D(points[i].x, points[i].y, floor), new Point3D(points[i + 1].x, points[i + 1].y, floor), new Point3D(points[i + 2].x, points[i + 2].y, floor) });
            }
            return triangles;
        }

        public void ReComputeFaceAndVertexNormal()
        {
            foreach (sd3dFace face in Faces)
                face.ComputePlane();
            UpdateMesh();
        }

        internal override void Dispose(bool disposing)
        {
            ClearFaces();
            savedFaces = null;
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Builds the faces of a new solid from polygons given by their corners, welding equal
        /// corners; the faces are turned so that their normals point outwards.
        /// </summary>
        internal static sd3dSolid FromPolygons(List<Point3D[]> polygons)
        {
            sd3dSolid solid = new sd3dSolid();
            Point3D min = polygons[0][0], max = polygons[0][0];
            foreach (Point3D[] polygon in polygons)
                foreach (Point3D p in polygon)
                {
                    min = new Point3D(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Point3D(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
            VertexPool pool = new VertexPool(1E-9 * Math.Max(1, min.Distance(max)));
            foreach (Point3D[] polygon in polygons)
            {
                List<sd3dVertex> loop = Clean(new List<Point3D>(polygon).ConvertAll(pool.Get));
                if (loop.Count < 3)
                    continue;
                List<List<sd3dVertex>> loops = new List<List<sd3dVertex>>();
                loops.Add(loop);
                sd3dFace face = new sd3dFace(loops, new Point3D(0, 0, 1));
                face.ComputePlane();
                solid.AddFacet(face);
            }
            solid.BuildEdgeIndex();
            foreach (sd3dFace face in solid.Faces)
                face.Triangulate();
            if (solid.Volume() < 0)
                foreach (sd3dFace face in solid.Faces)
                    face.FlipFacePoints();
            solid.BuildEdgeIndex();
            solid.UpdateMesh();
            return solid;
        }

        /// <summary>The length below which two points count as one: a billionth of the solid's size.</summary>
        internal double Tolerance()
        {
            double size = 1;
            if (Faces.Count > 0)
            {
                Point3D min = Faces[0].Vertexes[0].Point, max = min;
                foreach (sd3dFace face in Faces)
                    foreach (sd3dVertex vertex in face.Vertexes)
                    {
                        Point3D p = vertex.Point;
                        min = new Point3D(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                        max = new Point3D(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                    }
                size = Math.Max(size, min.Distance(max));
            }
            return 1E-9 * size;
        }

        /// <summary>The volume the facets enclose, negative when they face inwards.</summary>
        internal double Volume()
        {
            double sum = 0;
            foreach (sd3dFace face in Faces)
            {
                List<sd3dVertex> corners = face.Facets.Corners;
                for (int i = 0; i + 2 < corners.Count; i += 3)
                    sum += sdMath.Dot(corners[i].Point, sdMath.CrossProduct(corners[i + 1].Point, corners[i + 2].Point));
            }
            return sum / 6;
        }

        /// <summary>How many times the facets wind around p: near 1 inside the solid, near 0 outside.</summary>
        internal double Winding(Point3D p)
        {
            double sum = 0;
            foreach (sd3dFace face in Faces)
            {
                List<sd3dVertex> corners = face.Facets.Corners;
                for (int i = 0; i + 2 < corners.Count; i += 3)
                    sum += SolidAngle(sdMath.Vector(corners[i].Point, p), sdMath.Vector(corners[i + 1].Point, p), sdMath.Vector(corners[i + 2].Point, p));
            }
            return sum / (4 * Math.PI);
        }

        /// <summary>The signed solid angle of the triangle abc seen from the origin (Van Oosterom and Strackee).</summary>
        internal static double SolidAngle(Point3D a, Point3D b, Point3D c)
        {
            double la = Math.Sqrt(sdMath.Dot(a, a)), lb = Math.Sqrt(sdMath.Dot(b, b)), lc = Math.Sqrt(sdMath.Dot(c, c));
            double numerator = sdMath.Dot(a, sdMath.CrossProduct(b, c));
            double denominator = la * lb * lc + sdMath.Dot(a, b) * lc + sdMath.Dot(a, c) * lb + sdMath.Dot(b, c) * la;
            return 2 * Math.Atan2(numerator, denominator);
        }

        /// <summary>Loop corners without repeats: equal neighbours become one, and a spike out and back is cut off.</summary>
        internal static List<sd3dVertex> Clean(List<sd3dVertex> loop)
        {
            List<sd3dVertex> result = new List<sd3dVertex>();
            foreach (sd3dVertex vertex in loop)
            {
                if (result.Count > 0 && result[result.Count - 1] == vertex)
                    continue;
                if (result.Count > 1 && result[result.Count - 2] == vertex)
                {
                    result.RemoveAt(result.Count - 1);
                    continue;
                }
                result.Add(vertex);
            }
            for (bool changed = true; changed && result.Count > 2; )
            {
                changed = false;
                if (result[0] == result[result.Count - 1])
                {
                    result.RemoveAt(result.Count - 1);
                    changed = true;
                }
                else if (result[1] == result[result.Count - 1])
                {
                    result.RemoveAt(0);
                    changed = true;
                }
                else if (result[0] == result[result.Count - 2])
                {
                    result.RemoveAt(result.Count - 1);
                    changed = true;
                }
            }
            return result;
        }

        /// <summary>A solid with this one's drawing, layer and colour and no faces yet.</summary>
        private sd3dSolid EmptyCopy()
        {
            sd3dSolid copy = (sd3dSolid)base.Clone();
            copy.Faces = new List<sd3dFace>();
            copy.Vertices = new List<sd3dVertex>();
            copy.Triangles = new List<Face3d>();
            copy.savedFaces = null;
            return copy;
        }

        /// <summary>The normals of the vertices and the triangles of Triangles, from the facets.</summary>
        private void UpdateMesh()
        {
            Point3D[] normals = new Point3D[Vertices.Count];
            Triangles = new List<Face3d>();
            foreach (sd3dFace face in Faces)
            {
                List<sd3dVertex> corners = face.Facets.Corners;
                for (int i = 0; i + 2 < corners.Count; i += 3)
                {
                    sd3dVertex a = corners[i], b = corners[i + 1], c = corners[i + 2];
                    Point3D n = sdMath.CrossProduct(sdMath.Vector(b.Point, a.Point), sdMath.Vector(c.Point, a.Point));
                    normals[a.Index] = normals[a.Index] + n;
                    normals[b.Index] = normals[b.Index] + n;
                    normals[c.Index] = normals[c.Index] + n;
                    Triangles.Add(new Face3d(a.Index, b.Index, c.Index, c.Index));
                }
            }
            for (int i = 0; i < normals.Length; i++)
            {
                double length = Math.Sqrt(sdMath.Dot(normals[i], normals[i]));
                Vertices[i].Normal = length > 0 ? normals[i] * (1 / length) : normals[i];
            }
            Regen();
        }

        /// <summary>The points of the sorted list that lie inside the edge ab, in order from a.</summary>
        private static List<sd3dVertex> OnEdge(List<sd3dVertex> sorted, double[] xs, Point3D a, Point3D b, double tol)
        {
            List<sd3dVertex> found = new List<sd3dVertex>();
            double low = Math.Min(a.x, b.x) - tol, high = Math.Max(a.x, b.x) + tol;
            int first = Array.BinarySearch(xs, low);
            if (first < 0)
                first = ~first;
            while (first > 0 && xs[first - 1] >= low)
                first--;
            double lowY = Math.Min(a.y, b.y) - tol, highY = Math.Max(a.y, b.y) + tol, lowZ = Math.Min(a.z, b.z) - tol, highZ = Math.Max(a.z, b.z) + tol;
            for (int i = first; i < sorted.Count && xs[i] <= high; i++)
            {
                Point3D p = sorted[i].Point;
                if (p.y < lowY || p.y > highY || p.z < lowZ || p.z > highZ)
                    continue;
                if (p.Distance(a) > tol && p.Distance(b) > tol && FaceSplitter.OnSegment(p, a, b, tol))
                    found.Add(sorted[i]);
            }
            found.Sort((p, q) => p.Point.Distance(a).CompareTo(q.Point.Distance(a)));
            return found;
        }

        /// <summary>
        /// The faces of one plane made into as few faces as their outline allows: the edges
        /// between them drop out and what is left is walked into loops. Null when the outline does
        /// not close.
        /// </summary>
        private static List<sd3dFace> JoinFaces(List<sd3dFace> members)
        {
            Point3D normal = members[0].OPNormal;
            Point3D u, v;
            FaceSplitter.Axes(normal, out u, out v);
            Dictionary<sd3dVertex, List<sd3dVertex>> outgoing = new Dictionary<sd3dVertex, List<sd3dVertex>>();
            List<sd3dVertex[]> open = new List<sd3dVertex[]>();
            foreach (sd3dFace face in members)
                foreach (sd3dEdgePointer pointer in face.Arrows)
                {
                    sd3dVertex a = pointer.FromVertex(), b = pointer.ToVertex();
                    List<sd3dVertex> back;
                    if (outgoing.TryGetValue(b, out back) && back.Remove(a))
                        continue;
                    List<sd3dVertex> list;
                    if (!outgoing.TryGetValue(a, out list))
                        outgoing.Add(a, list = new List<sd3dVertex>());
                    list.Add(b);
                }
            List<List<sd3dVertex>> loops = new List<List<sd3dVertex>>();
            foreach (KeyValuePair<sd3dVertex, List<sd3dVertex>> start in outgoing)
                while (start.Value.Count > 0)
                {
                    sd3dVertex first = start.Key, from = first, at = start.Value[0];
                    start.Value.RemoveAt(0);
                    List<sd3dVertex> loop = new List<sd3dVertex>();
                    loop.Add(first);
                    while (at != first)
                    {
                        loop.Add(at);
                        List<sd3dVertex> next;
                        if (!outgoing.TryGetValue(at, out next) || next.Count == 0 || loop.Count > 100000)
                            return null;
                        Point2D p = FaceSplitter.Project(at.Point, u, v), back = FaceSplitter.Project(from.Point, u, v);
                        int best = 0;
                        double bestAngle = -1;
                        for (int i = 0; i < next.Count; i++)
                        {
                            Point2D q = FaceSplitter.Project(next[i].Point, u, v);
                            double rx = back.x - p.x, ry = back.y - p.y, ox = q.x - p.x, oy = q.y - p.y;
                            double angle = Math.Atan2(rx * oy - ry * ox, rx * ox + ry * oy);
                            if (angle <= 0)
                                angle += 2 * Math.PI;
                            if (angle >= 2 * Math.PI - 1E-15)
                                angle = 0;
                            if (angle > bestAngle)
                            {
                                bestAngle = angle;
                                best = i;
                            }
                        }
                        from = at;
                        at = next[best];
                        next.RemoveAt(best);
                    }
                    loops.Add(loop);
                }

            List<List<Point2D>> flat = loops.ConvertAll(loop => FaceSplitter.Project(loop, u, v));
            List<int> outers = new List<int>();
            for (int i = 0; i < loops.Count; i++)
                if (FaceSplitter.Area(flat[i]) > 0)
                    outers.Add(i);
            List<List<List<sd3dVertex>>> faces = outers.ConvertAll(i => new List<List<sd3dVertex>> { loops[i] });
            for (int i = 0; i < loops.Count; i++)
            {
                if (FaceSplitter.Area(flat[i]) > 0)
                    continue;
                int best = -1;
                for (int k = 0; k < outers.Count; k++)
                    if (FaceSplitter.Contains(flat[outers[k]], flat[i])
                        && (best < 0 || FaceSplitter.Area(flat[outers[k]]) < FaceSplitter.Area(flat[outers[best]])))
                        best = k;
                if (best < 0)
                    return null;
                faces[best].Add(loops[i]);
            }
            List<sd3dFace> result = new List<sd3dFace>();
            foreach (List<List<sd3dVertex>> loopsOfFace in faces)
            {
                sd3dFace face = new sd3dFace(loopsOfFace, normal);
                face.IsMergedFace = true;
                face.SourceSolid = members[0].SourceSolid;
                face.FaceAttribute = members[0].FaceAttribute;
                result.Add(face);
            }
            return result;
        }
    }
}
