/*
 * Merges a run of edges in EdgePointers into one edge between the two vertices that lie farthest
 * apart along the first edge's line, then rewires the vertices and faces that use the run.
 * MergeFace stops early unless there are at least two pointers and at most two collected faces. It
 * then moves one pointer onto the new edge, updates both end vertices, and has every face across
 * the run, plus the given face, replace the run by the edge. Callers fill EdgePointers before
 * calling MergeFace.
 */
using System;
using System.Collections.Generic;
using QuataFen;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using System.ComponentModel;

namespace FaceMerging {
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class FaceMerger{
        public List<sd3dEdgePointer> EdgePointers;

        public FaceMerger(){
            // LicenseManager.Validate throws when no valid license is granted, so the object is
            // never built without one.
            LicenseManager.Validate(typeof(FaceMerger));
            this.EdgePointers = new List<sd3dEdgePointer>();
        }

        public void MergeFace(sd3dFace face, List<sd3dFace> adjacentFaces){
            // Zero or one pointer leaves nothing to merge, so the method returns with everything
            // unchanged.
            if (this.EdgePointers.Count <= 1) return;
            List<sd3dFace> aFaceList = new List<sd3dFace>();           
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                this.EdgePointers[i].AddFaces(aFaceList);
            }
            // When the pointers' faces add up to more than two entries, the merge is abandoned
            // before any edge, vertex or face is touched.
            if(aFaceList.Count > 2)
            {
                return;
            }
            Line3D line = new Line3D(EdgePointers[0].FromVertex().Position, EdgePointers[0].ToVertex().Position);
            // The extremes start at 0 and 1, the first edge's own ends; a later vertex measuring 2
            // becomes endVertex with endParam 2, while one at 0.5 changes nothing.
            double startParam = 0;
            double endParam = 1;
            sd3dVertex startVertex = this.EdgePointers[0].FromVertex();
            sd3dVertex endVertex = this.EdgePointers[0].ToVertex();
            for (int i = 1; i < EdgePointers.Count; i++)
            {
                double param = line.GetIpos(EdgePointers[i].FromVertex().Position);
                if (param < startParam) { startVertex = EdgePointers[i].FromVertex(); startParam = param; }
                else if (param > endParam) { endVertex = EdgePointers[i].FromVertex(); endParam = param; }
                param = line.GetIpos(EdgePointers[i].ToVertex().Position);
                if (param < startParam) { startVertex = EdgePointers[i].ToVertex(); startParam = param; }
                else if (param > endParam) { endVertex = EdgePointers[i].ToVertex(); endParam = param; }
            }
            sd3dEdge mergedEdge = new sd3dEdge(startVertex, endVertex);
            List<sd3dVertex> innerVertices = new List<sd3dVertex>();
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                List<sd3dVertex> sd3dVList = new List<sd3dVertex>();
                EdgePointers[i].AddVertices(sd3dVList);
                for (int j = 0; j < sd3dVList.Count; j++)
                {
                    if ((sd3dVList[j] != startVertex) && (sd3dVList[j] != endVertex) && !innerVertices.Contains(sd3dVList[j]))
                    {
                        innerVertices.Add(sd3dVList[j]);
                    }
                }
            }
            sd3dEdgePointer carrier = null;
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                if (EdgePointers[i].FromVertex() == startVertex)
                {
                    carrier = EdgePointers[i];
                    break;
                }
            }
            // The edge starting at the lowest-parameter vertex is reused to carry the merged edge.
            // If no edge starts at startVertex, carrier remains null.
            carrier.MoveToEdge(mergedEdge);
            // This runs after MoveToEdge, so both vertices are updated with each pointer's edge as
            // it stands once the carrier has moved.
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                startVertex.UpdateEdge(EdgePointers[i].GetEdge());
                endVertex.UpdateEdge(EdgePointers[i].GetEdge());
            }
            EdgePointers[0].AddFacesAcross(adjacentFaces, face);
            // The face is added only for the loop below, so that it too has the run replaced, and
            // is removed again afterwards.
            adjacentFaces.Add(face);
            for (int i = 0; i < adjacentFaces.Count; i++)
            {
                for (int k = 0; k < EdgePointers.Count; k++)
                {
                    adjacentFaces[i].ReplaceRunByEdge(EdgePointers[k].GetEdge());
                    EdgePointers[k].GetEdge().UpdateUsers(adjacentFaces[i]);
                }
            }
            adjacentFaces.Remove(face);
        }
    }
}
