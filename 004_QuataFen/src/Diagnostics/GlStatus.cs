/*
 * Holds one static flag, RendererMatched, that any code in the process can read or set.
 */
using System;
using System.Collections.Generic;

namespace Diagnostics
{
    public class GlStatus
    {
        public static bool RendererMatched { get; set; }
    }
}
