using System;
using System.Collections.Generic;
using QuataFen.Objects;

namespace DrawAreaHelpers
{
    public partial class v3nErcTEMRsorrvikr9
    {
        public v3nErcTEMRsorrvikr9(sdDrawArea a0) { }
        public void fwoWi6HAu() { throw new NotImplementedException(); }
    }
}
