using System.Windows.Forms;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>Mouse input from the control: the pointer state, then the listeners.</summary>
        internal void HandleMouseDown(MouseEventArgs e)
        {
            TrackMouse(e);
            isLeftDown = e.Button == MouseButtons.Left;
            isRightDown = e.Button == MouseButtons.Right;
            isMiddleDown = e.Button == MouseButtons.Middle;
            startPoint2D = new Point2D(e.X, e.Y);
            CommandMouseDown(e);
            if (mouseDownHandler != null)
                mouseDownHandler();
        }

        internal void HandleMouseMove(MouseEventArgs e)
        {
            TrackMouse(e);
            CommandMouseMove(e);
            if (mouseMoveHandler != null)
                mouseMoveHandler();
        }

        internal void HandleMouseUp(MouseEventArgs e)
        {
            TrackMouse(e);
            isLeftDown = isRightDown = isMiddleDown = false;
            CommandMouseUp(e);
            if (mouseUpHandler != null)
                mouseUpHandler();
        }

        private void TrackMouse(MouseEventArgs e)
        {
            mouseArgs = e;
            mouseX = e.X;
            mouseY = e.Y;
        }
    }
}
