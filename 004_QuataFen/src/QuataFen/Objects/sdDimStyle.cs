using System;
using System.Collections.Generic;
using DxfOutput;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;

namespace QuataFen.Objects
{
    public partial class sdDimStyle
    {
        public sdDimStyle(sdDrawArea a0) { }
        public double ArrowSize { get; set; }
        public string bqgNwuk9H { get; set; }
        public void Copy(sdDimStyle a0) { throw new NotImplementedException(); }
        public DimFitEnum DimFit { get; set; }
        public double DimGap { get; set; }
        public bool DimLine1 { get; set; }
        public bool DimLine2 { get; set; }
        public sdColor DimLineColor { get; set; }
        public bool DimLineForce { get; set; }
        public bool DimLineInside { get; set; }
        public DimentionUnit DimUnit { get; set; }
        public bool ExtLine1 { get; set; }
        public bool ExtLine2 { get; set; }
        public sdColor ExtLineColor { get; set; }
        public double ExtLineExt { get; set; }
        public double ExtLineOffset { get; set; }
        public string Name { get; set; }
        public double OverallScale { get; set; }
        public int Precision { get; set; }
        public string Suffix { get; set; }
        public bool SuppressArrows { get; set; }
        public sdColor TextColor { get; set; }
        public double TextHeight { get; set; }
        public bool TextInside { get; set; }
        public bool TextInsideAlign { get; set; }
        public TextMoveEnum TextMovement { get; set; }
        public bool TextOutsideAlign { get; set; }
        public DimTextVerJust TextVerJust { get; set; }
        public string TZRp1X8M4 { get; set; }
        internal void WriteHeaderVariables(DxfWriteContext a0) { throw new NotImplementedException(); }
    }
}
