/*
 * Holds one static float ratio, shared process-wide and 0 until assigned.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public class LineWeightManipulate
    {
        public static float LineWeightRatio { get; set; }
    }
}
