using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuataFen.Objects
{
    public partial class DrawTool
    {
        public DrawTool(sdDrawArea a0) { }
        public void InitializeDrawing(bool a0) { throw new NotImplementedException(); }
        public void SetComplete(bool a0) { throw new NotImplementedException(); }
        internal virtual void Cleanup() { throw new NotImplementedException(); }
        internal virtual void MouseMove(MouseEventArgs e) { throw new NotImplementedException(); }
        internal virtual void OnMouseDown(MouseEventArgs e) { throw new NotImplementedException(); }
        internal virtual void OnMouseUp(MouseEventArgs e) { throw new NotImplementedException(); }
        public sdDrawArea DrawingScene { get; set; }
    }
}
