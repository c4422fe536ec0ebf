using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    /// <summary>The rubber band settings of a drawing, handed out through its visual properties.</summary>
    public class sdRubberBand
    {
    }
}
