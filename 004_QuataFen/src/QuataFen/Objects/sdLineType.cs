using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    public partial class sdLineType
    {
        public ByType ByLineType { get; set; }
        public string Comments { get; set; }
        public string Name { get; set; }
        public void ahe(sdLineType a0) { throw new NotImplementedException(); }
        public object X3NKiPkvV { get; set; }
        public static implicit operator sdLineType(string name) { throw new NotImplementedException(); }
    }
}
