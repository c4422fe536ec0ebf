using System;
using System.Collections.Generic;
using O8lK1pOddvDVRq5Spx7;
using QuataFen.sdGeometry;
using SnapPoints;
using System.Collections;
using fd9FcmvIVgZ5tRg0YiD;

namespace QuataFen.Objects
{
    public partial class sdSelectBase
    {
        public Point3D BoundingCenter;
        public float[] ECeTyTpKN { get; set; }
        public Point3D LXC9wjtHA;
        public SelectState plqCvvHSg { get; set; }
        public void SetID() { throw new NotImplementedException(); }
        internal virtual void CollectSnapCenter(Point3DList ArrayPoint) { throw new NotImplementedException(); }
        internal virtual void CollectSnapEnd(Point3DList ArrayPoint) { throw new NotImplementedException(); }
        internal virtual void DrawSelectBaseObject(sdRender arx) { throw new NotImplementedException(); }
        internal virtual void GetIntersectPoints(sdSelectBase other, List<SnapPoint> pList) { throw new NotImplementedException(); }
        internal virtual bool InFrustumEx(IRenderSurface matrix) { throw new NotImplementedException(); }
        internal virtual void PickExtra(sdRender arx, ArrayList Selection) { throw new NotImplementedException(); }
    }
}
