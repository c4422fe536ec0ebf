using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Removes from the tables what nothing in the drawing uses: dimension styles, blocks,
        /// layers, text styles and line types, as their PurgeElement sorts them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Purge()
        {
            ArrayList unused, used;
            dimStyles.PurgeElement(out unused, out used);
            foreach (sdDimStyle style in unused)
                dimStyles.DimStyleList.Remove(style);
            blocks.PurgeElement(addedObjects, out unused, out used);
            foreach (sdBlock block in unused)
                blocks.m_blocks.Remove(block.Name);
            layers.PurgeElement(out unused, out used);
            foreach (sdLayer layer in unused)
                layers.Layers.Remove(layer.Name);
            textStyles.PurgeElement(out unused, out used);
            foreach (sdTextStyle style in unused)
                textStyles.FontStyles.Remove(style);
            lineTypes.PurgeElement(out unused, out used);
            foreach (sdLineType lineType in unused)
                lineTypes.LineTypeList.Remove(lineType);
        }

        /// <summary>The document's entities and those of every block.</summary>
        internal List<sdBase> AllEntities()
        {
            List<sdBase> entities = new List<sdBase>(addedObjects);
            foreach (sdBlock block in blocks.m_blocks.Values)
                entities.AddRange(block.Entities);
            return entities;
        }
    }
}
