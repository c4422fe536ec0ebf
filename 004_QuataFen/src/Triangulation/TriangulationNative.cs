using System;
using System.Collections.Generic;
using NativeInterop;

namespace Triangulation
{
    public partial class TriangulationNative
    {
        internal static NativeSolverBinding.NativeSolveDelegate Triangulation { get; set; }
    }
}
