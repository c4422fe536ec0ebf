/*
 * Holds no data; creating one only validates its license, which throws when none is granted.
 */
using System.ComponentModel;

namespace QuataFen.Objects
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdLight
    {
        public sdLight()
        {
            LicenseManager.Validate(typeof(sdLight));
        }
    }
}
