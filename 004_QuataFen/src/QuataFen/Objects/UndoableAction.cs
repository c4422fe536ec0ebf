using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class UndoableAction
    {
        public UndoableAction(sdDrawArea a0) { }
        public virtual void Commit() { throw new NotImplementedException(); }
        public virtual void Dispose() { throw new NotImplementedException(); }
        public virtual void Prepare() { throw new NotImplementedException(); }
        public virtual void Redo() { throw new NotImplementedException(); }
        public virtual void ReleaseState() { throw new NotImplementedException(); }
        public virtual void Undo() { throw new NotImplementedException(); }
    }
}
