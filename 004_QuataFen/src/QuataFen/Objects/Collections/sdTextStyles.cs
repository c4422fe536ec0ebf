using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's text styles in the order they were added, starting with the standard style.
    /// Style names are compared without regard to case, as DXF does.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdTextStyles
    {
        private sdDrawArea drawArea;
        private List<sdTextStyle> styles;

        public sdTextStyles(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(sdTextStyles));
            this.drawArea = drawArea;
            styles = new List<sdTextStyle>();
            AddStandardStyle();
        }

        public List<sdTextStyle> FontStyles
        {
            get { return styles; }
            set { styles = value; }
        }

        /// <summary>
        /// Adds a style, or gives an existing style of that name the new font settings, and returns
        /// it.
        /// </summary>
        public sdTextStyle Add(string fontName, string bigFontName, string styleName, CodePageEnum codePage, double widthFactor, double height)
        {
            sdTextStyle style = Find(styleName);
            if (style == null)
            {
                style = new sdTextStyle();
                style.Style = styleName;
                styles.Add(style);
            }
            style.fontName = fontName;
            style.BigFontName = bigFontName;
            style.codePage = codePage;
            style.WidthFactor = widthFactor;
            style.Height = height;
            return style;
        }

        /// <summary>
        /// Adds the standard style unless a style of that name is already there.
        /// </summary>
        public void AddStandardStyle()
        {
            if (Find(sdTextStyle.Standard) == null)
            {
                styles.Add(new sdTextStyle());
            }
        }

        public sdTextStyle Find(string styleName)
        {
            foreach (sdTextStyle style in styles)
            {
                if (string.Equals(style.Style, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            return null;
        }

        public sdTextStyle FindStyle(string styleName)
        {
            return Find(styleName);
        }

        /// <summary>
        /// Removes every style, the standard one included.
        /// </summary>
        public void ResetStyles()
        {
            styles.Clear();
        }

        /// <summary>
        /// Sorts the styles into those no text or dimension is written in, which a purge removes,
        /// and those it keeps; the standard and the active style are always kept.
        /// </summary>
        public void PurgeElement(out ArrayList unused, out ArrayList used)
        {
            unused = new ArrayList();
            used = new ArrayList();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            names.Add(sdTextStyle.Standard);
            names.Add(drawArea.ActiveTextStyle.Style);
            foreach (sdBase entity in drawArea.AllEntities())
            {
                sdText text = entity as sdText;
                if (text != null && text.FontType != null)
                    names.Add(text.FontType.Style);
                sdDimBase dimension = entity as sdDimBase;
                if (dimension != null && dimension.TextStyle != null)
                    names.Add(dimension.TextStyle.Style);
            }
            foreach (sdTextStyle style in styles)
                (names.Contains(style.Style) ? used : unused).Add(style);
        }
    }
}
