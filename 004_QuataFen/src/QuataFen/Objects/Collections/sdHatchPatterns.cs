using System;
using System.Collections.Generic;

namespace QuataFen.Objects.Collections
{
    public partial class sdHatchPatterns
    {
        public List<sdHatchPattern> Patterns { get; set; }
        public sdHatchPattern this[int a0] { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }
}
