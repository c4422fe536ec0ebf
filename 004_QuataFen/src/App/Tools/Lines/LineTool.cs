/*
 * Draws construction lines that all start from one base point. The first click after a reset sets
 * the base point, using the snap point when snapping is on, and subscribes OnRubberMove. Each
 * click makes a new construction line from the base point to the clicked or snapped point and
 * makes it the only rubber object. Each following click first adds the pending line to the
 * drawing, so repeated clicks leave a fan of lines from the same base.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace App.Tools.Lines
{
    internal class LineTool : DrawAreaTool
    {
        private sdConstructionLine constructionLine;

        /// <summary>
        /// Start of every line in one run; set only by the first click after a reset.
        /// </summary>
        private Point3D basePoint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LineTool()
        {
            this.basePoint = new Point3D(0.0, 0.0, 0.0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseDown(sdDrawArea doc, MouseEventArgs e)
        {
            this.PressEnded = false;
            // A pending line is committed before the next one is made, so every click after the
            // first adds one line.
            if (this.constructionLine != null)
            {
                this.constructionLine.Regen();
                doc.AddObject(this.constructionLine);
            }
            else
            {
                doc.cursorState.CursorMoved += this.OnRubberMove;
                this.basePoint = doc.Osnap.SnapType != OSnapType.none ? doc.Osnap.WorldPoint : doc.GetMapPoint(new Point2D(e.X, e.Y));
            }
            doc.Selections.Initialize();
            Point2D pt = new Point2D(e.X, e.Y);
            Point3D mapPoint = doc.GetMapPoint(pt);
            // A snapped point replaces the raw click point as the end of the new line.
            if (doc.Osnap.SnapType != OSnapType.none)
            {
                if (this.ActiveVertex != -1)
                {
                    doc.cursorState.EraseRubberBand();
                    this.constructionLine.SetWorldVertex(this.ActiveVertex, doc.Osnap.WorldPoint);
                    doc.cursorState.DrawRubberBand();
                }
                mapPoint = doc.Osnap.WorldPoint;
            }
            this.constructionLine = doc.CreateConstructionLine(this.basePoint, mapPoint);
            List<sdBase> rubberObjects = new List<sdBase>();
            rubberObjects.Add(this.constructionLine);
            doc.cursorState.ReplaceRubberObjects(rubberObjects);
            // Vertex 1 is the free end that OnRubberMove drags.
            this.ActiveVertex = 1;
            this.ActiveVertex = 1;
            this.DragMode = SelectMode.size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseMove(sdDrawArea doc, MouseEventArgs e)
        {
            // Unlike CircleTool, this runs whether or not a line is pending.
            Point2D ptWin = new Point2D(e.X, e.Y);
            doc.cursorState.MoveRubberBand(ptWin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseUp(sdDrawArea doc, MouseEventArgs e)
        {
            base.OnMouseUp(doc, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void KeyDown(sdDrawArea doc, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                this.InitializeDrawing(doc);
            }
            // Any key drops the pending line without adding it, detaches the rubber handler and
            // ends rubber drawing, so the next click starts a new line and attaches it again.
            this.Initialize(doc);
            this.constructionLine = null;
            doc.cursorState.CursorMoved -= this.OnRubberMove;
            doc.cursorState.ClearRubberObjects();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRubberMove(object sender, Point2D destWin)
        {
            if (this.HelperLine != null)
            {
                this.HelperLine.SetWindowVertex(1, destWin);
            }
            if (this.constructionLine != null)
            {
                this.constructionLine.SetWindowVertex(this.ActiveVertex, destWin);
            }
        }
    }
}
