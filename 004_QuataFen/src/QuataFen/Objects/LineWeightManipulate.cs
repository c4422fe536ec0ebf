using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class LineWeightManipulate
    {
        public static float LineWeightRatio { get; set; }
    }
}
