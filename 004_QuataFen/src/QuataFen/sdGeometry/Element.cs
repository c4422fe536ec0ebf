using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class Element
    {
    }
}
