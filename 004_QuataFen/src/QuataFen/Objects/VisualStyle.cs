/*
 * Holds no state; constructing one only validates the type's license, which throws when validation
 * fails.
 */
using System.ComponentModel;

namespace QuataFen.Objects
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class VisualStyle
    {
        public VisualStyle()
        {
            LicenseManager.Validate(typeof(VisualStyle));
        }
    }
}
