using System;
using System.Collections.Generic;
using QuataFen.Objects;
using QuataFen.Objects.Misc;

namespace QuataFen.Professional
{
    public partial class QuataFenCtrl : System.Windows.Forms.UserControl
    {
        public sdBackGroundColor BackgroundColor { get; set; }
        public sdDocument Document { get; set; }
    }
}
