/*
 * Gives sdRender a settable IntPtr, previousContext, that callers store and read back.
 */
using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;
using System.Drawing;
using WireBuffers;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        public IntPtr previousContext { get; set; }
    }
}
