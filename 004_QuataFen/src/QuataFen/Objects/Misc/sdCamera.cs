/*
 * Creating one validates its license first; LicenseManager throws if none is granted.
 */
using System.ComponentModel;

namespace QuataFen.Objects.Misc
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdCamera
    {
        public sdCamera()
        {
            LicenseManager.Validate(typeof(sdCamera));
        }
    }
}
