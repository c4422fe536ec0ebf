using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdPolyface : QuataFen.Objects.sdBase
    {
        public void AddFace(Face3d a0) { throw new NotImplementedException(); }
        public List<Face3d> FaceList { get; set; }
        public void ReComputeFaceAndVertexNormal() { throw new NotImplementedException(); }
        public bool ShadedOn { get; set; }
        public int Transparency { get; set; }
        public List<sdVertex> Vertices { get; set; }
    }
}
