using System;
using System.Collections.Generic;
using QuataFen.Objects;
using System.Drawing;
using System.Windows.Forms;

namespace ColorEditors
{
    public partial class FormColor
    {
        public FormColor(sdDrawArea a0) { }
        public bool IsTrueColor() { throw new NotImplementedException(); }
        public void SelectColor(int a0) { throw new NotImplementedException(); }
        public int selectedColorIndex { get; set; }
        public Color selectedRGBColor { get; set; }
        public DialogResult ShowDialog() { throw new NotImplementedException(); }
    }
}
