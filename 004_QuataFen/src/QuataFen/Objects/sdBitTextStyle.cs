using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdBitTextStyle
    {
        public string Style { get; set; }
        public void ChangeBitmapSize(int a0) { throw new NotImplementedException(); }
    }
}
