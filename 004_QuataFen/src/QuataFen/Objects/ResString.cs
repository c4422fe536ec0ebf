using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class ResString
    {
        public static string GetResString(string a0) { throw new NotImplementedException(); }
    }
}
