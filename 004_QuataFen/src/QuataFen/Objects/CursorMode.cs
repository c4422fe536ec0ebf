/*
 * Lists two cursor modes: orthogonal and perspective.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public enum CursorMode
    {
        sdOrthogonalCursor,
        sdPerspectiveCursor,
    }
}
