/*
 * Merges faces that lie in one plane into new outline faces after a solid boolean step. A merger
 * is seeded from the first three facet points of one face. IsCoplanar decides which further faces
 * join, and AddFace keeps the list free of repeats. MergeFaces drives the work in order: it pairs
 * and sorts the faces, detaches them from their solids, and keeps a subset chosen by opt. It then
 * reduces that subset to boundary edges through ExtractBoundaryEdges, walks those edges into
 * closed outlines and hands the outlines to a solid. The RemovableFacets flag on each face is
 * shared scratch state, so every method that reads it resets it first, because each method gives
 * it its own meaning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuataFen;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using CoplanarFaces;
using CoplanarGrouping;

namespace SolidFaceMerging
{
    internal class FacePlaneMerger
    {
        /// <summary>
        /// The faces gathered for this plane. MergeFaces removes, filters and replaces entries in
        /// place, so after a merge the list no longer matches what AddFace put in.
        /// </summary>
        public List<sd3dFace> Faces = new List<sd3dFace>();

        /// <summary>
        /// The constructor sets both plane fields. IsCoplanar compares against PlaneNormal and
        /// takes its plane offset from PlanePoints[0].
        /// </summary>
        public Point3D PlaneNormal = new Point3D(0, 0, 0);
        public Point3D[] PlanePoints = new Point3D[3];

        internal FacePlaneMerger(sd3dFace f)
        {
            Faces = new List<sd3dFace>();
            PlaneNormal = new Point3D(0, 0, 0);
            PlanePoints = new Point3D[3];

            // Only the first three facet points are read, so the face must supply at least three.
            // Any further points of the seed face play no part in the plane.
            var fts = f.Facets.GetFacetPoints();
            PlanePoints[0] = fts[0];
            PlanePoints[1] = fts[1];
            PlanePoints[2] = fts[2];
            PlaneNormal = sdMath.Face_Normal(PlanePoints);
        }

        internal bool IsCoplanar(sd3dFace f)
        {
            // The normals may differ by a vector distance of up to 1E-7, and the face may lie up
            // to 1E-8 off the plane.
            return IsCoplanar(f, 1E-7, 1E-8);
        }

        internal bool IsCoplanar(sd3dFace f, double normalTolerance, double distanceTolerance)
        {
            var v = f.OPNormal;

            // The normal is accepted if it matches PlaneNormal or its inverse. For example, a
            // plane normal of (0,0,1) and a face normal of (0,0,-1) are 2 apart, which fails the
            // first test. The face still passes, because it is 0 away from the inverse (0,0,-1).
            if (v.Distance(PlaneNormal) > normalTolerance)
            {
                if (f.OPNormal.Distance(PlaneNormal.InverseVec()) > normalTolerance)
                    return false;
            }

            // Only the first vertex is tested against the plane. A tilted face whose normal is
            // within tolerance would still pass if that one vertex lies on the plane.
            var p = f.Vertexes[0].Point;
            var dis = distanceTolerance;
            double B = 0;
            double D = 0;

            D = sdMath.Distance_P_Plane(PlaneNormal, PlanePoints[0]);
            // B is the plane equation evaluated at p. For example, with normal (0,0,1) and D = -5,
            // a vertex at z = 5 gives B = 0 and is coplanar, while z = 5.1 gives |B| = 0.1 and is
            // rejected.
            B = PlaneNormal.x * p.x + PlaneNormal.y * p.y + PlaneNormal.z * p.z + D;

            if (Math.Abs(B) < dis)
                return true;

            return false;
        }

        internal void AddFace(sd3dFace f)
        {
            // Membership uses List.Contains, so adding the same face twice keeps a single entry.
            if (!Faces.Contains(f))
                Faces.Add(f);
        }

        internal bool ContainsFace(sd3dFace f)
        {
            return Faces.Contains(f);
        }

        /// <summary>
        /// Pairs faces that IsTheSameFace reports as identical and puts one of each pair in
        /// redundantfaces and the other in ANDface. Unpaired faces go to NoRedundantANDface or
        /// otherFaces. The caller's lists are appended to, not cleared.
        /// </summary>
        internal void ClassifyRedundantFaces(List<sd3dFace> ANDface, List<sd3dFace> redundantfaces, List<sd3dFace> otherFaces,
            List<sd3dFace> NoRedundantANDface)
        {
            // In this method RemovableFacets means "already paired", so it must start false for
            // every face. Otherwise, leftovers from an earlier call would skip faces.
            for (int k = 0; k < Faces.Count; k++)
            {
                Faces[k].RemovableFacets = false;
            }

            for (int i = 0; i < Faces.Count; i++)
            {               
                if (!Faces[i].RemovableFacets)
                {                    
                    bool isMatch = false;
                    for (int j = 0; j < Faces.Count; j++)
                    {
                        if (i != j)
                        {
                            if (!Faces[j].RemovableFacets)
                            {
                                // The search takes the first unpaired partner, so each face ends
                                // up in at most one pair, even if it matches several faces.
                                if( Faces[i].IsTheSameFace(Faces[j]))
                                {
                                    // The side depends only on face i's owner. If that owner's
                                    // FacesGroupID is ANDOPT, face i is the redundant copy.
                                    // Otherwise, face j is.
                                    if (Faces[i].OwnerSolid.FacesGroupID == CsgTreeNode.CSG_Operation.ANDOPT)
                                    {
                                        redundantfaces.Add(Faces[i]);
                                        ANDface.Add(Faces[j]);
                                    }
                                    else
                                    {
                                        redundantfaces.Add(Faces[j]);
                                        ANDface.Add(Faces[i]);
                                    }
                                    
                                    Faces[i].HaveBeenDetermined = true;
                                    Faces[j].HaveBeenDetermined = true;
                                    Faces[i].RemovableFacets = true;
                                    Faces[j].RemovableFacets = true;
                                    isMatch = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!isMatch)
                    {
                        // Inside this method HaveBeenDetermined is only set on paired faces. An
                        // unpaired face that carries it must therefore have been flagged before
                        // the call, and it is sent to NoRedundantANDface instead of otherFaces.
                        if(Faces[i].HaveBeenDetermined)
                        {
                            NoRedundantANDface.Add(Faces[i]);
                        }
                        else
                        {
                            otherFaces.Add(Faces[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns every face not owned by so around, so all faces share so's orientation, and then
        /// builds the boundary edges. The flip must come first, because ExtractBoundaryEdges pairs
        /// edges by running direction.
        /// </summary>
        internal void ReassignEdgeOwners(List<sd3dEdgePointer> TemEdgeSto, List<sd3dEdgePointer> edgelist,
            sd3dSolid so, Point3D normal)
        {
            for (int k = 0; k < Faces.Count; k++)
            {
                Faces[k].RemovableFacets = false;
            }
            for (int k = 0; k < Faces.Count; k++)
            {
                if (Faces[k].OwnerSolid != so)
                {
                    // The points are flipped first, and then the face is flipped against its own
                    // owner. Both steps apply only to faces owned by another solid.
                    Faces[k].FlipFacePoints();
                }
                if (Faces[k].OwnerSolid != so)
                    Faces[k].FlipTheFace(Faces[k].OwnerSolid);
            }

            ExtractBoundaryEdges(TemEdgeSto, edgelist);
        }

        /// <summary>
        /// Reduces Faces to its outline and appends the outline's edges to edgelist. Identical
        /// repeats and matching pairs are dropped from Faces, and every remaining edge goes to
        /// TemEdgeSto. Both lists are only appended to, so callers pass fresh lists.
        /// </summary>
        internal void ExtractBoundaryEdges(List<sd3dEdgePointer> TemEdgeSto, List<sd3dEdgePointer> edgelist)
        {
            for (int k = 0; k < Faces.Count; k++)
            {
                Faces[k].RemovableFacets = false;
            }


            // In the first pass the earliest of several identical faces is kept, and only its
            // later copies are marked.
            for (int i = 0; i < Faces.Count; i++)
            {
                if (!Faces[i].RemovableFacets)
                {
                    for (int j = i + 1; j < Faces.Count; j++)
                    {
                        if (!Faces[j].RemovableFacets)
                        {
                            if (Faces[i].IsTheSameFace(Faces[j]))
                                Faces[j].RemovableFacets = true;
                        }
                    }
                }
            }
            // Removing from the end keeps the indices of entries not yet visited valid.
            for (int i = Faces.Count - 1; i >= 0; i--)
            {
                if (Faces[i].RemovableFacets)
                    Faces.RemoveAt(i);
            }
            for (int k = 0; k < Faces.Count; k++)
            {
                Faces[k].RemovableFacets = false;
            }

            // In the second pass both faces of a matching pair are marked, so each such pair
            // disappears completely.
            for (int i = 0; i < Faces.Count; i++)
            {
                if (!Faces[i].RemovableFacets)
                {
                    for (int j = i + 1; j < Faces.Count; j++)
                    {
                        if (!Faces[j].RemovableFacets)
                        {
                            if (Faces[i].IsMatchingFace(Faces[j]))
                            {
                                Faces[i].RemovableFacets = true;
                                Faces[j].RemovableFacets = true;
                            }
                                
                        }
                    }
                }
            }
            for (int i = Faces.Count - 1; i >= 0; i--)
            {
                if (Faces[i].RemovableFacets)
                    Faces.RemoveAt(i);
            }
            // The edge flags are cleared because earlier calls may have left them set, and a stale
            // flag would keep an edge from pairing.
            for (int i = 0; i < Faces.Count; i++)
            {
                for (int j = 0; j < Faces[i].Arrows.Count; j++)
                {
                    Faces[i].Arrows[j].Resolved_edge = false;
                    Faces[i].Arrows[j].comm_edge = false;
                    TemEdgeSto.Add(Faces[i].Arrows[j]);
                }
            }

            // Example: two triangles ABC and ACD give six edges. A→C from the first and C→A from
            // the second pair up as shared edges. The other four edges remain the boundary.
            for (int i = 0; i < TemEdgeSto.Count; i++)
            {
                if (TemEdgeSto[i].Resolved_edge == false)
                {
                    for (int j = i + 1; j < TemEdgeSto.Count; j++)
                    {
                        // Two edges are shared only if they run between the very same vertex
                        // objects, compared by reference, in opposite directions. Each edge is
                        // paired at most once.
                        if (TemEdgeSto[j].Resolved_edge == false &&
                            TemEdgeSto[i].End_pt() == TemEdgeSto[j].Start_Vertex() &&
                            TemEdgeSto[i].Start_Vertex() == TemEdgeSto[j].End_pt())
                        {
                            TemEdgeSto[i].Resolved_edge = true;
                            TemEdgeSto[i].comm_edge = true;
                            TemEdgeSto[j].Resolved_edge = true;
                            TemEdgeSto[j].comm_edge = true;
                            break;
                        }
                    }
                }
            }

            // An edge with no reversed twin lies on the outline of the merged region.
            for (int i = 0; i < TemEdgeSto.Count; i++)
            {
                if (TemEdgeSto[i].comm_edge == false)
                {
                    edgelist.Add(TemEdgeSto[i]);
                }
            }
        }

        /// <summary>
        /// Drops faces that were flagged by HaveBeenDetermined but have no identical partner left
        /// in Faces, then builds the boundary edges of the rest.
        /// </summary>
        internal void RemoveRedundantFaces(List<sd3dEdgePointer> TemEdgeSto, List<sd3dEdgePointer> edgelist)
        {
            for (int i = 0; i < Faces.Count; i++)
            {
                Faces[i].RemovableFacets = false;
            }


            for (int i = 0; i < Faces.Count; i++)
            {
                if (Faces[i].HaveBeenDetermined)
                {
                    bool isMatch = false;
                    for (int j = 0; j < Faces.Count; j++)
                    {
                        if (i != j)
                        {
                            // Unlike ClassifyRedundantFaces, this search ignores RemovableFacets,
                            // so a face may match any other face, including one that is itself
                            // about to be removed.
                            if (Faces[i].IsTheSameFace(Faces[j]))
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }
                    if(!isMatch)
                    {
                        Faces[i].RemovableFacets = true;
                    }
                }
            }
            for (int i = Faces.Count - 1; i >= 0; i--)
            {
                if (Faces[i].RemovableFacets)
                    Faces.RemoveAt(i);
            }

            ExtractBoundaryEdges(TemEdgeSto, edgelist);


        }

        /// <summary>
        /// Returns false only when an outline walk runs out of edges while no face is a line facet.
        /// opt selects the kept faces and the receiving solid: 0 and 2 give them to so1, 1 gives
        /// them to topSo. With any other opt, no edges are built and nothing is re-added.
        /// </summary>
        internal bool MergeFaces(sd3dSolid so1, sd3dSolid so2, sd3dSolid topSo, int opt, List<sd3dFace> RemoveStraightLineFromFaces)
        {
            var TemEdgeSto = new List<sd3dEdgePointer>();
            var edgelist = new List<sd3dEdgePointer>();

            Point3D TemOPNormal = new Point3D(0, 0, 0);
            // When any face is a line facet, the edge search uses a larger gap tolerance, and a
            // broken walk re-adds the faces instead of failing.
            bool isLn = false;
            {
                for (int i = 0; i < Faces.Count; i++)
                {
                    if (Faces[i].IsLineFacet)
                    {
                        isLn = true;
                        break;
                    }
                }
            }

            // The reference normal orders the outline edges. It comes from the first non-inside
            // face owned by so1, or for opt 1 from the first determined non-inside face. If no
            // face qualifies, it stays zero.
            if (opt == 0 || opt == 2)
            {
                for (int i = 0; i < Faces.Count; i++)
                {
                    if (Faces[i].OwnerSolid == so1 && Faces[i].IsInside==false)
                    {
                        TemOPNormal = Faces[i].OPNormal;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < Faces.Count; i++)
                {
                    if (Faces[i].HaveBeenDetermined && Faces[i].IsInside==false)
                    {
                        TemOPNormal = Faces[i].OPNormal;
                        break;
                    }
                }
            }
            for (int i = 0; i < Faces.Count; i++)
            {
                Faces[i].PrepareEdgeKeys();
            }

            List<sd3dFace> ANDfaces = new List<sd3dFace>();
            List<sd3dFace> redundantfaces = new List<sd3dFace>();
            List<sd3dFace> otherFaces = new List<sd3dFace>();
            List<sd3dFace> NoRedundantANDface = new List<sd3dFace>();

            // Pairing must run before the faces are detached, because it reads OwnerSolid and
            // HaveBeenDetermined from faces still attached to their solids.
            ClassifyRedundantFaces(ANDfaces, redundantfaces, otherFaces, NoRedundantANDface);

            // Every classified face is taken off topSo and its own solid, so the merged outlines
            // added later replace them. Redundant copies also leave Faces at once.
            for (int i = 0; i < redundantfaces.Count; i++)
            {
                topSo.RemoveTopFaces(redundantfaces[i]);
                Faces.Remove(redundantfaces[i]);
            }
            for (int i = 0; i < ANDfaces.Count; i++)
            {
                topSo.RemoveTopFaces(ANDfaces[i]);
            }
            for (int i = 0; i < ANDfaces.Count; i++)
            {
                topSo.RemoveTopFaces(ANDfaces[i]);
                ANDfaces[i].OwnerSolid.RemoveTopFaces(ANDfaces[i]);
            }
            for (int i = 0; i < NoRedundantANDface.Count; i++)
            {
                topSo.RemoveTopFaces(NoRedundantANDface[i]);
                NoRedundantANDface[i].OwnerSolid.RemoveTopFaces(NoRedundantANDface[i]);
            }
            for (int i = 0; i < redundantfaces.Count; i++)
            {
                redundantfaces[i].OwnerSolid.RemoveTopFaces(redundantfaces[i]);
            }
            for (int i = 0; i < otherFaces.Count; i++)
            {
                otherFaces[i].OwnerSolid.RemoveTopFaces(otherFaces[i]);
            }


            if (opt == 1)
            {
                // For opt 1 only the AND faces, paired or not, are kept. Their first face then
                // supplies the reference normal.
                ANDfaces.AddRange(NoRedundantANDface);
                Faces.Clear();
                Faces.AddRange(ANDfaces);

                ExtractBoundaryEdges(TemEdgeSto, edgelist);
                if(Faces.Count>0)
                    TemOPNormal = Faces[0].OPNormal;
            }
            else if (opt == 2)
            {
                ANDfaces.AddRange(NoRedundantANDface);
                for (int i = 0; i < ANDfaces.Count; i++)
                {
                    // For opt 2, determined AND faces from so1 and unpaired faces from so2 are
                    // dropped. The rest are turned to so1's orientation before the edges are
                    // built.
                    if (ANDfaces[i].HaveBeenDetermined && ANDfaces[i].SourceSolid == so1)
                    {
                        Faces.Remove(ANDfaces[i]);
                    }
                }                
                for (int i = 0; i < otherFaces.Count; i++)
                {
                    if (otherFaces[i].SourceSolid == so2)
                    {
                        Faces.Remove(otherFaces[i]);                        
                    }
                }
                ReassignEdgeOwners(TemEdgeSto, edgelist, so1, TemOPNormal);
            }
            else if (opt == 0)
            {
                // For opt 0, unpaired determined faces are dropped. Redundant copies were already
                // removed, and other faces stay.
                for (int i = 0; i < NoRedundantANDface.Count; i++)
                {
                    Faces.Remove(NoRedundantANDface[i]);
                }
                ExtractBoundaryEdges(TemEdgeSto, edgelist);
            }

            // The walk below uses Resolved_edge as its own visited flag, so the values left by
            // edge pairing are cleared first.
            for (int i = 0; i < edgelist.Count; i++)
            {
                edgelist[i].Resolved_edge = false;
                edgelist[i].End_pt().ComputeRelatedEdges();
                edgelist[i].IsStraightEdge = false;
            }

            {                
                var edgepRelations = new CoplanarGroupList();
                // Search links an edge to the next one within this gap. The gap is 1e-5, or the
                // configured line length when line facets are present.
                double dis1 = 0.00001;
                if (isLn)
                    dis1 = SettingsStore.SolidFace.nomalLineLen;
                for (int i = 0; i < edgelist.Count; i++)
                {
                    // Each unvisited edge starts a new outline, so one call can produce several
                    // loops.
                    if (edgelist[i].Resolved_edge == false)
                    {
                        edgelist[i].Resolved_edge = true;
                        var outline = new sd3dFace();
                        sd3dEdgePointer ep = edgelist[i];
                        while (true)
                        {                           
                            // A null edge means the chain broke before closing. With line facets
                            // the remaining Faces are handed back to the solid chosen by opt, and
                            // the call returns true. Otherwise, the merge fails.
                            if (ep == null)
                            {
                                if (isLn)
                                {
                                    for (int j = 0; j < Faces.Count; j++)
                                    {
                                        Faces[j].RemovableFacets = false;
                                        if (Faces[j].mRelatedEdgeStructs.Count == 0)
                                            Faces[j].ComputeMoreThanOneKeyForEPList();
                                        if(opt==0)
                                        {
                                            Faces[j].OwnerSolid = so1;
                                            so1.AddFacet(Faces[j]);
                                        }
                                        if (opt == 1)
                                        {
                                            Faces[j].OwnerSolid = topSo;
                                            topSo.AddFacet(Faces[j]);
                                        }
                                        else if(opt==2)
                                        {
                                            Faces[j].OwnerSolid = so1;
                                            so1.AddFacet(Faces[j]);
                                        }
                                    }
                                    return true;
                                }
                                return false;
                            }
                            outline.Arrows.Add(ep);
                            outline.Vertexes.Add(ep.Start_Vertex());
                            // The loop has returned to its starting vertex, compared by reference.
                            // SearchMaxAng is then asked for a continuing edge, and the walk ends
                            // if there is none, if IsFaceOver reports the outline complete, or if
                            // it already holds every boundary edge.
                            if (ep.End_Vertex() == edgelist[i].Start_Vertex())
                            {
                                sd3dEdgePointer ep2 = sd3dFace.SearchMaxAng(ep, edgelist, TemOPNormal);
                                if (ep2 == null)
                                    break;
                                ep2.Resolved_edge = false;
                                if (outline.IsFaceOver() || outline.Arrows.Count == edgelist.Count)
                                    break;
                            }
                            ep = sd3dFace.Search(ep, edgelist, dis1);
                        }
                        // Without a reference normal the first outline takes the normal of the face
                        // its first edge came from, which then marks every later outline.
                        if (outline.Arrows.Count > 0 && TemOPNormal == Point3D.Zero)
                            TemOPNormal = outline.Arrows[0].ParentFace.OPNormal;
                        // Every outline is marked against the same normal, which keeps their
                        // orientation consistent for grouping.
                        outline.SetTheJudgeMark(TemOPNormal);
                        outline.IsMergedFace = true;
                        edgepRelations.AddFace(outline);
                    }
                }
                // One group means the outlines are written back directly. Each takes the attribute
                // of Faces[0], so Faces must be non-empty here.
                if (edgepRelations.Groups.Count == 1)
                {
                    if (opt == 1)
                    {
                        for (int i = 0; i < edgepRelations.Groups[0].Faces.Count; i++)
                        {
                            var f = edgepRelations.Groups[0].Faces[i];
                            f.ComputeMoreThanOneKeyForEPList();
                            RemoveStraightLineFromFaces.Add(f);

                            f.FaceAttribute = Faces[0].FaceAttribute;
                            f.RemovableFacets = false;

                            f.OwnerSolid = topSo;
                            topSo.AddFacet(f);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < edgepRelations.Groups[0].Faces.Count; i++)
                        {
                            var f = edgepRelations.Groups[0].Faces[i];
                            f.ComputeMoreThanOneKeyForEPList();
                            RemoveStraightLineFromFaces.Add(f);

                            f.FaceAttribute = Faces[0].FaceAttribute;

                            f.OwnerSolid = so1;
                            so1.AddFacet(f);
                        }
                    }
                }
                else if (edgepRelations.Groups.Count == 2)
                {
                    // Group 1 is clipped against group 0 first. When group 0 is clipped in turn,
                    // faces of group 1 that were already marked are skipped as containers.
                    ClipGroupAgainstGroup(edgepRelations.Groups[1], edgepRelations.Groups[0], so1, so2, topSo, opt);
                    ClipGroupAgainstGroup(edgepRelations.Groups[0], edgepRelations.Groups[1], so1, so2, topSo, opt);

                    var faces = new List<sd3dFace>();
                    for (int i = 0; i < edgepRelations.Groups[1].Faces.Count; i++)
                    {
                        var f = edgepRelations.Groups[1].Faces[i];
                        // A face marked 1000 by the clipping is left out of the result.
                        if (f.iAreaSign != 1000)
                            faces.Add(f);
                    }
                    for (int i = 0; i < edgepRelations.Groups[0].Faces.Count; i++)
                    {
                        var f = edgepRelations.Groups[0].Faces[i];
                        if (f.iAreaSign != 1000)
                            faces.Add(f);
                    }

                    for (int i = 0; i < faces.Count; i++)
                    {
                        faces[i].RemovableFacets = false;
                        faces[i].FaceAttribute = Faces[0].FaceAttribute;
                        if (faces[i].mRelatedEdgeStructs.Count == 0)
                            faces[i].ComputeMoreThanOneKeyForEPList();
                        RemoveStraightLineFromFaces.Add(faces[i]);
                        // The opt 0 and opt 2 branches both go to so1, and opt 1 goes to topSo.
                        if (opt == 0)
                        {
                            faces[i].OwnerSolid = so1;
                            so1.AddFacet(faces[i]);
                        }
                        if (opt == 1)
                        {
                            faces[i].OwnerSolid = topSo;
                            topSo.AddFacet(faces[i]);
                        }
                        else if (opt == 2)
                        {
                            faces[i].OwnerSolid = so1;
                            so1.AddFacet(faces[i]);
                        }
                    }
                }
            }

            // When three or more groups are produced, none of the outlines are added, yet the call
            // still reports success.
            return true;
        }

        /// <summary>
        /// Marks each face of a whose first vertex passes the 2D test of some unmarked face of b. A
        /// marked face gets iAreaSign 1000, is passed to RelevantFaceLines of that face, and is not
        /// tested further.
        /// </summary>
        public void ClipGroupAgainstGroup(CoplanarFaceGroup a, CoplanarFaceGroup b, sd3dSolid so1, sd3dSolid so2, sd3dSolid so3, int opt)
        {
            for (int j = 0; j < a.Faces.Count; j++)
            {
                var f1 = a.Faces[j];
                // Only the first vertex of f1 is tested, so containment is decided by that single
                // point.
                var pp0 = f1.Vertexes[0].Point;
                for (int i = 0; i < b.Faces.Count; i++)
                {
                    var f2 = b.Faces[i];
                    if (f2.iAreaSign != 1000)
                    {
                        if (f2.mRelatedEdgeStructs.Count == 0)
                            f2.ComputeMoreThanOneKeyForEPList();
                        f2.ComputeFaceLineArea();
                        var matrix = new sdMatrix();
                        sdMath.GetMatrixDxf(f2.OPNormal, matrix);
                        // The same inverted matrix builds f2's 2D view and transforms the point,
                        // so both are in f2's plane coordinates.
                        matrix = matrix.Inverse();
                        f2.BuildView2d(matrix);
                        // pp is a copy of pp0, so the transform does not change the vertex used
                        // against the next face.
                        var pp = pp0;
                        matrix.TransFormPts(ref pp);
                        // Only a result of 1 marks f1. Any other value moves on to the next face
                        // of b.
                        if (f2.Vf2d.TestPoint(pp) == 1)
                        {
                            f1.iAreaSign = 1000;
                            f2.RelevantFaceLines(f1);
                            f2.Vf2d.isCheck = false;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Empties the face list only. The faces themselves and the solids that hold them are left
        /// as they are.
        /// </summary>
        internal void ClearFaces()
        {
            Faces.Clear();
        }
    }
}
