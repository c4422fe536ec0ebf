using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdSelection
    {
        public sdSelection(sdDrawArea a0) { }
        public void McQg7ANij() { throw new NotImplementedException(); }
        public void Initialize() { throw new NotImplementedException(); }
        public List<sdBase> SelectedObjs { get; set; }
    }
}
