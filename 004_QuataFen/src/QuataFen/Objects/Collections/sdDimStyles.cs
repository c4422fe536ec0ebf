using System;
using System.Collections.Generic;
using System.Collections;

namespace QuataFen.Objects.Collections
{
    public partial class sdDimStyles
    {
        public List<sdDimStyle> DimStyleList { get; set; }
        public sdDimStyle Find(string a0) { throw new NotImplementedException(); }
        public List<sdDimStyle> GetStyleList() { throw new NotImplementedException(); }
        public void PurgeElement(out ArrayList a0, out ArrayList a1) { throw new NotImplementedException(); }
    }
}
