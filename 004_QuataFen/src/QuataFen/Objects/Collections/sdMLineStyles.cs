/*
 * Keeps a drawing's multiline styles in a list seeded with one style at construction, and finds
 * them by scanning names in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's multiline styles, starting with "Standard". Names are compared without regard
    /// to case, as DXF does.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdMLineStyles
    {
        private sdDrawArea drawArea;
        private List<sdMLineStyle> styles;

        public sdMLineStyles(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(sdMLineStyles));
            this.drawArea = drawArea;
            styles = new List<sdMLineStyle>();
            // Because of this seed, Find returns a style for the standard name on a new table.
            styles.Add(new sdMLineStyle(sdMLineStyle.Standard));
        }

        /// <summary>
        /// Scans in list order and returns the first match, so when two names differ only in case,
        /// the earlier style wins.
        /// </summary>
        public sdMLineStyle Find(string name)
        {
            foreach (sdMLineStyle style in styles)
            {
                if (string.Equals(style.name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            // No style matched, so callers get null and must check for it.
            return null;
        }
    }
}
