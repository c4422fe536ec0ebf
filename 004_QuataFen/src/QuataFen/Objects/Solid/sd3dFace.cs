using System;
using System.Collections.Generic;
using FaceMerging2;
using Modeling;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    public partial class sd3dFace
    {
        public void Aixtn1EW1M() { throw new NotImplementedException(); }
        public List<sd3dEdgePointer> Arrows { get; set; }
        public int aRuFkdi1Y() { throw new NotImplementedException(); }
        public void ComputeFaceLineArea() { throw new NotImplementedException(); }
        public void ComputeMoreThanOneKeyForEPList() { throw new NotImplementedException(); }
        public void DetermineGridType(sdMatrix a0) { throw new NotImplementedException(); }
        public int FaceAttribute { get; set; }
        public T_sd3dFace_Facets Facets { get; set; }
        public void FlipFacePoints() { throw new NotImplementedException(); }
        public void FlipTheFace(sd3dSolid a0) { throw new NotImplementedException(); }
        public int g4mtY1kLSX(sd3dEdge a0) { throw new NotImplementedException(); }
        public bool HaveBeenDetermined { get; set; }
        public List<sd3dVertex> hcugDsxPpL { get; set; }
        public int iAreaSign { get; set; }
        public List<sd3dFace> iIIg6ROe2E { get; set; }
        public bool IsFaceOver() { throw new NotImplementedException(); }
        public bool IsInside { get; set; }
        public bool IsLnFacet { get; set; }
        public bool IsMatchingFace(sd3dFace a0) { throw new NotImplementedException(); }
        public bool IsMergedFace { get; set; }
        public bool IsTheSameFace(sd3dFace a0) { throw new NotImplementedException(); }
        public void k5MgqHg7uB(sd3dEdge a0) { throw new NotImplementedException(); }
        public void KEgtz4CVW1() { throw new NotImplementedException(); }
        public void lC0t0R54lf(List<sd3dEdgePointer> a0, List<List<sd3dEdgePointer>> a1) { throw new NotImplementedException(); }
        public List<sd3dEdge> mRelatedEdgeStructs { get; set; }
        internal void N3lgtjRJHL(List<sd3dFace> a0, SolidCombiner a1) { throw new NotImplementedException(); }
        public sd3dSolid ontology { get; set; }
        public Point3D OPNormal { get; set; }
        public void PrepareEdgeKeys() { throw new NotImplementedException(); }
        public void PXQtNadT5x() { throw new NotImplementedException(); }
        public void RelevantFaceLines(sd3dFace a0) { throw new NotImplementedException(); }
        public bool RemovableFacets { get; set; }
        public static sd3dEdgePointer Search(sd3dEdgePointer a0, List<sd3dEdgePointer> a1, double a2) { throw new NotImplementedException(); }
        public static sd3dEdgePointer SearchMaxAng(sd3dEdgePointer a0, List<sd3dEdgePointer> a1, Point3D a2) { throw new NotImplementedException(); }
        public void SetTheJudgeMark(Point3D a0) { throw new NotImplementedException(); }
        public sd3dSolid SourceSolid { get; set; }
        public List<sd3dEdgePointer> sy6gKUSjZW { get; set; }
        public void UmJtGHTkFQ() { throw new NotImplementedException(); }
        public Point3D uov5IHvt9(Point3D a0) { throw new NotImplementedException(); }
        public List<sd3dVertex> Vertexes { get; set; }
        public T_sd3dFace_Vf2d Vf2d { get; set; }
        public Point3D vk() { throw new NotImplementedException(); }
        internal bool vp(sd3dSolid a0, List<sd3dFace> a1, int a2, FaceMergeManager a3, sd3dSolid a4, sd3dSolid a5, List<sd3dFace> a6) { throw new NotImplementedException(); }
        public void vw() { throw new NotImplementedException(); }
        internal void vx(List<sd3dFace> a0, SolidCombiner a1) { throw new NotImplementedException(); }
        public void x6vtEQFjGT(sd3dFace a0) { throw new NotImplementedException(); }
        public void XX7ggP5vTx() { throw new NotImplementedException(); }
        public void xYCtWu64df(sd3dEdge a0) { throw new NotImplementedException(); }
    }
}
