using System;
using System.Collections.Generic;
using QuataFen.Objects.Misc;

namespace QuataFen.Objects
{
    public partial class sdDimBase : QuataFen.Objects.sdBase
    {
        public string abk { get; set; }
        public string ArrowBlock1 { get; set; }
        public string ArrowBlock2 { get; set; }
        public sdColor DimLineColor { get; set; }
        public sdDimStyle DimStyle { get; set; }
        public void DrawDimension(sdRender a0, bool a1, double a2, double a3) { throw new NotImplementedException(); }
        public bool Imported { get; set; }
        public sdTextStyle iw7CB0UW1 { get; set; }
        public void SetDimStyle(sdDimStyle a0) { throw new NotImplementedException(); }
        public sdColor TextColor { get; set; }
        public sdColor TextFillColor { get; set; }
        public string TextOverride { get; set; }
    }
}
