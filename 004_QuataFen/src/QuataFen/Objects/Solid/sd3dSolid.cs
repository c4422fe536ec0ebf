using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    public partial class sd3dSolid : QuataFen.Objects.sdBase
    {
        public void AddFacet(sd3dFace a0) { throw new NotImplementedException(); }
        public void AppendFacesTo(sd3dSolid a0) { throw new NotImplementedException(); }
        public void B3w6ODb9h() { throw new NotImplementedException(); }
        public void BuildEdgeIndex() { throw new NotImplementedException(); }
        public void ClearFaces() { throw new NotImplementedException(); }
        public sdBase Clone() { throw new NotImplementedException(); }
        public sd3dSolid Duplicate() { throw new NotImplementedException(); }
        public List<sd3dFace> Faces { get; set; }
        public List<sd3dVertex> IB8thObtZ6 { get; set; }
        public void MergeCoplanarFaces() { throw new NotImplementedException(); }
        public List<Face3d> oFwtMe8yge { get; set; }
        public int OperandTag { get; set; }
        public void PrepareBoolean() { throw new NotImplementedException(); }
        public void ReleaseFaces(bool a0) { throw new NotImplementedException(); }
        public void RemoveTopFaces(sd3dFace a0) { throw new NotImplementedException(); }
        public void ResetFaceFlags() { throw new NotImplementedException(); }
        public void RestoreState() { throw new NotImplementedException(); }
        public List<sd3dSolid> SeparateUnConnectedPart() { throw new NotImplementedException(); }
        public void TransferFacesTo(sd3dSolid a0) { throw new NotImplementedException(); }
        public void uR5P0w7oJ(sd3dSolid a0, sd3dSolid a1) { throw new NotImplementedException(); }
        public bool Validate() { throw new NotImplementedException(); }
        public void wHXF0jq4l() { throw new NotImplementedException(); }
        public Tree_Node.CSG_Operation FacesGroupID { get; set; }
        public void XGrNcGYdZ(sd3dSolid a0, sd3dSolid a1) { throw new NotImplementedException(); }
    }
}
