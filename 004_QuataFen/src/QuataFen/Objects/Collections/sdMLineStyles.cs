using System;
using System.Collections.Generic;

namespace QuataFen.Objects.Collections
{
    public partial class sdMLineStyles
    {
        public sdMLineStyle Find(string a0) { throw new NotImplementedException(); }
    }
}
