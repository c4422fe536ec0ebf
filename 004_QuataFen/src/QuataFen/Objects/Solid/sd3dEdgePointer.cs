using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    public partial class sd3dEdgePointer
    {
        public sd3dEdgePointer(sd3dEdge a0, bool a1) { }
        public void aep(List<sd3dVertex> a0) { throw new NotImplementedException(); }
        public bool comm_edge { get; set; }
        public sd3dVertex End_pt() { throw new NotImplementedException(); }
        public sd3dVertex End_Vertex() { throw new NotImplementedException(); }
        public sd3dVertex I8VBW6Tw4() { throw new NotImplementedException(); }
        public bool iL6nscHrC { get; set; }
        public bool IsStraightEdge { get; set; }
        public void lwYeZ4N5C(List<sd3dFace> a0) { throw new NotImplementedException(); }
        public void MMjyLJaVA(sd3dEdge a0) { throw new NotImplementedException(); }
        public void plpuX3En3(int a0) { throw new NotImplementedException(); }
        public sd3dVertex pSRS1vl8H() { throw new NotImplementedException(); }
        public bool Resolved_edge { get; set; }
        public Point3D Start_Pt() { throw new NotImplementedException(); }
        public sd3dVertex Start_Vertex() { throw new NotImplementedException(); }
        public void SXaCN9Fyn(List<sd3dFace> a0, sd3dFace a1) { throw new NotImplementedException(); }
        public sd3dEdge V4DL4QnAE() { throw new NotImplementedException(); }
        public sd3dFace ParentFace { get; set; }
    }
}
