/*
 * Records a dimension with the names of the blocks meant for its two arrowheads, so the names can
 * be resolved against a drawing area's blocks later.
 */
using QuataFen.Objects;

namespace DimensionArrows
{
    class DeferredEntity
    {
        public string StartBlockName;
        public string EndBlockName;
        public sdDimBase Dimension;

        public DeferredEntity (string startBlockName, string endBlockName, sdDimBase dimension)
        {
            StartBlockName = "";
            EndBlockName = "";
            StartBlockName = startBlockName;
            EndBlockName = endBlockName;
            Dimension = dimension;
        }
        /// <summary>
        /// Each name is applied only if the block is found; otherwise that arrow block stays as it
        /// was.
        /// </summary>
        public void ResolveArrowBlocks(sdDrawArea oDrawArea)
        {
            sdBlock curBlock = oDrawArea.Blocks.FindBlock(StartBlockName);
            if (curBlock != null)
            {
                Dimension.ArrowBlock1 = curBlock.Name;
            }
            curBlock = oDrawArea.Blocks.FindBlock(EndBlockName);
            if (curBlock != null)
            {
                Dimension.ArrowBlock2 = curBlock.Name;
            }
        }
    }
}
