/*
 * Tracks and draws the drawing cursor in every viewport of a draw area. The cursor keeps a world
 * position and a screen position, plus an isDrawn flag that records whether a cursor mark is
 * currently on screen. Each mouse or anchor update first redraws at the stored position when
 * isDrawn is set, which the erase path uses to take the old mark away. It then draws at the new
 * point and stores it. The active view picks the form of the point: perspective uses the 2D screen
 * point, orthogonal with SnapGrid uses the 3D world point, and other views use the screen point.
 * Drawing happens between EnableRubberBand/DrawFrontBuffer and DisableRubberBand/DrawBackBuffer.
 */
using QuataFen.Objects.Constants;
namespace QuataFen.Objects
{
    using QuataFen.Objects.Misc;
    using QuataFen.sdGeometry;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Common;

    [Serializable, LicenseProvider(typeof(LicenseKeyProvider)), TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class sdCursor
    {
        private CursorMode mode;
        private double gridSize;
        internal List<sdBase> selection;
        /// <summary>
        /// True while a cursor mark is on screen. EraseRubberBand and DrawRubberBand only act when
        /// this flag says the opposite state is needed, so it must match the screen.
        /// </summary>
        internal bool isDrawn;
        internal static int counter;
        private sdDrawArea drawArea;
        private Color primaryColor;
        private Color secondaryColor;
        /// <summary>
        /// Float copies of the colours, in the form DrawCursor hands to renderer.SetLineColor. The
        /// colour setters keep them in step with the Color fields.
        /// </summary>
        private float[] primaryColorComponents;
        private float[] secondaryColorComponents;
        internal QuataFen.sdGeometry.Point3D position;
        internal QuataFen.sdGeometry.Point2D screenPosition;
        private double tickLength;
        private bool enabled;
        /// <summary>
        /// When set, the next HandleMouseMove does a one-time draw and then clears the flag. That
        /// draw happens outside the debug-mode and enabled checks.
        /// </summary>
        internal bool needsInitialDraw;

        internal bool GetEnabled() {
            return enabled;
        }

        internal void SetEnabled(bool value) {
            enabled = value;
        }

        internal CursorMode GetMode() {
            return mode;
        }

        internal void SetMode(CursorMode value) {
            // The mark on screen was drawn with the current mode, so it is erased before the mode
            // changes.
            EraseRubberBand();
            mode = value;
        }

        internal double GetTickLength() {
            return tickLength;
        }

        internal void SetTickLength(double value) {
            tickLength = value;
        }

        internal double GetGridSize() {
            return gridSize;
        }

        internal void SetGridSize(double value) {
            gridSize = value;
        }

        internal Color GetPrimaryColor() {
            return primaryColor;
        }

        internal void SetPrimaryColor(Color value) {
            primaryColor = value;
            // Passes the cached array rather than a new one, so the array must already exist
            // before any colour is set.
            sdColor.ToComponents(value, primaryColorComponents);
        }

        internal Color GetSecondaryColor() {
            return secondaryColor;
        }

        internal void SetSecondaryColor(Color value) {
            secondaryColor = value;
            sdColor.ToComponents(value, secondaryColorComponents);
        }

        public QuataFen.sdGeometry.Point3D Position {
            get {
                return position;
            }
        }

        /// <summary>
        /// Throws LicenseException when LicenseManager cannot validate a license for sdCursor,
        /// before any field is set.
        /// </summary>
        internal sdCursor(sdDrawArea drawArea) {
            {
                System.ComponentModel.LicenseManager.Validate(typeof(sdCursor));
            }
            gridSize = 30.0;
            selection = new List<sdBase>();
            // Allocated before LoadDefault, because LoadDefault calls the colour setters, which
            // write into these arrays.
            primaryColorComponents = new float[4];
            secondaryColorComponents = new float[4];
            position = new QuataFen.sdGeometry.Point3D(0.0, 0.0, 0.0);
            screenPosition = new QuataFen.sdGeometry.Point2D(0.0, 0.0);
            tickLength = 20.0;
            enabled = true;
            this.drawArea = drawArea;
            this.LoadDefault();
        }

        /// <summary>
        /// Copies the given items into the cursor's own list, so later changes to obj's list do not
        /// reach the selection. Clearing isDrawn means the next DrawRubberBand draws without first
        /// erasing.
        /// </summary>
        internal void SetSelection(List<sdBase> obj)
        {
            this.isDrawn = false;
            this.selection.Clear();
            this.selection.AddRange(obj);
        }

        internal void ClearSelection()
        {
            this.isDrawn = false;
            this.selection.Clear();
        }

        public void LoadDefault()
        {
            this.SetGridSize(30.0);
            this.tickLength = 20.0;
            this.SetPrimaryColor(Color.White);
            this.SetSecondaryColor(Color.White);
        }

        /// <summary>
        /// Draws the cursor around the world origin, in world units derived from screen lengths.
        /// For modes other than the two handled here, it only disables lighting and sets the line
        /// width.
        /// </summary>
        internal void DrawCursor(sdRender renderer)
        {
            double halfSize = 0.5;
            new QuataFen.sdGeometry.Point3D(0.0, 0.0, 0.0);
            QuataFen.sdGeometry.Point3D[] corners = new QuataFen.sdGeometry.Point3D[4];
            renderer.DisableLight();
            renderer.SetLineColor(new float[] { 1f, 1f, 1f });
            renderer.SetLineWidth(1f);
            if (this.GetMode() == CursorMode.sdPerspectiveCursor)
            {
                QuataFen.sdGeometry.Point3D origin = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(0.0, 0.0, 0.0));
                // halfSize is the world distance covered by tickLength screen units. With
                // tickLength 20 and one screen unit equal to 0.1 world units, halfSize is 2,
                // giving a 4 by 4 square.
                QuataFen.sdGeometry.Point3D tip = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(this.GetTickLength(), 0.0, 0.0));
                halfSize = origin.Distance(tip);
                origin = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(0.0, 0.0, 0.0));
                tip = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(this.gridSize, 0.0, 0.0));
                // armLength is gridSize screen units measured the same way, so the crosshair keeps
                // a fixed on-screen size at any zoom.
                double armLength = origin.Distance(tip);
                renderer.SetLineColor(this.primaryColorComponents);
                QuataFen.sdGeometry.Point3DList points = new QuataFen.sdGeometry.Point3DList();
                // Vertical and horizontal arms run from -armLength to +armLength through the
                // origin, in the primary colour.
                points.Add(new QuataFen.sdGeometry.Point3D(0.0, -armLength, 0.0));
                points.Add(new QuataFen.sdGeometry.Point3D(0.0, armLength, 0.0));
                renderer.DrawLine(points, false);
                points.Clear();
                points.Add(new QuataFen.sdGeometry.Point3D(-armLength, 0.0, 0.0));
                points.Add(new QuataFen.sdGeometry.Point3D(armLength, 0.0, 0.0));
                renderer.DrawLine(points, false);
                // The square uses the secondary colour. The orthogonal branch below draws only
                // this square, with no crosshair.
                renderer.SetLineColor(this.secondaryColorComponents);
                corners[0] = new QuataFen.sdGeometry.Point3D(-halfSize, -halfSize, 0.0);
                corners[1] = new QuataFen.sdGeometry.Point3D(halfSize, -halfSize, 0.0);
                corners[2] = new QuataFen.sdGeometry.Point3D(halfSize, halfSize, 0.0);
                corners[3] = new QuataFen.sdGeometry.Point3D(-halfSize, halfSize, 0.0);
                renderer.DrawCursorSquare(corners);
            }
            else if (this.GetMode() == CursorMode.sdOrthogonalCursor)
            {
                QuataFen.sdGeometry.Point3D origin = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(0.0, 0.0, 0.0));
                QuataFen.sdGeometry.Point3D tip = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(this.GetTickLength(), 0.0, 0.0));
                halfSize = origin.Distance(tip);
                origin = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(0.0, 0.0, 0.0));
                tip = renderer.ScreenToWorld(new QuataFen.sdGeometry.Point3D(this.gridSize, 0.0, 0.0));
                origin.Distance(tip);
                renderer.SetLineColor(this.secondaryColorComponents);
                corners[0] = new QuataFen.sdGeometry.Point3D(-halfSize, -halfSize, 0.0);
                corners[1] = new QuataFen.sdGeometry.Point3D(halfSize, -halfSize, 0.0);
                corners[2] = new QuataFen.sdGeometry.Point3D(halfSize, halfSize, 0.0);
                corners[3] = new QuataFen.sdGeometry.Point3D(-halfSize, halfSize, 0.0);
                renderer.DrawCursorSquare(corners);
            }
            renderer.SetLineWidth(1f);
        }

        internal void ResetSnap()
        {
            this.isDrawn = false;
        }

        internal void OnIdle()
        {
        }

        /// <summary>
        /// Draws the cursor at a world point in each viewport. Outside debug mode it then disables
        /// the cursor, which stops later HandleMouseMove and SetAnchorPoint calls until it is
        /// enabled again.
        /// </summary>
        internal void RefreshViewports3D(QuataFen.sdGeometry.Point3D point) {
            for (int i = 0; i < this.drawArea.viewports.Count; i++)
            {
                sdViewport item = this.drawArea.viewports[i];
                // Scales the draw area's mouse position into each viewport and truncates to int.
                // For example, MouseScaleX 0.5 with mouseX 301 gives 150.
                item.MouseX = (int) (item.MouseScaleX * this.drawArea.mouseX);
                item.MouseY = (int) (item.MouseScaleY * this.drawArea.mouseY);
                item.CursorX = (int) (item.CursorScaleX * this.drawArea.mouseX);
                item.CursorY = (int) (item.CursorScaleY * this.drawArea.mouseY);
                this.drawArea.renderer.DrawCursor(item, point);
            }
            if (!sdDrawArea.debugMode)
            {
                SetEnabled(false);
            }
        }

        /// <summary>
        /// Same as RefreshViewports3D, but draws at a screen point instead of a world point.
        /// </summary>
        internal void RefreshViewports2D(QuataFen.sdGeometry.Point2D point) {
            for (int i = 0; i < this.drawArea.viewports.Count; i++)
            {
                sdViewport item = this.drawArea.viewports[i];
                item.MouseX = (int) (item.MouseScaleX * this.drawArea.mouseX);
                item.MouseY = (int) (item.MouseScaleY * this.drawArea.mouseY);
                item.CursorX = (int) (item.CursorScaleX * this.drawArea.mouseX);
                item.CursorY = (int) (item.CursorScaleY * this.drawArea.mouseY);
                this.drawArea.renderer.DrawCursor(item, point);
            }
            if (!sdDrawArea.debugMode)
            {
                SetEnabled(false);
            }
        }

        /// <summary>
        /// Unlike the two refresh methods above, this one disables the cursor in every case, debug
        /// mode included.
        /// </summary>
        internal void RefreshAllViewports(QuataFen.sdGeometry.Point3D point) {
            for (int i = 0; i < this.drawArea.viewports.Count; i++)
            {
                sdViewport item = this.drawArea.viewports[i];
                item.MouseX = (int) (item.MouseScaleX * this.drawArea.mouseX);
                item.MouseY = (int) (item.MouseScaleY * this.drawArea.mouseY);
                item.CursorX = (int) (item.CursorScaleX * this.drawArea.mouseX);
                item.CursorY = (int) (item.CursorScaleY * this.drawArea.mouseY);
                this.drawArea.renderer.DrawCursor(item, point);
            }
            this.SetEnabled(false);
        }

        /// <summary>
        /// Starts a drag at the mouse position. It removes any existing mark by redrawing at the
        /// stored world position, then draws at the new map point. It always uses the 3D form,
        /// whatever the projection.
        /// </summary>
        internal void BeginDrag(MouseEventArgs e) {
            this.drawArea.renderer.EnableRubberBand();
            this.drawArea.renderer.Finish();
            if (this.isDrawn)
            {
                this.RefreshViewports3D(this.position);
            }
            QuataFen.sdGeometry.Point3D point = this.drawArea.GetMapPoint(new QuataFen.sdGeometry.Point2D(e.X, e.Y));
            this.RefreshViewports3D(point);
            this.isDrawn = true;
            this.position = point;
            this.screenPosition = new QuataFen.sdGeometry.Point2D(e.X, e.Y);
            this.drawArea.renderer.DisableRubberBand();
            // Stores the new positions before the scene update, so the redraw sees the cursor at
            // its new place.
            this.drawArea.UpdateScene();
        }

        /// <summary>
        /// Outside debug mode, this only records the new positions and draws nothing. As a result,
        /// isDrawn and the screen can stay as they were.
        /// </summary>
        internal void UpdateAnchor(MouseEventArgs e) {
            if (!sdDrawArea.debugMode)
            {
                QuataFen.sdGeometry.Point3D point = this.drawArea.GetMapPoint(new QuataFen.sdGeometry.Point2D(e.X, e.Y));
                this.position = point;
                this.screenPosition = new QuataFen.sdGeometry.Point2D(e.X, e.Y);
            }
        }

        /// <summary>
        /// Redraws the mark at the stored position and marks it as gone. Calling it when isDrawn is
        /// false does nothing, so repeated calls are harmless.
        /// </summary>
        internal void EraseRubberBand() {
            if (this.isDrawn)
            {
                this.drawArea.renderer.EnableRubberBand();
                this.drawArea.renderer.DrawFrontBuffer();
                // The form is chosen from the view as it is now. If the view changed after
                // drawing, a different form of the point is redrawn.
                if (this.drawArea.ActiveView.Projection == ProjType.Perspective)
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
                else if (this.drawArea.ActiveView.SnapGrid)
                {
                    this.RefreshViewports3D(this.position);
                }
                else
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
                this.isDrawn = false;
                this.drawArea.renderer.DisableRubberBand();
                this.drawArea.renderer.DrawBackBuffer();
            }
        }

        /// <summary>
        /// The opposite of EraseRubberBand: it redraws at the stored position only when no mark is
        /// on screen, then marks it drawn.
        /// </summary>
        internal void DrawRubberBand() {
            if (!this.isDrawn)
            {
                this.drawArea.renderer.EnableRubberBand();
                this.drawArea.renderer.DrawFrontBuffer();
                if (this.drawArea.ActiveView.Projection == ProjType.Perspective)
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
                else if (this.drawArea.ActiveView.SnapGrid)
                {
                    this.RefreshViewports3D(this.position);
                }
                else
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
                this.isDrawn = true;
                this.drawArea.renderer.DisableRubberBand();
                this.drawArea.renderer.DrawBackBuffer();
            }
        }

        /// <summary>
        /// Moves the cursor mark to the mouse position. A null event returns before any renderer
        /// call.
        /// </summary>
        internal void HandleMouseMove(MouseEventArgs e) {
            if (e == null)
            {
                return;
            }
            // Clipping planes are turned off before drawing, so they cannot cut the cursor lines.
            this.drawArea.renderer.DisableAllClippingPlane();
            if (this.needsInitialDraw)
            {
                this.drawArea.renderer.EnableRubberBand();
                this.drawArea.renderer.DrawFrontBuffer();
                this.needsInitialDraw = false;
                QuataFen.sdGeometry.Point3D startPoint = this.drawArea.GetMapPoint(new QuataFen.sdGeometry.Point2D(e.X, e.Y));
                // The first draw picks 2D only for perspective. Every other view draws the 3D map
                // point, whatever SnapGrid is set to.
                if (this.drawArea.ActiveView.Projection == ProjType.Perspective)
                {
                    this.RefreshViewports2D(new QuataFen.sdGeometry.Point2D(e.X, e.Y));
                }
                else
                {
                    this.RefreshViewports3D(startPoint);
                }
                this.isDrawn = true;
                this.position = startPoint;
                this.screenPosition = new QuataFen.sdGeometry.Point2D(e.X, e.Y);
                this.drawArea.renderer.DisableRubberBand();
                this.drawArea.renderer.DrawBackBuffer();
                // Flush pushes the first draw out at once, and the method returns without the
                // erase and redraw steps below.
                this.drawArea.renderer.Flush();
                return;
            }
            // Past the first draw, moves are drawn only in debug mode and while the cursor is
            // enabled.
            if (!sdDrawArea.debugMode)
            {
                return;
            }
            if (!this.GetEnabled())
            {
                return;
            }
            this.drawArea.renderer.EnableRubberBand();
            this.drawArea.renderer.DrawFrontBuffer();
            // Removes the previous mark using the stored position, in the form matching the
            // current view, before the new one is drawn.
            if (this.isDrawn)
            {
                if (this.drawArea.ActiveView.Projection == ProjType.Perspective)
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
                else if (this.drawArea.ActiveView.SnapGrid)
                {
                    this.RefreshViewports3D(this.position);
                }
                else
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
            }
            QuataFen.sdGeometry.Point3D point = this.drawArea.GetMapPoint(new QuataFen.sdGeometry.Point2D(e.X, e.Y));
            if (this.drawArea.ActiveView.Projection == ProjType.Perspective)
            {
                this.RefreshViewports2D(new QuataFen.sdGeometry.Point2D(e.X, e.Y));
            }
            else if (this.drawArea.ActiveView.SnapGrid)
            {
                this.RefreshViewports3D(point);
            }
            else
            {
                this.RefreshViewports2D(new QuataFen.sdGeometry.Point2D(e.X, e.Y));
            }
            // Stores the new point and screen position, so the next move can erase exactly what
            // was drawn here.
            this.isDrawn = true;
            this.position = point;
            this.screenPosition = new QuataFen.sdGeometry.Point2D(e.X, e.Y);
            this.drawArea.renderer.DisableRubberBand();
            this.drawArea.renderer.DrawBackBuffer();
        }

        /// <summary>
        /// Moves the cursor mark to a given world point instead of the mouse. It follows the same
        /// debug-mode, enabled and erase-then-draw rules as HandleMouseMove.
        /// </summary>
        internal void SetAnchorPoint(QuataFen.sdGeometry.Point3D anchor) {
            if (!sdDrawArea.debugMode)
            {
                return;
            }
            if (!this.GetEnabled())
            {
                return;
            }
            // Flushes pending renderer work before the front-buffer drawing begins.
            this.drawArea.renderer.Flush();
            this.drawArea.renderer.EnableRubberBand();
            this.drawArea.renderer.DrawFrontBuffer();
            if (this.isDrawn)
            {
                if (this.drawArea.ActiveView.Projection == ProjType.Perspective)
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
                else if (this.drawArea.ActiveView.SnapGrid)
                {
                    this.RefreshViewports3D(this.position);
                }
                else
                {
                    this.RefreshViewports2D(this.screenPosition);
                }
            }
            QuataFen.sdGeometry.Point3D point = anchor;
            if (this.drawArea.ActiveView.Projection == ProjType.Perspective)
            {
                // In perspective the anchor is projected to screen through the active view, and
                // that 2D point is drawn and stored as the screen position.
                QuataFen.sdGeometry.Point3D screenPoint = this.drawArea.renderer.WorldToScreen(point, this.drawArea.ActiveView);
                this.RefreshViewports2D(new QuataFen.sdGeometry.Point2D(screenPoint.x, screenPoint.y));
                this.screenPosition = new QuataFen.sdGeometry.Point2D(screenPoint.x, screenPoint.y);
            }
            else
            {
                // Other views draw the world point in 3D, whatever SnapGrid is set to. The window
                // point of the anchor becomes the stored screen position.
                this.RefreshViewports3D(point);
                QuataFen.sdGeometry.Point3D screenPoint = this.drawArea.GetWindowPoint(anchor);
                this.screenPosition = new QuataFen.sdGeometry.Point2D(screenPoint.X, screenPoint.Y);
            }
            this.isDrawn = true;
            this.position = point;
            this.drawArea.renderer.DisableRubberBand();
            this.drawArea.renderer.DrawBackBuffer();
        }
    }
}
