using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using System.Drawing;

namespace QuataFen.Objects.Misc
{
    public partial class sdColor
    {
        public ByType ByColor { get; set; }
        public int ColorIndex { get; set; }
        public void FromSystemColor(Color a0) { throw new NotImplementedException(); }
        public static void g2P9egMpU(Color a0, float[] a1) { throw new NotImplementedException(); }
        public Color RGBColor { get; set; }
        public object vaakBusX6() { throw new NotImplementedException(); }
        public void FromRGB(byte a0, byte a1, byte a2) { throw new NotImplementedException(); }
        public float[] gAsDv5ac0;
        public void ywptLidHV(ref float[] a0) { throw new NotImplementedException(); }
    }
}
