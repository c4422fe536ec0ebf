using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;
using System.Drawing;
using WireBuffers;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        public void __n01c3ea652eca84f2d8063a91(float a0) { throw new NotImplementedException(); }
        public void __n2d5e3387858401c57d33c246(sdViewport a0) { throw new NotImplementedException(); }
        public int __nda9d39f7b9c834b762da9120() { throw new NotImplementedException(); }
        public void AVheEW9MX3(Point3D[] a0) { throw new NotImplementedException(); }
        public void BeginDrawStencilFloor() { throw new NotImplementedException(); }
        public void BeginFloorBlending(float[] a0) { throw new NotImplementedException(); }
        internal void CFDTSTmMvw(WireBatch a0) { throw new NotImplementedException(); }
        public Point3D D2STNsqeUw(Point3D a0) { throw new NotImplementedException(); }
        public void DisableAllClippingPlane() { throw new NotImplementedException(); }
        public void DisableDepthTest() { throw new NotImplementedException(); }
        public void DisableRubberBand() { throw new NotImplementedException(); }
        public void DrawAreaFill(Point3DList a0) { throw new NotImplementedException(); }
        public void DrawBackBuffer() { throw new NotImplementedException(); }
        public void DrawFrontBuffer() { throw new NotImplementedException(); }
        public void DrawLine(Point3DList a0, bool a1) { throw new NotImplementedException(); }
        public void DrawLineLoop(Point3DList a0) { throw new NotImplementedException(); }
        public void DrawPolygon(Point3DList a0, Point3D a1, float[] a2) { throw new NotImplementedException(); }
        public void DrawPrint(int a0, int a1, bool a2) { throw new NotImplementedException(); }
        public void EnableDepthTest() { throw new NotImplementedException(); }
        public void EnableRubberBand() { throw new NotImplementedException(); }
        public void EndDrawStencilFloor() { throw new NotImplementedException(); }
        public void EndFloorBlending() { throw new NotImplementedException(); }
        public void f9QJyNL7ak() { throw new NotImplementedException(); }
        public void Lj4J2W9Tf1() { throw new NotImplementedException(); }
        public void mfhT7MIJS7(float[] a0) { throw new NotImplementedException(); }
        public void PopMatrix() { throw new NotImplementedException(); }
        public IntPtr previousContext { get; set; }
        public Point3D ProjectPoint(Point3D a0) { throw new NotImplementedException(); }
        public void PushMatrix() { throw new NotImplementedException(); }
        public Image RenderBoxImage(sdBox a0, int a1, int a2, bool a3) { throw new NotImplementedException(); }
        public void sdBeginFloorBlendingWithTexture(int a0, Point3DList a1, double a2) { throw new NotImplementedException(); }
        public void sdin_Render_SetShadeModel() { throw new NotImplementedException(); }
        public void sdinRender_LightDisablePixelDepthMask(bool a0) { throw new NotImplementedException(); }
        public void SelectPen(Color a0, int a1) { throw new NotImplementedException(); }
        public void SetHatchPattern(sdHatchPattern a0) { throw new NotImplementedException(); }
        public void TWpeYPT4f4(float[] a0) { throw new NotImplementedException(); }
        public Point3D U2xecnB7Jg(Point3D a0, sdViewport a1) { throw new NotImplementedException(); }
        public Point3D UnprojectPoint(Point3D a0) { throw new NotImplementedException(); }
        public int uXDEKWecB2() { throw new NotImplementedException(); }
        public Point3D WorldToScreen(Point3D a0) { throw new NotImplementedException(); }
        internal void x3BTcXawka(WireBatch a0) { throw new NotImplementedException(); }
        public void x9bet1Msr4(Point3D a0, int a1) { throw new NotImplementedException(); }
        public void __n6bf2a713a869e3b50aee1b72(sdViewport a0, Point3D a1) { throw new NotImplementedException(); }
        public void __n6bf2a713a869e3b50aee1b72(sdViewport a0, Point2D a1) { throw new NotImplementedException(); }
        public void DrawBitmapText(string a0, Point3D a1, sdBitTextStyle a2) { throw new NotImplementedException(); }
        public void DrawLines(Point3DList a0, Point3DList a1) { throw new NotImplementedException(); }
        public void DrawPoint(Point3D a0) { throw new NotImplementedException(); }
        public void DrawPolygon(Point3D[] a0) { throw new NotImplementedException(); }
        public void DrawPolygon(Point3DList a0) { throw new NotImplementedException(); }
        public void H3yEDLy7GT(double a0, double a1, double a2, double a3, int a4) { throw new NotImplementedException(); }
        public void s0lsfNIDKv(Point3D a0) { throw new NotImplementedException(); }
        public Image SaveImage(sdBox a0, int a1, int a2, bool a3) { throw new NotImplementedException(); }
        public Image SaveImage(sdBox a0, int a1, int a2) { throw new NotImplementedException(); }
    }
}
