/*
 * Draws a circle interactively. The first click fixes the centre, using the object-snap point when
 * snapping is on. It creates a zero-radius circle and a helper line and subscribes OnRubberMove,
 * so cursor motion drags vertex 1 of both. A second click or a typed number commits the circle,
 * unsubscribes the handler, deletes the helper line and resets. Escape drops a pending circle and
 * reinitializes the tool given to the constructor, if any. A null circle field means the tool is
 * waiting for a centre.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace App.Tools.Circles
{
    internal class CircleTool : DrawAreaTool
    {
        private sdCircle circle;

        private DrawAreaTool previousState;

        /// <summary>
        /// Radius remembered for the prompt. It starts at 1.0 and changes only through typed input
        /// or a committed circle.
        /// </summary>
        private double radius;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CircleTool()
        {
            this.radius = 1.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CircleTool(DrawAreaTool prevstate)
        {
            this.radius = 1.0;
            // Reinitialized on Escape, so this tool can hand control back to the tool it was
            // started from.
            this.previousState = prevstate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InputText(string Text, sdInterpreter inter)
        {
            // Text that does not parse as a number is ignored and the circle stays pending. For
            // example, "2.5" sets the radius to 2.5 and commits the circle around the centre from
            // the first click.
            double r = 0.0;
            // Before the centre is picked there is no circle to take the radius.
            if (this.circle != null && double.TryParse(Text, out r))
            {
                sdDrawArea doc = inter.doc;
                this.radius = r;
                this.circle.Radius = this.radius;
                doc.AddObject(this.circle);
                doc.cursorState.ClearRubberObjects();
                doc.cursorState.CursorMoved -= this.OnRubberMove;
                doc.DeleteObj(this.HelperLine);
                this.HelperLine = null;
                doc.Selections.Initialize();
                this.InitializeDrawing(doc);
                // The field is cleared last, so the next click is taken as a new centre.
                this.circle.Regen();
                this.circle = null;
                doc.Refresh();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseDown(sdDrawArea doc, MouseEventArgs e)
        {
            this.PressEnded = false;
            Point2D pt = new Point2D(e.X, e.Y);
            // First click: no circle yet.
            if (this.circle == null)
            {
                this.EnablePolar(doc);
                doc.EraseCursor();
                Point3D centre = doc.GetMapPoint(pt);
                if (doc.Osnap.SnapType != OSnapType.none)
                {
                    centre = doc.Osnap.WorldPoint;
                }
                // The radius is zero until the cursor moves.
                this.circle = doc.CreateCircle(centre, 0.0);
                this.HelperLine = CreateLine(centre, centre, doc);
                // Every path that later clears the circle (second click, typed radius, Escape)
                // also unsubscribes this handler.
                doc.cursorState.CursorMoved += this.OnRubberMove;
                List<sdBase> rubberObjects = new List<sdBase>();
                rubberObjects.Add(this.HelperLine);
                rubberObjects.Add(this.circle);
                doc.cursorState.ReplaceRubberObjects(rubberObjects);
                // The prompt shows the current remembered radius.
                doc.Inter.UpdateCommandText(StringTable.StringTable.aml(16430) + this.radius.ToString() + StringTable.StringTable.aml(16486));
            }
            else
            {
                // Second click: a snap point replaces the dragged vertex, otherwise the position
                // from the last rubber move stays.
                if (doc.Osnap.SnapType != OSnapType.none)
                {
                    this.circle.SetWorldVertex(this.ActiveVertex, doc.Osnap.WorldPoint);
                }
                doc.AddObject(this.circle);
                doc.cursorState.ClearRubberObjects();
                doc.cursorState.CursorMoved -= this.OnRubberMove;
                // The drawn radius becomes the default shown for the next circle.
                this.radius = this.circle.Radius;
                doc.DeleteObj(this.HelperLine);
                this.HelperLine = null;
                doc.Selections.Initialize();
                this.InitializeDrawing(doc);
                this.circle.Regen();
                this.circle = null;
                doc.Refresh();
                return;
            }
            // Only reached after a first click. Vertex 1 is placed at the raw click point and made
            // active, so OnRubberMove and the snap on the second click both move it.
            Point3D mapPoint = doc.GetMapPoint(pt);
            this.circle.SetWorldVertex(1, mapPoint);
            this.LastPoint = mapPoint;
            this.ActiveVertex = 1;
            this.DragMode = SelectMode.size;
            // ActiveVertex is 1 here, so this holds whenever polar tracking is on, and vertex 0 of
            // the circle becomes the polar base point.
            if (this.ActiveVertex - 1 >= 0 && doc.EnablePolar)
            {
                doc.Polar.SetBasePoint(this.circle.VertexList[this.ActiveVertex - 1]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseMove(sdDrawArea doc, MouseEventArgs e)
        {
            // With no pending circle a move does nothing.
            if (this.circle == null)
            {
                return;
            }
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
                // Escape discards the pending circle without adding it to the drawing.
                if (this.circle != null)
                {
                    doc.cursorState.CursorMoved -= this.OnRubberMove;
                    doc.cursorState.ClearRubberObjects();
                    doc.DeleteObj(this.HelperLine);
                    this.HelperLine = null;
                    this.circle.Regen();
                    this.circle = null;
                }
                this.InitializeDrawing(doc);
                doc.Refresh();
                if (this.previousState != null)
                {
                    this.previousState.Initialize(doc);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRubberMove(object sender, Point2D destWin)
        {
            if (this.HelperLine != null)
            {
                this.HelperLine.SetWindowVertex(1, destWin);
            }
            if (this.circle != null)
            {
                this.circle.SetWindowVertex(this.ActiveVertex, destWin);
            }
        }
    }
}
