using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdSolid : QuataFen.Objects.sdBase
    {
        public void SetErased(bool a0) { throw new NotImplementedException(); }
    }
}
