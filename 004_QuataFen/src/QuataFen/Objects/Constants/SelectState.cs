/*
 * Lists three selection states: Culled, TooSmall and Visible.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Objects.Constants
{
    public enum SelectState
    {
        Culled,
        TooSmall,
        Visible,
    }
}
