using System.ComponentModel;

namespace QuataFen.Objects
{
    /// <summary>
    /// A bitmap font for screen labels: a system font name (Style) and a size in pixels.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdBitTextStyle
    {
        internal const string DefaultFont = "Arial";

        internal int bitmapSize;

        internal sdBitTextStyle(string style, int bitmapSize)
        {
            LicenseManager.Validate(typeof(sdBitTextStyle));
            Style = style;
            this.bitmapSize = bitmapSize;
        }

        public string Style { get; set; }

        /// <summary>
        /// Sets the size the font's glyphs are drawn at.
        /// </summary>
        public void ChangeBitmapSize(int size)
        {
            bitmapSize = size;
        }
    }
}
