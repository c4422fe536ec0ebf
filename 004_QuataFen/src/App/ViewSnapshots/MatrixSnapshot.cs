/*
 * Holds one view matrix for the view history, starting as 16 zeros.
 */
using System.Runtime.CompilerServices;

namespace App.ViewSnapshots
{
    internal class MatrixSnapshot
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MatrixSnapshot()
        {
            this.Matrix = new double[16];
        }

        public double[] Matrix;
    }
}
