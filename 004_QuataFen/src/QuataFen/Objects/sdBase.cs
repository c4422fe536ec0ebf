using System;
using System.Collections.Generic;
using Display;
using DxfOutput;
using QuataFen.Objects.Misc;
using QuataFen.sdGeometry;
using System.IO;

namespace QuataFen.Objects
{
    public partial class sdBase
    {
        public Point3D AqaUpGLQd() { throw new NotImplementedException(); }
        public void RegenAll() { throw new NotImplementedException(); }
        public void AddWireLine(float[] a0, float[] a1, ref int a2, ref int a3) { throw new NotImplementedException(); }
        public void AddWireLine(float[] a0, float[] a1, ref int a2, ref int a3, sdMatrix a4) { throw new NotImplementedException(); }
        public void CalculateBoundingSphere() { throw new NotImplementedException(); }
        public void CalExtendedVertexNum(ref int a0) { throw new NotImplementedException(); }
        internal virtual void Dispose(bool a0) { throw new NotImplementedException(); }
        public sdDrawArea Document { get; set; }
        internal virtual void DrawWireObj(sdRender a0) { throw new NotImplementedException(); }
        public sdDrawArea fc { get; set; }
        public bool Frozen { get; set; }
        public Point3D GetFirstPoint() { throw new NotImplementedException(); }
        public void GetGeneratedPoints(ref Point3D[] a0) { throw new NotImplementedException(); }
        public Point3D GetVertex(int a0) { throw new NotImplementedException(); }
        public bool InFrustum(sdRender a0) { throw new NotImplementedException(); }
        public bool IsSelect { get; set; }
        public object KPXDtGWSX { get; set; }
        public string LayerName { get; set; }
        public sdColor LineColor { get; set; }
        public sdLineType LineType { get; set; }
        public double LineTypeScale { get; set; }
        public sdDrawArea OwnerArea { get; set; }
        public sdLayer OwnerLayer { get; set; }
        public int PenWidth { get; set; }
        public sdLineType pID5l3WiN { get; set; }
        public void PreCalculateBoundingSphere(sdRender a0, int a1) { throw new NotImplementedException(); }
        public void Regen() { throw new NotImplementedException(); }
        public void SetWorldVertex(int a0, Point3D a1) { throw new NotImplementedException(); }
        public sdBase SourceObject { get; set; }
        public object T3HfW2vZH { get; set; }
        public void Update(bool a0) { throw new NotImplementedException(); }
        public sdLayer urQ1DflQe { get; set; }
        public Point3DList VertexList { get; set; }
        public bool x66gUOZu7() { throw new NotImplementedException(); }
        public string Label { get; set; }
        public void ApplyMatrix(sdMatrix a0) { throw new NotImplementedException(); }
        internal void WriteDxf(StreamWriter a0, DxfWriteContext a1) { throw new NotImplementedException(); }
        public int Handle { get; set; }
        public void Move(Point3D a0) { throw new NotImplementedException(); }
        public void SetWindowVertex(int a0, Point2D a1) { throw new NotImplementedException(); }
        public void AddVertex(Point3D a0) { throw new NotImplementedException(); }
        public bool Closed { get; set; }
        public void Rotate(Point3D a0, Point3D a1, int a2) { throw new NotImplementedException(); }
        internal virtual void AddArrangeObject(ArrangeContext geom) { throw new NotImplementedException(); }
        internal virtual void Draw(sdRender render) { throw new NotImplementedException(); }
        internal virtual void DrawForSelect(sdRender render) { throw new NotImplementedException(); }
        internal virtual void DrawMoveObject(sdRender render) { throw new NotImplementedException(); }
        internal virtual void DrawOriginal(sdRender render, bool color) { throw new NotImplementedException(); }
        internal virtual void DrawPrint(sdRender render) { throw new NotImplementedException(); }
        internal virtual void DrawSelectObj(sdRender render) { throw new NotImplementedException(); }
        internal virtual void DrawXor(sdRender render) { throw new NotImplementedException(); }
        internal virtual void GetForMakMinCalPts(ref Point3D[] Allpts) { throw new NotImplementedException(); }
        public void AqaUpGLQd(sdRender a0) { throw new NotImplementedException(); }
        public void CalculateBoundingSphereMatrix(ref Point3D a0, ref double a1, ref double a2, sdMatrix a3) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public void GeneratePatternPointsHoldObj(ref Point3D[] a0, ref Point3D[] a1, object a2, double a3) { throw new NotImplementedException(); }
        public object X3NKiPkvV { get; set; }
        public void x66gUOZu7(sdRender a0) { throw new NotImplementedException(); }
        public Point3D[] kEIFujQ3O { get; set; }
        public sdBase Clone() { throw new NotImplementedException(); }
    }
}
