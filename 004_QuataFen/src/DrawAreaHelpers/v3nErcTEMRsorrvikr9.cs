using QuataFen.Objects;

namespace DrawAreaHelpers
{
    /// <summary>The overlay of a renderer: it holds the drawing until it is released.</summary>
    public class v3nErcTEMRsorrvikr9
    {
        private sdDrawArea drawArea;

        public v3nErcTEMRsorrvikr9(sdDrawArea area)
        {
            drawArea = area;
        }

        public void fwoWi6HAu()
        {
            drawArea = null;
        }
    }
}
