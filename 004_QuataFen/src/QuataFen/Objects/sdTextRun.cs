using System;
using System.Drawing;
using System.IO;

namespace QuataFen.Objects
{
    /// <summary>
    /// A piece of a text line written in one font: the font family as the text or its style names
    /// it, and whether it is bold or italic.
    /// </summary>
    public class sdTextRun
    {
        internal sdTextRun(string text, string fontName, bool bold, bool italic)
        {
            Text = text;
            FontName = fontName;
            Bold = bold;
            Italic = italic;
        }

        public string Text { get; private set; }
        public string FontName { get; private set; }
        public bool Bold { get; private set; }
        public bool Italic { get; private set; }

        internal FontStyle Style
        {
            get { return (Bold ? FontStyle.Bold : FontStyle.Regular) | (Italic ? FontStyle.Italic : FontStyle.Regular); }
        }

        /// <summary>
        /// The family the run is drawn in. A font file name (txt.shx, arial.ttf) is looked up by
        /// its name without the extension; a family GDI+ does not have falls back to its sans serif.
        /// </summary>
        internal FontFamily GetFamily()
        {
            string name = FontName ?? "";
            if (Path.HasExtension(name))
                name = Path.GetFileNameWithoutExtension(name);
            try
            {
                return new FontFamily(name);
            }
            catch (ArgumentException)
            {
                return new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif);
            }
        }
    }
}
