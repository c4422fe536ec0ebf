/*
 * Declares the delegate types for the drawing area's callbacks. Twelve of the thirteen take no
 * arguments. Only DrawAfterEventHandler passes a sender and the sdRender, and it is the type
 * behind the OnDrawAfter event, which forwards subscriptions to the drawAfterHandler field.
 * NewDocument calls afterNewDocumentHandler with no arguments once the document is emptied.
 */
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
    }
}
