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
        public void Disable(DrawingState a0) { throw new NotImplementedException(); }
        public void Enable(DrawingState a0) { throw new NotImplementedException(); }
        public sdRubberBand GetRubberBand() { throw new NotImplementedException(); }
        public void jb(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void nC2gyOotFZ(Point2D a0, Point2D a1) { throw new NotImplementedException(); }
        public bool o2qtEXMfDa(string a0) { throw new NotImplementedException(); }
        public void p9ItNqVk9L(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void Purge() { throw new NotImplementedException(); }
        public void PurgeErased() { throw new NotImplementedException(); }
        public void rBEtI3ZTZg(MouseEventArgs a0, ViewNavigation a1) { throw new NotImplementedException(); }
        public void RegisterNewObject(sdImage a0) { throw new NotImplementedException(); }
        public void uQatCPpVL3() { throw new NotImplementedException(); }
        public void SetCommandDrawEx(string a0) { throw new NotImplementedException(); }
        public void DrawRubberbandLine(Point2D a0, Point2D a1) { throw new NotImplementedException(); }
        public void SetRubberbandMode(bool a0) { throw new NotImplementedException(); }
    }
}
