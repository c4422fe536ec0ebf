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
            LicenseManager.Validate(typeof(FaceMerger));
            this.EdgePointers = new List<sd3dEdgePointer>();
        }

        /// <summary>
        /// Joins the collinear edges in EdgePointers into one edge spanning their outermost
        /// vertices. Fewer than two edges leaves the face unchanged.
        /// </summary>
        public void MergeFace(sd3dFace a, List<sd3dFace> AjadcentFace){
            if (this.EdgePointers.Count <= 1) return;
            List<sd3dFace> aFaceList = new List<sd3dFace>();           
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                this.EdgePointers[i].lwYeZ4N5C(aFaceList);
            }
            // The merge is skipped when the edges border more than two faces.
            if(aFaceList.Count > 2)
            {
                return;
            }
            // Edge 0 defines the line parameter, so its start is 0 and its end is 1. Endpoints of
            // the other edges below 0 or above 1 widen the span, for example -0.5 to 2.
            Line3D line = new Line3D(EdgePointers[0].pSRS1vl8H().SXaCN9Fyn, EdgePointers[0].I8VBW6Tw4().SXaCN9Fyn);
            double a00 = 0;
            double b00 = 1;
            sd3dVertex a0 = this.EdgePointers[0].pSRS1vl8H();
            sd3dVertex b0 = this.EdgePointers[0].I8VBW6Tw4();
            for (int i = 1; i < EdgePointers.Count; i++)
            {
                double num1 = line.GetIpos(EdgePointers[i].pSRS1vl8H().SXaCN9Fyn);
                // Each endpoint is tested against only one bound. A single edge can therefore move
                // either end, but not both ends on the same test.
                if (num1 < a00) { a0 = EdgePointers[i].pSRS1vl8H(); a00 = num1; }
                else if (num1 > b00) { b0 = EdgePointers[i].pSRS1vl8H(); b00 = num1; }
                num1 = line.GetIpos(EdgePointers[i].I8VBW6Tw4().SXaCN9Fyn);
                if (num1 < a00) { a0 = EdgePointers[i].I8VBW6Tw4(); a00 = num1; }
                else if (num1 > b00) { b0 = EdgePointers[i].I8VBW6Tw4(); b00 = num1; }
            }
            sd3dEdge line1 = new sd3dEdge(a0, b0);
            List<sd3dVertex> innerVertices = new List<sd3dVertex>();
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                List<sd3dVertex> sd3dVList = new List<sd3dVertex>();
                EdgePointers[i].aep(sd3dVList);
                for (int j = 0; j < sd3dVList.Count; j++)
                {
                    // Vertices strictly between the new ends are collected so they can be told
                    // apart from the surviving endpoints.
                    if ((sd3dVList[j] != a0) && (sd3dVList[j] != b0) && !innerVertices.Contains(sd3dVList[j]))
                    {
                        innerVertices.Add(sd3dVList[j]);
                    }
                }
            }
            sd3dEdgePointer fy = null;
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                if (EdgePointers[i].pSRS1vl8H() == a0)
                {
                    fy = EdgePointers[i];
                    break;
                }
            }
            // The edge starting at the lowest-parameter vertex is reused to carry the merged edge.
            // If no edge starts at a0, fy remains null.
            fy.MMjyLJaVA(line1);
            for (int i = 0; i < EdgePointers.Count; i++)
            {
                a0.sl65MUWNq(EdgePointers[i].V4DL4QnAE());
                b0.sl65MUWNq(EdgePointers[i].V4DL4QnAE());
            }
            EdgePointers[0].SXaCN9Fyn(AjadcentFace, a);
            // The face is briefly added so the loop below updates it the same way as each adjacent
            // face, and then it is removed again.
            AjadcentFace.Add(a);
            for (int i = 0; i < AjadcentFace.Count; i++)
            {
                for (int k = 0; k < EdgePointers.Count; k++)
                {
                    AjadcentFace[i].xYCtWu64df(EdgePointers[k].V4DL4QnAE());
                    EdgePointers[k].V4DL4QnAE().nIc195EZX(AjadcentFace[i]);
                }
            }
            AjadcentFace.Remove(a);
        }
    }
}
