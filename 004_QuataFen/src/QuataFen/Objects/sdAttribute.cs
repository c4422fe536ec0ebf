using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdAttribute : QuataFen.Objects.sdBase
    {
        public void goAgOiTN1(sdRender a0) { throw new NotImplementedException(); }
        public string Text { get; set; }
    }
}
