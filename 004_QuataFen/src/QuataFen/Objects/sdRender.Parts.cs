using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;
using System.Drawing;
using WireBuffers;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        internal void CFDTSTmMvw(WireBatch a0) { throw new NotImplementedException(); }
        public IntPtr previousContext { get; set; }
        public void SetHatchPattern(sdHatchPattern a0) { throw new NotImplementedException(); }
        internal void x3BTcXawka(WireBatch a0) { throw new NotImplementedException(); }
    }
}
