using System.ComponentModel;

namespace QuataFen.Objects
{
    /// <summary>
    /// A multiline style, found by its name. A new style is the standard one: two lines, half a
    /// unit to each side of the multiline's vertices.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdMLineStyle
    {
        internal const string Standard = "Standard";

        internal string name;
        internal double[] offsets;

        internal sdMLineStyle(string name)
        {
            LicenseManager.Validate(typeof(sdMLineStyle));
            this.name = name;
            offsets = new double[] { 0.5, -0.5 };
        }
    }
}
