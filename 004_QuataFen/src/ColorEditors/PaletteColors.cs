using System;
using System.Collections.Generic;
using QuataFen.Objects;
using QuataFen.Objects.Misc;
using System.Drawing;

namespace ColorEditors
{
    public static class PaletteColors
    {
        /// <summary>The colour of a palette index from 1 to 255; every drawing shares the one palette of sdColor.</summary>
        public static Color GetColor(int index, sdDrawArea drawArea)
        {
            return sdColor.Palette[index];
        }
    }
}
