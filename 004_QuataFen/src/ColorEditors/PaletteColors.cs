using System;
using System.Collections.Generic;
using QuataFen.Objects;
using System.Drawing;

namespace ColorEditors
{
    public static class PaletteColors
    {
        public static Color GetColor(int a0, sdDrawArea a1) { throw new NotImplementedException(); }
    }
}
