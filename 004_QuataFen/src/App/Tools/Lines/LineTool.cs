using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace App.Tools.Lines
{
    /// <summary>
    /// Draws chained construction lines; each click commits the current line and starts the next
    /// one at the same base point.
    /// </summary>
    internal class LineTool : DrawAreaTool
    {
        private sdConstructionLine constructionLine;

        private Point3D basePoint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LineTool()
        {
            this.basePoint = new Point3D(0.0, 0.0, 0.0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseDown(sdDrawArea doc, MouseEventArgs e)
        {
            this.XjpLxFneJ = false;
            // On later clicks the pending line is committed; on the first click the rubber handler
            // is attached and the base point is captured.
            if (this.constructionLine != null)
            {
                this.constructionLine.Regen();
                doc.AddObject(this.constructionLine);
            }
            else
            {
                doc.cursorState.aqz += this.OnRubberMove;
                this.basePoint = doc.Osnap.SnapType != OSnapType.none ? doc.Osnap.WorldPoint : doc.GetMapPoint(new Point2D((double)e.X, (double)e.Y));
            }
            doc.Selections.Initialize();
            Point2D pt = new Point2D((double)e.X, (double)e.Y);
            Point3D mapPoint = doc.GetMapPoint(pt);
            // When a snap is active, the snapped world point replaces the cursor point.
            if (doc.Osnap.SnapType != OSnapType.none)
            {
                if (this.GFLR9icCe != -1)
                {
                    doc.cursorState.UGTLjrSCj();
                    // Moves the pending line's end to the snap point before a new line replaces
                    // it.
                    this.constructionLine.SetWorldVertex(this.GFLR9icCe, doc.Osnap.WorldPoint);
                    doc.cursorState.XKSjv9rMu();
                }
                mapPoint = doc.Osnap.WorldPoint;
            }
            this.constructionLine = doc.CreateConstructionLine(this.basePoint, mapPoint);
            List<sdBase> rubberObjects = new List<sdBase>();
            rubberObjects.Add(this.constructionLine);
            doc.cursorState.wDbtTpb1i(rubberObjects);
            // Vertex 1 is the free end that follows the mouse.
            this.GFLR9icCe = 1;
            this.GFLR9icCe = 1;
            this.x66gUOZu7 = SelectMode.size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseMove(sdDrawArea doc, MouseEventArgs e)
        {
            Point2D ptWin = new Point2D((double)e.X, (double)e.Y);
            doc.cursorState.ZyaTvIlhn(ptWin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseUp(sdDrawArea doc, MouseEventArgs e)
        {
            base.OnMouseUp(doc, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void KeyDown(sdDrawArea doc, KeyEventArgs e)
        {
            if (e.KeyValue == 27)
            {
                this.InitializeDrawing(doc);
            }
            // Any key drops the pending line without adding it, detaches the rubber handler and
            // ends rubber drawing, so the next click starts a new line and attaches it again.
            this.Initialize(doc);
            this.constructionLine = null;
            doc.cursorState.aqz -= this.OnRubberMove;
            doc.cursorState.B85goNlPe();
        }

        /// <summary>
        /// Called as the cursor moves; it drags the free end of the helper line and of the pending
        /// line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRubberMove(object sender, Point2D destWin)
        {
            if (this.ECeTyTpKN != null)
            {
                this.ECeTyTpKN.SetWindowVertex(1, destWin);
            }
            if (this.constructionLine != null)
            {
                this.constructionLine.SetWindowVertex(this.GFLR9icCe, destWin);
            }
        }
    }
}
