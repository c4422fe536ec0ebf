using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdLwPolyline : QuataFen.Objects.sdBase
    {
        public Point3DList allpointList { get; set; }
        public bool bBoundingValid { get; set; }
        public int GlobalWidth { get; set; }
        public Point3DList JoinOrFilletPoints { get; set; }
        public List<LineSection> LineSections { get; set; }
        public static int N { get; set; }
        public void wDbtTpb1i(LineSection a0) { throw new NotImplementedException(); }
    }
}
