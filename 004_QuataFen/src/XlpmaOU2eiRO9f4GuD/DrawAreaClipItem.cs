using System;
using System.Collections.Generic;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using System.Windows.Forms;

namespace XlpmaOU2eiRO9f4GuD
{
    public partial class DrawAreaClipItem
    {
        public sdBase activeLine { get; set; }
        public Point3D Beg { get; set; }
        public SelectMode CCursor { get; set; }
        public sdLine CreateLine(Point3D a0, Point3D a1, sdDrawArea a2) { throw new NotImplementedException(); }
        public sdBase ECeTyTpKN { get; set; }
        public void EnablePolar(sdDrawArea a0) { throw new NotImplementedException(); }
        public bool GetPoint(ref Point3D a0, string a1) { throw new NotImplementedException(); }
        public int GFLR9icCe { get; set; }
        public void InitialAction(sdInterpreter a0) { throw new NotImplementedException(); }
        public void InitializeDrawing(sdDrawArea a0) { throw new NotImplementedException(); }
        public bool m_bEnded { get; set; }
        public Point3D P2FlwPKoY { get; set; }
        public bool saveflag { get; set; }
        public int VertexCount { get; set; }
        public SelectMode x66gUOZu7 { get; set; }
        public bool XjpLxFneJ { get; set; }
        public virtual void Initialize(sdDrawArea doc) { throw new NotImplementedException(); }
        public virtual void InputText(string Text, sdInterpreter inter) { throw new NotImplementedException(); }
        public virtual void KeyDown(sdDrawArea doc, KeyEventArgs e) { throw new NotImplementedException(); }
        public virtual void OnMouseDown(sdDrawArea doc, MouseEventArgs e) { throw new NotImplementedException(); }
        public virtual void OnMouseMove(sdDrawArea doc, MouseEventArgs e) { throw new NotImplementedException(); }
        public virtual void OnMouseUp(sdDrawArea doc, MouseEventArgs e) { throw new NotImplementedException(); }
    }
}
