using System;
using System.Collections.Generic;

namespace Overlays
{
    public partial class SnapMarker
    {
    }
}
