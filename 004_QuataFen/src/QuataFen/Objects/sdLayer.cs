using System;
using System.Collections.Generic;
using QuataFen.Objects.Collections;
using QuataFen.Objects.Misc;

namespace QuataFen.Objects
{
    public partial class sdLayer
    {
        public bool Frozen { get; set; }
        public sdColor LineColor { get; set; }
        public sdLineType LineType { get; set; }
        public bool Locked { get; set; }
        public string Name { get; set; }
        public sdLayers Owner { get; set; }
        public float PenWidth { get; set; }
    }
}
