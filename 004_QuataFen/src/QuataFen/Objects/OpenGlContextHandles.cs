/*
 * Holds two native IntPtr handles, a device context and a render context.
 */
using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public class OpenGlContextHandles
    {
        public IntPtr deviceContext { get; set; }
        public IntPtr renderContext { get; set; }
    }
}
