using System.ComponentModel;

namespace QuataFen.Objects
{
    /// <summary>
    /// A multiline style, found by its name.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdMLineStyle
    {
        internal const string Standard = "Standard";

        internal string name;

        internal sdMLineStyle(string name)
        {
            LicenseManager.Validate(typeof(sdMLineStyle));
            this.name = name;
        }
    }
}
