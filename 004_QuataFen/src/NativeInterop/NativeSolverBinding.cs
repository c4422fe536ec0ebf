/*
 * Chooses once, in the static constructor, which native triangulation entry point Solver calls:
 * the Triangulation32 one when pointers are four bytes, otherwise the Triangulation one. Callers
 * pass input points, segments and holes, and receive points and triangles in arrays they supply,
 * with the output counts passed by reference.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;

namespace NativeInterop
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal static class NativeSolverBinding
	{
		public static NativeSolveDelegate Solver;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static NativeSolverBinding()
		{
			if (IntPtr.Size == 4)
			{
				Solver = Triangulation32.NativeSolver32.Triangulation;
			}
			else
			{
				Solver = Triangulation.TriangulationNative.Triangulation;
			}
		}

		internal delegate void NativeSolveDelegate(string options, double[] inputPoints, int inputPointCount, int[] segments, int segmentCount, double[] holes, int holeCount, double[] outputPoints, ref int outputPointCount, int[] outputTriangles, ref int outputTriangleCount);
	}
}
