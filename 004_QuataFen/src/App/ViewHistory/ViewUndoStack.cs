/*
 * Keeps a history of view matrices so view changes can be undone in non-perspective views.
 * PushView stores a copy of the matrix unless it equals the one on top. Undo pops the latest copy,
 * passes it to the active view's MultiMatrixView and refreshes. Both do nothing while the active
 * view uses perspective projection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.ViewSnapshots;
using QuataFen.Objects;

namespace App.ViewHistory
{
    internal class ViewUndoStack
    {
        /// <summary>
        /// The most recent view is on top.
        /// </summary>
        public Stack<MatrixSnapshot> Snapshots;

        private sdDrawArea drawArea;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewUndoStack(sdDrawArea doc)
        {
            this.Snapshots = new Stack<MatrixSnapshot>();
            this.drawArea = doc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PushView(double[] matrix)
        {
            if (this.drawArea.ActiveView.Projection == QuataFen.Objects.Constants.ProjType.Perspective)
            {
                return false;
            }
            MatrixSnapshot snapshot = new MatrixSnapshot();
            snapshot.Matrix = (double[])matrix.Clone();
            if (this.Snapshots.Count > 0)
            {
                MatrixSnapshot top = this.Snapshots.Peek();
                if (top.Matrix.SequenceEqual(snapshot.Matrix))
                {
                    return false;
                }
            }
            this.Snapshots.Push(snapshot);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanUndo()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Undo()
        {
            if (this.drawArea.ActiveView.Projection == QuataFen.Objects.Constants.ProjType.Perspective)
            {
                return;
            }
            if (this.Snapshots.Count > 0)
            {
                MatrixSnapshot undoMatrix = this.Snapshots.Pop();
                if (undoMatrix != null)
                {
                    this.drawArea.ActiveView.MultiMatrixView(undoMatrix.Matrix);
                    this.drawArea.Refresh();
                }
            }
        }
    }
}
