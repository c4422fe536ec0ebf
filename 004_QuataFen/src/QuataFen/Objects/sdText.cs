using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdText : QuataFen.Objects.sdBase
    {
        public sdTextStyle FontType { get; set; }
        public void IGHhMKMP1() { throw new NotImplementedException(); }
        public void IKFStEBdg(sdRender a0, double a1, double a2) { throw new NotImplementedException(); }
        public void Vx4YrmhOH(sdRender a0, double a1) { throw new NotImplementedException(); }
    }
}
