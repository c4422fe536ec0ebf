using System;
using System.Collections.Generic;

namespace QuataFen.Objects.Misc
{
    public partial class sdCamera
    {
    }
}
