using System;
using System.Collections.Generic;
using QuataFen.Objects;
using System.Collections;

namespace Display
{
    public partial class ArrangeContext
    {
        public List<sdBase> FY0YlyRC8 { get; set; }
        public List<sdBase> KrErTykGF { get; set; }
        public ArrayList McQg7ANij { get; set; }
        public List<sdBase> pJPLs2g8G { get; set; }
        public List<sdBase> qe { get; set; }
        public void sgFtQbhrE() { throw new NotImplementedException(); }
        public List<sdBase> Y39vykXqn { get; set; }
    }
}
