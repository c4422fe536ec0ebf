using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdFilterObject
    {
        public List<string> Types { get; set; }
    }
}
