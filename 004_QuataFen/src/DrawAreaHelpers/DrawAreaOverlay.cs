using QuataFen.Objects;

namespace DrawAreaHelpers
{
    /// <summary>The overlay of a renderer: it holds the drawing until it is released.</summary>
    public class DrawAreaOverlay
    {
        private sdDrawArea drawArea;

        public DrawAreaOverlay(sdDrawArea area)
        {
            drawArea = area;
        }

        public void Release()
        {
            drawArea = null;
        }
    }
}
