using System;
using System.Collections.Generic;
using QuataFen.Objects;

namespace PrintSave
{
    public partial class FormPrint : System.Windows.Forms.Form
    {
        public FormPrint(sdDocument a0) { }
    }
}
