using System;
using System.Collections.Generic;
using System.Drawing;

namespace QuataFen.Objects.Misc
{
    public partial class sdBackGroundColor
    {
        public Color BottomColor { get; set; }
        public Color TopColor { get; set; }
    }
}
