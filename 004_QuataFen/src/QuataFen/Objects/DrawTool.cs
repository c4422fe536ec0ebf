using System;
using System.Windows.Forms;

namespace QuataFen.Objects
{
    /// <summary>
    /// A tool that takes the mouse of a drawing area, DrawingScene, until it is complete.
    /// </summary>
    public class DrawTool
    {
        private bool complete;

        public DrawTool(sdDrawArea area)
        {
            DrawingScene = area;
        }

        public sdDrawArea DrawingScene { get; set; }

        public void InitializeDrawing(bool a0) { throw new NotImplementedException(); }

        /// <summary>Whether the tool has all it asked for; whoever waits on it stops waiting.</summary>
        public void SetComplete(bool value)
        {
            complete = value;
        }

        internal bool IsComplete()
        {
            return complete;
        }

        internal virtual void Cleanup() { throw new NotImplementedException(); }
        internal virtual void MouseMove(MouseEventArgs e) { throw new NotImplementedException(); }
        internal virtual void OnMouseDown(MouseEventArgs e) { throw new NotImplementedException(); }
        internal virtual void OnMouseUp(MouseEventArgs e) { throw new NotImplementedException(); }
    }
}
