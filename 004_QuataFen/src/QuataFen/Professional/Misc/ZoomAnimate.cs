/*
 * Declares an empty public class with no fields or methods, so it holds no state and does nothing.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Professional.Misc
{
    public class ZoomAnimate
    {
    }
}
