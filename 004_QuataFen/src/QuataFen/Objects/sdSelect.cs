using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdSelect
    {
        public void ApplyFilter(sdFilterObject a0) { throw new NotImplementedException(); }
        public List<sdBase> SelectedObjs { get; set; }
        public void SelectRect(SelectionMode a0, Point2D a1, Point2D a2) { throw new NotImplementedException(); }
        public sdSelect(sdDocument a0) { }
    }
}
