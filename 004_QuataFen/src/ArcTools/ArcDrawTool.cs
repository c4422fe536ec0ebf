/*
 * Draws a circle through three points that are picked with the mouse or typed in, on a drawing
 * area. Both kinds of input go through HandlePoint, which uses clickCount to tell the steps apart.
 * The first point starts a rubber line. The second point swaps that line for a preview circle, and
 * the third point is passed to FinishCircle, which adds the circle to the document and resets the
 * tool. While a rubber object exists, OnRubberMove rebuilds it from the cursor, using the same
 * three-entry points list that FinishCircle reads. Escape discards any step in progress and
 * re-initializes the parent tool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using QuataFen.Objects;
using QuataFen.sdGeometry;
using Constants = QuataFen.Objects.Constants;
using QuataFen.Objects.Constants;

namespace ArcTools
{
    /// <summary>
    /// Command to create a circle through three points
    /// </summary>
    [LicenseProviderAttribute(typeof(Common.LicenseKeyProvider))]
	class ArcDrawTool : DrawAreaTool  //circle_tree_pt
	{
		/// <summary>
		/// The preview circle; it is non-null only from the second point until the circle is
		/// finished or cancelled.
		/// </summary>
		sdCircle circle;
        Point3D basePoint;
        /// <summary>
        /// After a call to HandlePoint it is 2 once the first point is taken and 3 once the second
        /// is taken, so a value of 3 sends the next point to FinishCircle.
        /// </summary>
        int clickCount;
        Point3D center;
        /// <summary>
        /// Index 0 is the first point, index 2 is the second point, and index 1 is the third point,
        /// which is overwritten on every cursor move and once more on finish.
        /// </summary>
        Point3DList points;
        double radius;
        DrawAreaTool parentTool;
        /// <summary>
        /// Constructor
        /// </summary>
        public ArcDrawTool()
            : base()
		{
            // LicenseManager.Validate throws when no valid license is found, so the tool cannot be
            // built without one.
            LicenseManager.Validate(typeof(ArcDrawTool));
            basePoint = new Point3D(0, 0, 0);
            center = new Point3D(0, 0, 0);
            points = new Point3DList();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ArcDrawTool(DrawAreaTool parent)
            : base()
        {
            LicenseManager.Validate(typeof(ArcDrawTool));
            basePoint = new Point3D(0, 0, 0);
            center = new Point3D(0, 0, 0);
            points = new Point3DList();
            // Only this constructor sets the parent, and KeyDown calls Initialize on it when
            // Escape is pressed.
            parentTool = parent;
        }

        public void HandlePoint(Point3D wpt, sdDrawArea doc)
        {
            // The second point. The first point is read back from the rubber line's start vertex,
            // and the new point is added twice so that the list holds three entries before the
            // cursor moves.
            if (clickCount == 2)
            {
                EnablePolar(doc);
                if (doc.Osnap.SnapType != OSnapType.none)
                {
                    wpt = doc.Osnap.WorldPoint;
                }
                points.Add(activeLine.VertexList[0]);
                points.Add(wpt);
                points.Add(wpt);
                sdArc.CircleFromThreePoints(points[0], points[1], points[2], out center, out radius);
                circle = doc.CreateCircle(center, radius);
                doc.Refresh();

                List<sdBase> rubberObjects = new List<sdBase>();
                rubberObjects.Add(circle);
                doc.cursorState.ReplaceRubberObjects(rubberObjects);
                VertexCount = 1;
                // The rubber line has done its job once the preview circle takes over as the
                // rubber object.
                doc.DeleteObj(activeLine);
                activeLine = null;
                doc.Inter.UpdateCommandText(StringTable.StringTable.aml(16496));
            }
            if (circle == null)
            {
                if (doc.Osnap.SnapType != OSnapType.none)
                {
                    wpt = doc.Osnap.WorldPoint;
                }
                // Resetting and then adding 1 here, followed by the increment further down, leaves
                // clickCount at 2 after the first point, which is the value the test above checks
                // on the next call.
                clickCount = 0;
                clickCount += 1;
                activeLine = CreateLine(wpt, wpt, doc);

                VertexCount = 1;

                // Cursor moves now reach OnRubberMove, which keeps the line's end or the preview
                // circle under the cursor.
                doc.cursorState.CursorMoved += new RubberXorMouseMove(OnRubberMove);
                List<sdBase> rubberObjects = new List<sdBase>();
                rubberObjects.Add(activeLine);
                doc.cursorState.ReplaceRubberObjects(rubberObjects);
                doc.Inter.UpdateCommandText(StringTable.StringTable.aml(16580));
            }
            if (clickCount >= 3)
            {
                FinishCircle(doc, wpt);
                return;
            }
            Beg = wpt;
            CCursor = Constants.SelectMode.size;
            clickCount += 1;
            // The polar base point is set only once the preview circle exists; with VertexCount 1
            // it is the circle's vertex at index 0.
            if (((VertexCount - 1) >= 0) && (doc.EnablePolar == true) && (circle != null))
            {
                doc.Polar.SetBasePoint(circle.VertexList[VertexCount - 1]);
            }
        }

        public override void OnMouseDown(sdDrawArea docView, MouseEventArgs e)
        {
            saveflag = false;
            Point2D pt = new Point2D(e.X, e.Y);
            Point3D wpt = docView.GetMapPoint(pt);
            HandlePoint(wpt, docView);
        }

        private void FinishCircle(sdDrawArea doc, Point3D wpt)
        {
            // An active object snap overrides the raw point, so the snapped position is the one
            // kept; the centre is taken again through all three points, as a typed point comes
            // without a rubber move.
            if (doc.Osnap.SnapType != OSnapType.none)
            {
                wpt = doc.Osnap.WorldPoint;
            }
            points[1] = wpt;
            sdArc.CircleFromThreePoints(points[0], points[1], points[2], out center, out radius);
            // The same vertex update as OnRubberMove, so the finished circle matches the last
            // preview.
            circle.VertexList[0] = center;
            circle.SetWorldVertex(VertexCount, wpt);
            points.Clear();
            doc.AddObject(circle);
            doc.cursorState.ClearRubberObjects();
            Initialize(doc);
            circle.Regen();
            circle = null;
            // Resetting the state and ending the command means the next click starts again from
            // clickCount 0.
            clickCount = 0;
            doc.Refresh();
            doc.Inter.CancelCommand();
            InitializeDrawing(doc);
        }

        public override void OnMouseMove(sdDrawArea docView, MouseEventArgs e)
        {
            // Nothing is drawn from the cursor before the first point, or after a finish or a
            // cancel.
            if ((circle == null) && (activeLine == null))
            {
                return;
            }
            Point2D windowPoint = new Point2D(e.X, e.Y);
            docView.cursorState.MoveRubberBand(windowPoint);
        }

        public override void OnMouseUp(sdDrawArea docView, MouseEventArgs e)
        {

            base.OnMouseUp(docView, e);
        }

        public override void InputText(String text, sdInterpreter inter)
        {
            Point3D wpt = new Point3D(0, 0, 0);
            // Text that does not parse as a point is ignored and leaves the step unchanged.
            if (GetPoint(ref wpt, text) == true)
            {
                HandlePoint(wpt, inter.doc);
                // A typed point brings no mouse move, so the rubber band is drawn explicitly.
                inter.doc.cursorState.DrawRubberBand();
            }
        }

        public override void KeyDown(sdDrawArea cView, KeyEventArgs evt)
        {
            if (evt.KeyValue == (int)Keys.Escape)
            {
                // A value below 3 means at most the rubber line exists, so only that line is
                // removed.
                if (clickCount < 3)
                {
                    clickCount = 0;
                    cView.DeleteObj(activeLine);
                }
                if (circle != null)
                {
                    // Removing the handler stops later cursor moves from changing a discarded
                    // circle.
                    cView.cursorState.CursorMoved -= new RubberXorMouseMove(OnRubberMove);
                    cView.cursorState.ClearRubberObjects();
                    cView.DeleteObj(activeLine);
                    activeLine = null;
                    circle.Regen();
                    circle = null;
                }
                points.Clear();
                InitializeDrawing(cView);
                cView.Refresh();
                parentTool.Initialize(cView);
            }
        }

        private void OnRubberMove(object sender, Point2D windowPoint)
        {
            if (activeLine != null)
            {
                activeLine.SetWindowVertex(1, windowPoint);
            }
            if (circle != null)
            {
                // The window position is mapped to world coordinates through the circle's own draw
                // area before it replaces the third point.
                Point3D wpt = circle.DrawArea.GetMapPoint(windowPoint);
                points[1] = wpt;
                sdArc.CircleFromThreePoints(points[0], points[1], points[2], out center, out radius);
                circle.VertexList[0] = center;
                circle.SetWorldVertex(1, wpt);
            }
        }
    }
}
