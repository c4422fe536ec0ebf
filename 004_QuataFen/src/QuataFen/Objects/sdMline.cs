using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdMline : QuataFen.Objects.sdBase
    {
        public sdMLineStyle MlineStyle { get; set; }
        public void Zbeyq39Ct(sdRender a0) { throw new NotImplementedException(); }
    }
}
