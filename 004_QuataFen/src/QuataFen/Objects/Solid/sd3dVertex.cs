using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    public partial class sd3dVertex
    {
        public bool adq { get; set; }
        public int iVijniGgq { get; set; }
        public void nKfQdjyi6(sd3dSolid a0) { throw new NotImplementedException(); }
        public Point3D lwYeZ4N5C { get; set; }
        public Point3D Point { get; set; }
        public void sl65MUWNq(sd3dEdge a0) { throw new NotImplementedException(); }
        public Point3D SXaCN9Fyn { get; set; }
        public void ComputeRelatedEdges() { throw new NotImplementedException(); }
    }
}
