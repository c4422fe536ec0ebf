using System;
using System.Collections.Generic;
using QuataFen.Objects;
using QuataFen.Objects.Misc;

namespace ColorEditors
{
    /// <summary>
    /// Four colours edited together in the grid for a drawing, each named by its part of a
    /// dimension.
    /// </summary>
    public class ColorHolder
    {
        private sdColor firstColor = new sdColor();
        private sdColor secondColor = new sdColor();
        private sdColor thirdColor = new sdColor();
        private sdColor fourthColor = new sdColor();

        public sdDrawArea DrawArea { get; set; }

        public sdColor GetDimLineColor() { return firstColor; }
        public sdColor GetExtLineColor() { return secondColor; }
        public sdColor GetTextFillColor() { return thirdColor; }
        public sdColor GetTextColor() { return fourthColor; }

        /// <summary>
        /// Pushes the colours to the drawing's active dimension style: the first to its dimension
        /// lines, the second to its extension lines and the fourth to its text; the third, the
        /// text fill, has no place in a style (a dimension fills with its text colour).
        /// </summary>
        public void ApplyColors()
        {
            if (DrawArea == null || DrawArea.ActiveDimStyle == null)
                return;
            sdDimStyle style = DrawArea.ActiveDimStyle;
            CopyColor(firstColor, style.DimLineColor);
            CopyColor(secondColor, style.ExtLineColor);
            CopyColor(fourthColor, style.TextColor);
            DrawArea.Refresh();
        }

        private static void CopyColor(sdColor source, sdColor target)
        {
            target.ByColor = source.ByColor;
            target.ColorIndex = source.ColorIndex;
            target.RGBColor = source.RGBColor;
        }
    }
}
