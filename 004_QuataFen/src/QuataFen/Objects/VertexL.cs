using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class VertexL
    {
        public void Clear() { throw new NotImplementedException(); }
        public int Count { get; set; }
        public sdVertex this[int a0] { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }
}
