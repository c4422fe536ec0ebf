using System;
using System.Collections.Generic;
using Modeling;
using QuataFen.Objects.Collections;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using SettingsStore;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        public delegate void MouseDownEventHandler();
        public delegate void MouseMoveEventHandler();
        public delegate void MouseUpEventHandler();
        public delegate void GetPrintMaxMinWinHandler();
        public delegate void DrawOSnapBeforeEventHandler();
        public delegate void DrawBeforeEventHandler();
        public delegate void DrawAfterEventHandler(object sender, QuataFen.Objects.sdRender render);
        public delegate void DrawOverlayEventHandler();
        public delegate void AddObjectEventHandler();
        public delegate void RemoveObjEventHandler();
        public delegate void AfterAddObjectEventHandler();
        public delegate void AfterNewDocumentEventHandler();
        public delegate void PolarToolTipEventHandler();
        public sdBlock AddBlock(List<sdBase> a0, string a1, Point3D a2, AddBlockType a3) { throw new NotImplementedException(); }
        public sdImage AddImage(sdTextureItem a0, Point3D a1, double a2, int a3) { throw new NotImplementedException(); }
        public sdSolid AddSolid(Point3DList a0) { throw new NotImplementedException(); }
        public sdDimBase CreateAlignDimension(Point3D a0, Point3D a1, Point3D a2, string a3, string a4) { throw new NotImplementedException(); }
        public sdDimBase CreateAngularDimension(Point3D a0, Point3D a1, Point3D a2, Point3D a3, string a4, string a5) { throw new NotImplementedException(); }
        public sdCircle CreateCircle(Point3D a0, double a1) { throw new NotImplementedException(); }
        public sdCircle CreateCircle(Point3D a0, double a1, sdMatrix a2) { throw new NotImplementedException(); }
        public sdConstructionLine CreateConstructionLine(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public sdDimBase CreateDiameterDimension(Point3D a0, Point3D a1, Point3D a2, string a3) { throw new NotImplementedException(); }
        public sdInsert CreateInsert(sdBlock a0) { throw new NotImplementedException(); }
        public sdLwPolyline CreateLwPolyline() { throw new NotImplementedException(); }
        public sdDimBase CreateRadialDimension(Point3D a0, Point3D a1, Point3D a2, string a3) { throw new NotImplementedException(); }
        public sdDimBase CreateRotatedDimension(Point3D a0, Point3D a1, Point3D a2, sdMatrix a3, double a4, string a5, string a6) { throw new NotImplementedException(); }
        public void Disable(DrawingState a0) { throw new NotImplementedException(); }
        public void Enable(DrawingState a0) { throw new NotImplementedException(); }
        public Point3D GetCtrOfObjects() { throw new NotImplementedException(); }
        public Point3D GetMapPoint(Point2D a0) { throw new NotImplementedException(); }
        public sdRubberBand GetRubberBand() { throw new NotImplementedException(); }
        public Point3D GetWindowPoint(Point3D a0) { throw new NotImplementedException(); }
        public void jb(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void nC2gyOotFZ(Point2D a0, Point2D a1) { throw new NotImplementedException(); }
        public bool o2qtEXMfDa(string a0) { throw new NotImplementedException(); }
        public void p9ItNqVk9L(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void Purge() { throw new NotImplementedException(); }
        public void PurgeErased() { throw new NotImplementedException(); }
        public static void QCtrtaelK(ArrayList a0) { throw new NotImplementedException(); }
        public void rBEtI3ZTZg(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void RegisterNewObject(sdImage a0) { throw new NotImplementedException(); }
        public void uQatCPpVL3() { throw new NotImplementedException(); }
        public static void x2mz48qOp(List<sdBase> a0) { throw new NotImplementedException(); }
        public void Add3DFace(Point3D a0, Point3D a1, Point3D a2, Point3D a3) { throw new NotImplementedException(); }
        public sdDimAngular AddAngularDimension(Point3D a0, Point3D a1, Point3D a2, Point3D a3) { throw new NotImplementedException(); }
        public sdArc AddArc(Point3D a0, int a1, double a2, double a3) { throw new NotImplementedException(); }
        public sdCircle AddCircle(Point3D a0, int a1) { throw new NotImplementedException(); }
        public sdConstructionLine AddConstructionLine(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public sdEllipse AddEllipse(Point3D a0, int a1, int a2, double a3) { throw new NotImplementedException(); }
        public sdInsert AddInsert(sdBlock a0) { throw new NotImplementedException(); }
        public sdLeader AddLeader(Point3D a0, Point3D a1, Point3D a2) { throw new NotImplementedException(); }
        public sdLine AddLine(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public sdLwPolyline AddLwPolyline() { throw new NotImplementedException(); }
        public sdMline AddMline() { throw new NotImplementedException(); }
        public sdMText AddMText(string a0, Point3D a1, int a2) { throw new NotImplementedException(); }
        public sdPoint AddPoint(Point3D a0) { throw new NotImplementedException(); }
        public sdPolyface AddPolyface(Point3DList a0) { throw new NotImplementedException(); }
        public sdPolyhatch AddPolyhatch() { throw new NotImplementedException(); }
        public sdPolyline AddPolyline() { throw new NotImplementedException(); }
        public sdPolyline AddPolyline(Point3DList a0) { throw new NotImplementedException(); }
        public sdRay AddRay(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public sdDimRotated AddRotatedDimension(Point3D a0, Point3D a1, Point3D a2, int a3) { throw new NotImplementedException(); }
        public sdText AddText(string a0, Point3D a1, int a2) { throw new NotImplementedException(); }
        public sdPolyline CreatePolyline() { throw new NotImplementedException(); }
        public void OpenFile(string a0) { throw new NotImplementedException(); }
        public void SaveDxf(string a0, DXFVersion a1) { throw new NotImplementedException(); }
        public void SaveFile(string a0) { throw new NotImplementedException(); }
        public void SetCommandDrawEx(string a0) { throw new NotImplementedException(); }
        public void SetShade(bool a0, bool a1, bool a2, bool a3) { throw new NotImplementedException(); }
        public void ZoomAll()
        {
            if (addedObjects.Count == 0)
                return;
            Point3D max = new Point3D(), min = new Point3D();
            GetMaxMinWorld(ref max, ref min);
            sdViewport view = ActiveView;
            Point3D centre = min.midPoint(max);
            view.mat = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, -centre.x, -centre.y, -centre.z, 1 };
            view.xMax = Math.Max((max.x - min.x) / 2, 1e-6);
            view.yMax = Math.Max((max.y - min.y) / 2, 1e-6);
        }
        public sdLine CreateLine(Point3D a0, Point3D a1) { throw new NotImplementedException(); }
        public void DrawRubberbandLine(Point2D a0, Point2D a1) { throw new NotImplementedException(); }
        public void SetRubberbandMode(bool a0) { throw new NotImplementedException(); }
    }
}
