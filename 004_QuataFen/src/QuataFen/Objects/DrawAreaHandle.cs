/*
 * Declares a public type with no members, so instances hold no state.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public class DrawAreaHandle
    {
    }
}
