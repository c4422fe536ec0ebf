using System;
using System.Collections.Generic;

namespace Layering
{
    public class jkiwqaLZsngPnN7fqO6
    {
        public double II76FPfdv { get; set; }
        public T_jkiwqaLZsngPnN7fqO6_np np { get; set; }
    }
}
