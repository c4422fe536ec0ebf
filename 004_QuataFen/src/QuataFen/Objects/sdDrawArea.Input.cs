/*
 * Routes the control's mouse events. Each handler first records the pointer, then updates the
 * button flags on a press or release, then passes the event on: to the window wait while
 * windowWait is set, otherwise to the active command, and to the built-in picking only when the
 * command does not take it and input is enabled. The listener fires last in every case.
 */
using System.Windows.Forms;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Mouse input from the control: the pointer state; then a window that GetWindowSelect
        /// waits for, or the active command, or with AutoInput on the control's own picking;
        /// then the listeners.
        /// </summary>
        internal void HandleMouseDown(MouseEventArgs e)
        {
            TrackMouse(e);
            // Only the pressed button is marked down, so holding two buttons records just the
            // latest one.
            isLeftDown = e.Button == MouseButtons.Left;
            isRightDown = e.Button == MouseButtons.Right;
            isMiddleDown = e.Button == MouseButtons.Middle;
            startPoint2D = new Point2D(e.X, e.Y);
            if (windowWait)
                WindowMouseDown(e);
            else if (!CommandMouseDown(e) && isInputEnabled)
                PickMouseDown(e);
            if (mouseDownHandler != null)
                mouseDownHandler();
        }

        internal void HandleMouseMove(MouseEventArgs e)
        {
            TrackMouse(e);
            if (windowWait)
                WindowMouseMove(e);
            else if (!CommandMouseMove(e) && isInputEnabled)
                PickMouseMove(e);
            if (mouseMoveHandler != null)
                mouseMoveHandler();
        }

        internal void HandleMouseUp(MouseEventArgs e)
        {
            TrackMouse(e);
            // A release clears all three flags, whichever button came up.
            isLeftDown = isRightDown = isMiddleDown = false;
            if (windowWait)
                WindowMouseUp(e);
            else if (!CommandMouseUp(e) && isInputEnabled)
                PickMouseUp(e);
            if (mouseUpHandler != null)
                mouseUpHandler();
        }

        /// <summary>
        /// Runs first in each handler, so the consumers and listeners read the current pointer.
        /// </summary>
        private void TrackMouse(MouseEventArgs e)
        {
            mouseArgs = e;
            mouseX = e.X;
            mouseY = e.Y;
        }
    }
}
