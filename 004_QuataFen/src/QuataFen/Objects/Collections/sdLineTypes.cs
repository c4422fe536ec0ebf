using System;
using System.Collections.Generic;
using System.Collections;

namespace QuataFen.Objects.Collections
{
    public partial class sdLineTypes
    {
        public sdLineType Add(string a0, double[] a1) { throw new NotImplementedException(); }
        public sdLineType Find(string a0) { throw new NotImplementedException(); }
        public List<sdLineType> LineTypeList { get; set; }
        public void PurgeElement(out ArrayList a0, out ArrayList a1) { throw new NotImplementedException(); }
    }
}
