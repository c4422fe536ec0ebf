using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class ProjectionState
    {
    }
}
