using System;
using System.Collections.Generic;
using NativeInterop;

namespace ay
{
    public partial class NativeSolver32
    {
        internal static NativeSolverBinding.NativeSolveDelegate AiKsFEtIm { get; set; }
    }
}
