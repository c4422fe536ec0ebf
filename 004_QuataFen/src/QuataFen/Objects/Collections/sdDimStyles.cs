using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's dimension styles in the order they were added, starting with "Standard".
    /// Names are compared without regard to case, as DXF does.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdDimStyles
    {
        private sdDrawArea drawArea;
        private List<sdDimStyle> styles;

        public sdDimStyles(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(sdDimStyles));
            this.drawArea = drawArea;
            styles = new List<sdDimStyle>();
            styles.Add(new sdDimStyle(drawArea));
        }

        public List<sdDimStyle> DimStyleList
        {
            get { return styles; }
            set { styles = value; }
        }

        public List<sdDimStyle> GetStyleList()
        {
            return styles;
        }

        public sdDimStyle Find(string name)
        {
            foreach (sdDimStyle style in styles)
            {
                if (string.Equals(style.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            return null;
        }

        public void PurgeElement(out ArrayList a0, out ArrayList a1) { throw new NotImplementedException(); }
    }
}
