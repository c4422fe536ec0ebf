using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    public partial class sdTextStyle
    {
        public double Height { get; set; }
        public string Sf4YDXpfy { get; set; }
        public string Style { get; set; }
        public double WidthFactor { get; set; }
        public void ChangeFont(string a0, string a1, CodePageEnum a2, float a3, float a4) { throw new NotImplementedException(); }
        public double w9O7elELs { get; set; }
        public void Zp69yrjbP(sdTextStyle a0) { throw new NotImplementedException(); }
    }
}
