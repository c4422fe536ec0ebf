using System;
using System.Collections.Generic;

namespace O8lK1pOddvDVRq5Spx7
{
    public enum SelectState
    {
        Culled,
        TooSmall,
        Visible,
    }
}
