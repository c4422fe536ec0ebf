using System;
using System.Collections.Generic;
using QuataFen.Objects;
using System.Windows.Forms;

namespace HatchEditors
{
    public partial class HatchPatternDialog
    {
        public HatchPatternDialog(sdDrawArea a0) { }
        public ListView PatternListView { get; set; }
        public DialogResult ShowDialog() { throw new NotImplementedException(); }
    }
}
