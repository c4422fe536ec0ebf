using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    public partial class sdEllipse : QuataFen.Objects.sdBase
    {
        public void BGdvuL0Wc(sdRender a0) { throw new NotImplementedException(); }
        public void InitializeOCSAxis() { throw new NotImplementedException(); }
        public LineWeightEnum LineWeight { get; set; }
        public void MouseUpEvent() { throw new NotImplementedException(); }
        public double PR5QKQkym { get; set; }
        public double YJve6mZet { get; set; }
        public void XGrNcGYdZ(double a0, double a1) { throw new NotImplementedException(); }
    }
}
