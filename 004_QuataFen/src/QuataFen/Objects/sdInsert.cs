using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;
using System.Drawing;

namespace QuataFen.Objects
{
    public partial class sdInsert : QuataFen.Objects.sdBase
    {
        public void AHwoF7miM() { throw new NotImplementedException(); }
        public void AOJQkIt4r() { throw new NotImplementedException(); }
        public void AssignBlock(sdBlock a0) { throw new NotImplementedException(); }
        public void AttachToDrawArea(sdDrawArea a0) { throw new NotImplementedException(); }
        public sdBlock Block { get; set; }
        public void BuildEntities() { throw new NotImplementedException(); }
        public void CalculateTransform() { throw new NotImplementedException(); }
        public void DrawVertices(sdRender a0, bool a1) { throw new NotImplementedException(); }
        public sdMatrix GetMatrix() { throw new NotImplementedException(); }
        public void InipaksiOCS(Point3D a0) { throw new NotImplementedException(); }
        public void JaCJt8CO8(sdDrawArea a0) { throw new NotImplementedException(); }
        public void kxn7yIeHH(sdBlock a0) { throw new NotImplementedException(); }
        public void pID5l3WiN() { throw new NotImplementedException(); }
        public Point3D QeP6JQ9yu;
        public List<sdAttribute> r4V4UDPD1 { get; set; }
        public void RefreshGeometry() { throw new NotImplementedException(); }
        public void SetBlockColor(Color a0) { throw new NotImplementedException(); }
        public void SetDocument(sdDrawArea a0) { throw new NotImplementedException(); }
        public void SetTransform(Point3D a0, Point3D a1, sdMatrix a2) { throw new NotImplementedException(); }
        public object TEnAJU2kq { get; set; }
    }
}
