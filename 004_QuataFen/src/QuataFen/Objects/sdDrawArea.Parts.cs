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
        public sd3dSolid AddSolidIntersect(sd3dSolid a0, sd3dSolid a1) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidSubtract(sd3dSolid a0, sd3dSolid a1) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidUnion(sd3dSolid a0, sd3dSolid a1) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidUnion(sd3dSolid a0, List<sd3dSolid> a1) { throw new NotImplementedException(); }
        public void CollectIntersections(List<SolidFace> a0, sd3dSolid a1, sd3dSolid a2) { throw new NotImplementedException(); }
        public sd3dSolid CombineSolids(sd3dSolid a0, List<sd3dSolid> a1, int a2, bool a3, bool a4) { throw new NotImplementedException(); }
        public sdRubberBand GetRubberBand() { throw new NotImplementedException(); }
        public void jb(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void nC2gyOotFZ(Point2D a0, Point2D a1) { throw new NotImplementedException(); }
        public bool o2qtEXMfDa(string a0) { throw new NotImplementedException(); }
        public void p9ItNqVk9L(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void PrepareSolidOperation() { throw new NotImplementedException(); }
        public void Purge() { throw new NotImplementedException(); }
        public void PurgeErased() { throw new NotImplementedException(); }
        public static void QCtrtaelK(ArrayList a0) { throw new NotImplementedException(); }
        public void rBEtI3ZTZg(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void RegisterNewObject(sdImage a0) { throw new NotImplementedException(); }
        internal bool SplitSolids(List<SolidFace> a0, sd3dSolid a1, sd3dSolid a2, sd3dSolid a3, SolidCombiner a4, int a5) { throw new NotImplementedException(); }
        public void uQatCPpVL3() { throw new NotImplementedException(); }
        public static void x2mz48qOp(List<sdBase> a0) { throw new NotImplementedException(); }
        public List<sd3dSolid> AddMultipleRevolveSolid(sd3dSolid a0, int a1, double a2, Point3D a3, Point3D a4) { throw new NotImplementedException(); }
        public void AddSolidBox(Point3D a0, int a1, int a2, int a3) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidCone(Point3D a0, double a1, int a2, int a3) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidCylinder(Point3D a0, double a1, double a2, int a3) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidExtruded(sdBase a0, double a1) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidExtruded(sdBase a0, Point3DList a1) { throw new NotImplementedException(); }
        public sd3dSolid AddSolidExtruded(sdBase a0, double a1, double a2) { throw new NotImplementedException(); }
        public void AddSolidSphere(Point3D a0, int a1) { throw new NotImplementedException(); }
        public void AddSolidTorus(Point3D a0, int a1, int a2, int a3, int a4) { throw new NotImplementedException(); }
        public sd3dSolid CreateSolidExtruded(sdCircle a0, int a1) { throw new NotImplementedException(); }
        public void SetCommandDrawEx(string a0) { throw new NotImplementedException(); }
        public void SetRubberbandMode(bool a0) { throw new NotImplementedException(); }
    }
}
