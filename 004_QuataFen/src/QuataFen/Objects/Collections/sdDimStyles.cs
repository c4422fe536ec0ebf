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

        /// <summary>
        /// Sorts the styles into those no dimension uses, which a purge removes, and those it
        /// keeps; the standard and the active style are always kept.
        /// </summary>
        public void PurgeElement(out ArrayList unused, out ArrayList used)
        {
            unused = new ArrayList();
            used = new ArrayList();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            names.Add(sdDimStyle.Standard);
            names.Add(drawArea.ActiveDimStyle.Name);
            foreach (sdBase entity in drawArea.AllEntities())
            {
                sdDimBase dimension = entity as sdDimBase;
                if (dimension != null && dimension.DimStyle != null)
                    names.Add(dimension.DimStyle.Name);
            }
            foreach (sdDimStyle style in styles)
                (names.Contains(style.Name) ? used : unused).Add(style);
        }
    }
}
