using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdMText : QuataFen.Objects.sdBase
    {
        public int Height { get; set; }
    }
}
