using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdDimRotated : QuataFen.Objects.sdDimBase
    {
    }
}
