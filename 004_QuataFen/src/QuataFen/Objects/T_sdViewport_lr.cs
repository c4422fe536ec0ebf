using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class T_sdViewport_lr
    {
        public double down { get; set; }
        public double left { get; set; }
        public double right { get; set; }
        public double up { get; set; }
    }
}
