using System;
using System.Collections.Generic;
using System.Drawing;

namespace QuataFen.Objects
{
    public partial class sdCursor
    {
        public Color CrossColor() { throw new NotImplementedException(); }
        public double CrossSize() { throw new NotImplementedException(); }
        public Color PickBoxColor() { throw new NotImplementedException(); }
        public void SetCrossColor(Color a0) { throw new NotImplementedException(); }
        public void SetCrossSize(double a0) { throw new NotImplementedException(); }
        public void SetPickBoxColor(Color a0) { throw new NotImplementedException(); }
        public void SetPickBoxSize(double a0) { throw new NotImplementedException(); }
    }
}
