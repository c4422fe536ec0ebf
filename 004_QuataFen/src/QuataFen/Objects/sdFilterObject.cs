using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects
{
    /// <summary>Which entities a selection keeps: those whose class is named in Types, as "sdCircle".</summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdFilterObject
    {
        public sdFilterObject()
        {
            LicenseManager.Validate(typeof(sdFilterObject));
            Types = new List<string>();
        }

        public List<string> Types { get; set; }
    }
}
