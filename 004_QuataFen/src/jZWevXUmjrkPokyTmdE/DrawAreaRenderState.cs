using System;
using System.Collections.Generic;
using App.Tools.Capture;
using QuataFen.Objects;
using System.Drawing;

namespace jZWevXUmjrkPokyTmdE
{
    public partial class DrawAreaRenderState : System.IDisposable
    {
        public void Dispose() { throw new NotImplementedException(); }
        internal DrawAreaRenderState(ImageCaptureTool a0, sdDrawArea a1) { }
        public void K6Xa5yHY1(Bitmap a0) { throw new NotImplementedException(); }
        public void ShowDialog() { throw new NotImplementedException(); }
    }
}
