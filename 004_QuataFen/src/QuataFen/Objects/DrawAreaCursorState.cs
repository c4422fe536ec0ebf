using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class DrawAreaCursorState
    {
        public event RubberXorMouseMove aqz;
        public void B85goNlPe() { throw new NotImplementedException(); }
        public void UGTLjrSCj() { throw new NotImplementedException(); }
        public void wDbtTpb1i(List<sdBase> a0) { throw new NotImplementedException(); }
        public void XKSjv9rMu() { throw new NotImplementedException(); }
        public void ZyaTvIlhn(Point2D a0) { throw new NotImplementedException(); }
        public void Reset() { throw new NotImplementedException(); }
        public event RubberXorMouseMove RubberMouseMove;
        public void SetMousePosition(Point2D a0) { throw new NotImplementedException(); }
        public void SetRubberObjects(List<sdBase> a0) { throw new NotImplementedException(); }
    }
}
