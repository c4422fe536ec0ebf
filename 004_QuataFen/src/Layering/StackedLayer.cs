/*
 * Pairs a LayerOutline, held as np, with a Left value.
 */
using System;
using System.Collections.Generic;

namespace Layering
{
    public class StackedLayer
    {
        public double Left { get; set; }
        public LayerOutline np { get; set; }
    }
}
