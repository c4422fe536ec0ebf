using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdPoint : QuataFen.Objects.sdBase
    {
    }
}
