using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    public partial class UtilityMethod
    {
        public sdSelect GetWindowSelect(SelectionMode a0) { throw new NotImplementedException(); }
    }
}
