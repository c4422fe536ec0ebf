// Stand-in for the 32-bit native triangulation solver (ay.NativeSolver32), which is not available:
// it answers the same managed triangulation as the stand-in for Triangulation.TriangulationNative.
using NativeInterop;

namespace ay
{
    internal static class NativeSolver32
    {
        internal static NativeSolverBinding.NativeSolveDelegate AiKsFEtIm
        {
            get { return Triangulation.TriangulationNative.Triangulation; }
        }
    }
}
