using System.Runtime.CompilerServices;

namespace QuataFen.Objects
{
    /// <summary>
    /// One change of the drawing that can be undone and redone. Commit enters it in the
    /// document's history; Undo and Redo move it between the undo and the redo list, and the
    /// subclass then changes the drawing back or forth.
    /// </summary>
    public class UndoableAction
    {
        private readonly sdDrawArea drawArea;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UndoableAction(sdDrawArea area)
        {
            drawArea = area;
        }

        /// <summary>
        /// The drawing is about to change: actions undone before can no longer be redone, and are
        /// let go.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Prepare()
        {
            while (drawArea.redoActions.Count > 0)
            {
                UndoableAction undone = drawArea.redoActions[drawArea.redoActions.Count - 1];
                drawArea.redoActions.RemoveAt(drawArea.redoActions.Count - 1);
                undone.Dispose();
            }
        }

        /// <summary>The change is done: it becomes the last action to undo.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Commit()
        {
            Prepare();
            drawArea.undoActions.Add(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Undo()
        {
            drawArea.undoActions.Remove(this);
            drawArea.redoActions.Add(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Redo()
        {
            drawArea.redoActions.Remove(this);
            drawArea.undoActions.Add(this);
        }

        /// <summary>The history forgets the action.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ReleaseState()
        {
            drawArea.undoActions.Remove(this);
            drawArea.redoActions.Remove(this);
        }

        /// <summary>Lets go of the action and what only it holds.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose()
        {
            ReleaseState();
        }
    }
}
