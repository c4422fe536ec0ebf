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
        public sdBase cndolAIvq(StreamReader a0) { throw new NotImplementedException(); }
        public sdBlock FindBlock(string a0) { throw new NotImplementedException(); }
        public static int FindRGB(Color a0, sdDrawArea a1) { throw new NotImplementedException(); }
        public sdBlock GFiqVOxjl(string a0) { throw new NotImplementedException(); }
        public static int Jg0tJOM9F9 { get; set; }
        public string kn7er638l(StreamReader a0) { throw new NotImplementedException(); }
        internal int nQ9W3uOnI(string a0, StreamReader a1, EntityContext a2) { throw new NotImplementedException(); }
        public string qz(StreamReader a0) { throw new NotImplementedException(); }
        public sd3DFace Read3DFace(StreamReader a0) { throw new NotImplementedException(); }
        public void ReadAppIdTable(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadArc(StreamReader a0) { throw new NotImplementedException(); }
        public sdBlock ReadBlock(StreamReader a0) { throw new NotImplementedException(); }
        public void ReadClasses(StreamReader a0) { throw new NotImplementedException(); }
        public string ReadEntry(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadHatch(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadImage(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadImageDef(StreamReader a0) { throw new NotImplementedException(); }
        public void ReadLayers(StreamReader a0) { throw new NotImplementedException(); }
        public sdLeader ReadLeader(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadLine(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadLwPolyline(StreamReader a0) { throw new NotImplementedException(); }
        public sdMText ReadMText(StreamReader a0) { throw new NotImplementedException(); }
        public sdPolyhatch ReadPoint(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadPolyline(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadRasterVariables(StreamReader a0) { throw new NotImplementedException(); }
        public sdSolid ReadSolid(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadSpline(StreamReader a0) { throw new NotImplementedException(); }
        public sdText ReadText(StreamReader a0) { throw new NotImplementedException(); }
        public string ReadUntilEntryStartsWith(StreamReader a0) { throw new NotImplementedException(); }
        public string ReadValue(StreamReader a0) { throw new NotImplementedException(); }
        public sdBase ReadVertex(StreamReader a0) { throw new NotImplementedException(); }
        internal int WiENnJW3J(string a0, StreamReader a1, EntityContext a2) { throw new NotImplementedException(); }
        internal void WriteEntries(DxfWriteContext a0) { throw new NotImplementedException(); }
        public sdArc ZiL15eu4Z(Point3D a0, Point3D a1, sdMatrix a2, double a3) { throw new NotImplementedException(); }
        public void ApplyColorIndex(sdColor a0, int a1) { throw new NotImplementedException(); }
        public void Mrs6PEmjM(sdBase a0, int a1) { throw new NotImplementedException(); }
        public void VLNH96qfs(sdColor a0, int a1) { throw new NotImplementedException(); }
        public sdTextureManager TextureMng { get; set; }
    }
}
