using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using RubberbandInteraction;
using SelectionMode = QuataFen.Objects.Constants.SelectionMode;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>Points this close to the edge of a window, in pixels, lie on it.</summary>
        private const double PickTolerance = 1e-6;

        /// <summary>
        /// The rectangle tool of a window being given, by a drag of the control's own picking or
        /// while GetWindowSelect waits (windowWait); windowCorner is its first corner once
        /// windowStarted, windowOpposite the other once the tool is complete.
        /// </summary>
        private RubberbandRectTool windowTool;
        private bool windowWait, windowStarted;
        private Point2D windowCorner, windowOpposite;

        #region Selecting

        /// <summary>
        /// The entities that the mode selects with the window between two control pixels, as
        /// they are drawn now: AllInWindow those drawn entirely inside it, edges included,
        /// CrossWindow those drawn inside it or across its edge, All every entity. Frozen entities
        /// are not drawn and are never selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<sdBase> SelectInWindow(SelectionMode mode, Point2D corner, Point2D opposite)
        {
            double[] window = Window(Math.Min(corner.x, opposite.x), Math.Min(corner.y, opposite.y),
                Math.Max(corner.x, opposite.x), Math.Max(corner.y, opposite.y));
            List<sdBase> selected = new List<sdBase>();
            SetupFrameView();
            for (int i = 0; i < addedObjects.Count; i++)
            {
                sdBase entity = addedObjects[i];
                if (entity.Frozen)
                    continue;
                if (mode == SelectionMode.All)
                {
                    selected.Add(entity);
                    continue;
                }
                List<Point2D[]> lines = new List<Point2D[]>(), fills = new List<Point2D[]>();
                renderer.DrawForPick(entity, lines, fills);
                if (mode == SelectionMode.AllInWindow ? LiesInside(lines, window) : Meets(lines, fills, window))
                    selected.Add(entity);
            }
            return selected;
        }

        /// <summary>
        /// The entity drawn nearest to the control pixel among those drawn through the pick box
        /// around it, PickBoxSize pixels each way; null when none is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal sdBase PickEntity(Point2D pixel)
        {
            double box = visualProperty.PickBoxSize;
            double[] window = Window(pixel.x - box, pixel.y - box, pixel.x + box, pixel.y + box);
            sdBase nearest = null;
            double nearestDistance = double.MaxValue;
            SetupFrameView();
            for (int i = 0; i < addedObjects.Count; i++)
            {
                sdBase entity = addedObjects[i];
                if (entity.Frozen)
                    continue;
                List<Point2D[]> lines = new List<Point2D[]>(), fills = new List<Point2D[]>();
                renderer.DrawForPick(entity, lines, fills);
                if (!Meets(lines, fills, window))
                    continue;
                // Of entities equally near, the one drawn last lies on top.
                double distance = Distance(lines, fills, pixel);
                if (distance <= nearestDistance)
                {
                    nearest = entity;
                    nearestDistance = distance;
                }
            }
            return nearest;
        }

        private static double[] Window(double minX, double minY, double maxX, double maxY)
        {
            return new double[] { minX - PickTolerance, minY - PickTolerance, maxX + PickTolerance, maxY + PickTolerance };
        }

        private static bool Contains(double[] window, Point2D p)
        {
            return p.x >= window[0] && p.y >= window[1] && p.x <= window[2] && p.y <= window[3];
        }

        private static bool LiesInside(List<Point2D[]> lines, double[] window)
        {
            if (lines.Count == 0)
                return false;
            foreach (Point2D[] line in lines)
                foreach (Point2D p in line)
                    if (!Contains(window, p))
                        return false;
            return true;
        }

        /// <summary>Whether anything drawn lies inside the window or crosses it, or a filled area covers it.</summary>
        private static bool Meets(List<Point2D[]> lines, List<Point2D[]> fills, double[] window)
        {
            foreach (Point2D[] line in lines)
            {
                if (line.Length == 1 && Contains(window, line[0]))
                    return true;
                for (int i = 0; i + 1 < line.Length; i++)
                    if (SegmentMeets(line[i], line[i + 1], window))
                        return true;
            }
            Point2D corner = new Point2D(window[0], window[1]);
            foreach (Point2D[] fill in fills)
                if (Encloses(fill, corner))
                    return true;
            return false;
        }

        /// <summary>Whether the segment has a part inside the window (Liang-Barsky clipping).</summary>
        private static bool SegmentMeets(Point2D a, Point2D b, double[] window)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { a.x - window[0], window[2] - a.x, a.y - window[1], window[3] - a.y };
            double enter = 0, leave = 1;
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] < 0)
                        return false;
                    continue;
                }
                double t = q[i] / p[i];
                if (p[i] < 0)
                    enter = Math.Max(enter, t);
                else
                    leave = Math.Min(leave, t);
                if (enter > leave)
                    return false;
            }
            return true;
        }

        /// <summary>Whether the closed outline has the point inside (even-odd rule).</summary>
        private static bool Encloses(Point2D[] outline, Point2D p)
        {
            bool inside = false;
            for (int i = 0, j = outline.Length - 1; i < outline.Length; j = i++)
            {
                if ((outline[i].y > p.y) != (outline[j].y > p.y)
                    && p.x < (outline[j].x - outline[i].x) * (p.y - outline[i].y) / (outline[j].y - outline[i].y) + outline[i].x)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>How far, in pixels, what is drawn comes to the point; inside a filled area it is 0.</summary>
        private static double Distance(List<Point2D[]> lines, List<Point2D[]> fills, Point2D p)
        {
            foreach (Point2D[] fill in fills)
                if (Encloses(fill, p))
                    return 0;
            double nearest = double.MaxValue;
            foreach (Point2D[] line in lines)
            {
                if (line.Length == 1)
                    nearest = Math.Min(nearest, Math.Sqrt((line[0].x - p.x) * (line[0].x - p.x) + (line[0].y - p.y) * (line[0].y - p.y)));
                for (int i = 0; i + 1 < line.Length; i++)
                    nearest = Math.Min(nearest, SegmentDistance(line[i], line[i + 1], p));
            }
            return nearest;
        }

        private static double SegmentDistance(Point2D a, Point2D b, Point2D p)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double lengthSquared = dx * dx + dy * dy;
            double t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - a.x) * dx + (p.y - a.y) * dy) / lengthSquared));
            double x = a.x + t * dx - p.x, y = a.y + t * dy - p.y;
            return Math.Sqrt(x * x + y * y);
        }

        #endregion

        #region Mouse

        /// <summary>
        /// Waits, handling the program's messages, until a window is given on the control by two
        /// clicks or a drag; false when the control is closed first. A wait begun while one waits
        /// waits for the same window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool WaitForWindow(out Point2D corner, out Point2D opposite)
        {
            corner = opposite = new Point2D();
            bool nested = windowWait;
            if (!nested)
            {
                windowTool = new RubberbandRectTool(this);
                windowWait = true;
                windowStarted = false;
            }
            try
            {
                while (!windowTool.IsComplete)
                {
                    if (host.IsDisposed)
                        return false;
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            finally
            {
                if (!nested)
                {
                    windowWait = false;
                    windowTool = null;
                    Disable(DrawingState.RubberbandRect);
                }
            }
            corner = windowCorner;
            opposite = windowOpposite;
            return true;
        }

        /// <summary>While GetWindowSelect waits: the first click is a corner, the second the other.</summary>
        internal void WindowMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            if (windowStarted)
                windowOpposite = new Point2D(e.X, e.Y);
            else
                windowCorner = new Point2D(e.X, e.Y);
            windowStarted = true;
            windowTool.OnMouseDown(e);
        }

        internal void WindowMouseMove(MouseEventArgs e)
        {
            if (windowStarted)
                DragWindow(e);
        }

        /// <summary>A drag from the first corner gives the other where the button comes up.</summary>
        internal void WindowMouseUp(MouseEventArgs e)
        {
            if (windowStarted && !windowTool.IsComplete && IsDrag(e))
            {
                windowOpposite = new Point2D(e.X, e.Y);
                windowTool.SetComplete(true);
                UpdateScene();
            }
        }

        /// <summary>The control's own picking, with AutoInput on: the left button starts a pick.</summary>
        internal void PickMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            windowCorner = new Point2D(e.X, e.Y);
            windowTool = new RubberbandRectTool(this);
            windowTool.OnMouseDown(e);
        }

        internal void PickMouseMove(MouseEventArgs e)
        {
            if (windowTool != null)
                DragWindow(e);
        }

        /// <summary>
        /// A click selects the entity under the cursor, or nothing on empty space; a drag selects
        /// by its window, all in it when dragged to the right, crossing it when dragged to the
        /// left. The selection shows at once.
        /// </summary>
        internal void PickMouseUp(MouseEventArgs e)
        {
            if (windowTool == null || e.Button != MouseButtons.Left)
                return;
            windowTool = null;
            Disable(DrawingState.RubberbandRect);
            Point2D pixel = new Point2D(e.X, e.Y);
            List<sdBase> picked;
            if (IsDrag(e))
            {
                picked = SelectInWindow(pixel.x >= windowCorner.x ? SelectionMode.AllInWindow : SelectionMode.CrossWindow, windowCorner, pixel);
            }
            else
            {
                picked = new List<sdBase>();
                sdBase entity = PickEntity(pixel);
                if (entity != null)
                    picked.Add(entity);
            }
            selection.Select(picked);
            Refresh();
        }

        /// <summary>Rubber-band feedback from the first corner, which the mouse tracking has moved on from.</summary>
        private void DragWindow(MouseEventArgs e)
        {
            lastPoint2D = windowCorner;
            windowTool.MouseMove(e);
        }

        /// <summary>Whether the button came up farther than the pick box from where the window began.</summary>
        private bool IsDrag(MouseEventArgs e)
        {
            double box = visualProperty.PickBoxSize;
            return Math.Abs(e.X - windowCorner.x) > box || Math.Abs(e.Y - windowCorner.y) > box;
        }

        #endregion

        #region Drawing

        /// <summary>Puts the selected entities in the list that the selected path draws.</summary>
        internal void ArrangeSelected()
        {
            for (int i = 0; i < addedObjects.Count; i++)
                if (addedObjects[i].IsSelect && !addedObjects[i].Frozen)
                    sceneRenderer.arrangeContext.Selected.Add(addedObjects[i]);
        }

        /// <summary>
        /// The entities of a frame. With a selection the unselected ones are drawn as they are
        /// (none while DrawSelectObjectOnly is on) and the selected ones after them, dashed; while
        /// RubberbandRect is on, the window being given from its corner to the mouse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawFrameObjects()
        {
            if (sceneRenderer.arrangeContext.Selected.Count == 0)
            {
                sceneRenderer.DrawObjects();
            }
            else
            {
                if (!flags[(int)DrawingState.DrawSelectObjectOnly])
                    sceneRenderer.DrawAll();
                renderer.DisableLight();
                renderer.BeginHighlight();
                sceneRenderer.DrawSelected();
                renderer.EndHighlight();
                renderer.EnableLight();
            }
            if (flags[(int)DrawingState.RubberbandRect] && windowTool != null)
                renderer.DrawPickWindow(windowCorner, new Point2D(mouseX, mouseY));
        }

        #endregion
    }
}
