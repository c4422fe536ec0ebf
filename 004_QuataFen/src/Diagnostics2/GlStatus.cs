using System;
using System.Collections.Generic;

namespace Diagnostics2
{
    public class GlStatus
    {
        public static bool RendererMatched { get; set; }
    }
}
