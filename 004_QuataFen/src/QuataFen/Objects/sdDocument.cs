/*
 * Builds a drawing-area document whose constructor runs the base setup and then demands a license
 * from the attributed provider.
 */
using Common;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuataFen.Objects
{
    [LicenseProvider(typeof(LicenseKeyProvider))]
    public class sdDocument : sdDrawArea
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public sdDocument(UserControl d) : base(d)
        {
            // Throws LicenseException when no valid license is granted, so construction fails.
            LicenseManager.Validate(typeof(sdDocument));
        }
    }
}
