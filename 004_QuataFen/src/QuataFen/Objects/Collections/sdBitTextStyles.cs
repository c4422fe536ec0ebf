using System;
using System.Collections.Generic;

namespace QuataFen.Objects.Collections
{
    public partial class sdBitTextStyles
    {
        public List<sdBitTextStyle> FontStyles { get; set; }
    }
}
