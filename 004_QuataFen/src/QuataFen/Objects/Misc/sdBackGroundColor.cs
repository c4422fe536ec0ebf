using System.ComponentModel;
using System.Drawing;

namespace QuataFen.Objects.Misc
{
    /// <summary>
    /// The background of the draw area, a gradient from TopColor at the top to BottomColor at the
    /// bottom.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class sdBackGroundColor
    {
        private Color topColor = Color.Black;
        private Color bottomColor = Color.Black;

        public sdBackGroundColor()
        {
            LicenseManager.Validate(typeof(sdBackGroundColor));
        }

        public Color TopColor
        {
            get { return topColor; }
            set { topColor = value; }
        }

        public Color BottomColor
        {
            get { return bottomColor; }
            set { bottomColor = value; }
        }
    }
}
