/*
 * Holds the drawing's bitmap text styles as a list that starts with one default style of size 12.
 * Callers read, change or replace the whole list through FontStyles.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's bitmap fonts, starting with a 12 pixel Arial.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdBitTextStyles
    {
        private sdDrawArea drawArea;
        private List<sdBitTextStyle> styles;

        public sdBitTextStyles(sdDrawArea drawArea)
        {
            // Validate throws when no license is granted, so no list is created.
            LicenseManager.Validate(typeof(sdBitTextStyles));
            this.drawArea = drawArea;
            styles = new List<sdBitTextStyle>();
            styles.Add(new sdBitTextStyle(sdBitTextStyle.DefaultFont, 12));
        }

        public List<sdBitTextStyle> FontStyles
        {
            get { return styles; }
            set { styles = value; }
        }
    }
}
