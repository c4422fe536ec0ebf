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
        /// <summary>Starts a new selection: nothing is selected.</summary>
        public void Initialize()
        {
            SelectedObjs.Clear();
        }

        public List<sdBase> SelectedObjs { get; set; }
    }
}
