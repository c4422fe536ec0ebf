using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    /// <summary>
    /// A tool that works on the drawing scene alone, such as the zoom window's rubber-band
    /// rectangle: the document hands it the mouse while it is active and, once it reports
    /// itself complete, takes its result.
    /// </summary>
    public class DrawTool
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawTool(sdDrawArea scene)
        {
            DrawingScene = scene;
        }

        public sdDrawArea DrawingScene { get; set; }

        internal bool IsComplete { get; private set; }

        /// <summary>
        /// Starts the tool over (false) or marks what it did as complete (true); the scene is
        /// drawn again without the rubber band.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeDrawing(bool complete)
        {
            SetComplete(complete);
            DrawingScene.Disable(DrawingState.RubberbandRect);
            DrawingScene.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetComplete(bool complete)
        {
            IsComplete = complete;
        }

        /// <summary>The tool is left: the rubber band it drew ends.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void Cleanup()
        {
            DrawingScene.cursorState.Reset();
            DrawingScene.SetRubberbandMode(false);
        }

        /// <summary>The mouse in the control while the tool is active; a tool that takes none ignores it.</summary>
        internal virtual void MouseMove(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseUp(MouseEventArgs e)
        {
        }
    }
}
