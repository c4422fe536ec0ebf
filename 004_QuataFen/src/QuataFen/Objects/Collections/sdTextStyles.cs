using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using System.Collections;

namespace QuataFen.Objects.Collections
{
    public partial class sdTextStyles
    {
        public sdTextStyle Add(string a0, string a1, string a2, CodePageEnum a3, double a4, double a5) { throw new NotImplementedException(); }
        public void AddStandardStyle() { throw new NotImplementedException(); }
        public sdTextStyle Find(string a0) { throw new NotImplementedException(); }
        public List<sdTextStyle> FontStyles { get; set; }
        public sdTextStyle HEySAbXVX(string a0) { throw new NotImplementedException(); }
        public void PurgeElement(out ArrayList a0, out ArrayList a1) { throw new NotImplementedException(); }
        public void ResetStyles() { throw new NotImplementedException(); }
    }
}
