using System;
using System.Collections.Generic;
using DxfOutput;
using System.IO;

namespace QuataFen.Objects
{
    public partial class sdPatternLine
    {
        public int Angle { get; set; }
        public void ApplyScale(double a0, double a1) { throw new NotImplementedException(); }
        public double BaseX { get; set; }
        public double BaseY { get; set; }
        public List<double> Dashs { get; set; }
        public void Deserialize(BinaryReader a0) { throw new NotImplementedException(); }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public void Release() { throw new NotImplementedException(); }
        public void Serialize(BinaryWriter a0) { throw new NotImplementedException(); }
        internal void WriteDxf(StreamWriter a0, DxfWriteContext a1, sdPolyhatch a2, double a3) { throw new NotImplementedException(); }
    }
}
