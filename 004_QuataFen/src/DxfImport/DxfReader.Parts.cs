using System;
using System.Collections.Generic;
using ColorStyle;
using DxfOutput;
using QuataFen.Objects;
using QuataFen.Objects.Misc;
using QuataFen.sdGeometry;
using System.Drawing;
using System.IO;

namespace DxfImport
{
    internal partial class DxfReader
    {
        public sdBase ReadHatch(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadImage(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadImageDef(StreamReader a0) { throw new NotImplementedException(); }
        public sdMText ReadMText(StreamReader a0) { throw new NotImplementedException(); }
        public sdPolyhatch ReadPoint(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadSpline(StreamReader a0) { throw new NotImplementedException(); }
        public sdText ReadText(StreamReader a0) { throw new NotImplementedException(); }
        public sdArc ZiL15eu4Z(Point3D a0, Point3D a1, sdMatrix a2, double a3) { throw new NotImplementedException(); }
    }
}
