using System;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public class sdSelection
    {
        private readonly sdDrawArea drawArea;

        public sdSelection(sdDrawArea area)
        {
            drawArea = area;
            SelectedObjs = new List<sdBase>();
        }

        public void McQg7ANij() { throw new NotImplementedException(); }
        public void Initialize() { throw new NotImplementedException(); }
        public List<sdBase> SelectedObjs { get; set; }
    }
}
