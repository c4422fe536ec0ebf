using System;
using System.Collections.Generic;

namespace ColorSwatchControls
{
    public enum uldsEXjpQZP0S56wgU
    {
    }
}
