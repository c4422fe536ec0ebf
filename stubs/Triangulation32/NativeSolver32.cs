// Stand-in for the 32-bit native triangulation solver (Triangulation32.NativeSolver32), which is not available:
// it answers the same managed triangulation as the stand-in for Triangulation.TriangulationNative.
using NativeInterop;

namespace Triangulation32
{
    internal static class NativeSolver32
    {
        internal static NativeSolverBinding.NativeSolveDelegate Triangulation
        {
            get { return global::Triangulation.TriangulationNative.Triangulation; }
        }
    }
}
