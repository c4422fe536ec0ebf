using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;
using System.Drawing;
using WireBuffers;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        public void DrawPrint(int a0, int a1, bool a2) { throw new NotImplementedException(); }
        public IntPtr previousContext { get; set; }
        public Image RenderBoxImage(sdBox a0, int a1, int a2, bool a3) { throw new NotImplementedException(); }
        public Image SaveImage(sdBox a0, int a1, int a2, bool a3) { throw new NotImplementedException(); }
        public Image SaveImage(sdBox a0, int a1, int a2) { throw new NotImplementedException(); }
    }
}
