using System;
using System.Collections.Generic;
using QuataFen.Objects;
using QuataFen.Objects.Misc;

namespace u
{
    public partial class ColorHolder
    {
        public void ApplyColors() { throw new NotImplementedException(); }
        public sdColor aTthhgO1P() { throw new NotImplementedException(); }
        public sdDrawArea DrawArea { get; set; }
        public sdColor GetFirstColor() { throw new NotImplementedException(); }
        public sdColor GetFourthColor() { throw new NotImplementedException(); }
        public sdColor GetSecondColor() { throw new NotImplementedException(); }
        public sdColor GetThirdColor() { throw new NotImplementedException(); }
        public sdColor Ooi2FCajc() { throw new NotImplementedException(); }
        public sdColor p5Svvjyv0() { throw new NotImplementedException(); }
        public sdColor um() { throw new NotImplementedException(); }
    }
}
