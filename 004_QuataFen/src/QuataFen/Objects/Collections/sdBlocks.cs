using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's block definitions keyed by name; BlockTable and m_blocks are the same table. Names
    /// are compared without regard to case, as DXF does.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdBlocks
    {
        private sdDrawArea drawArea;
        private Hashtable blocks;

        public sdBlocks(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(sdBlocks));
            this.drawArea = drawArea;
            blocks = new Hashtable(StringComparer.OrdinalIgnoreCase);
        }

        public Hashtable m_blocks
        {
            get { return blocks; }
            set { blocks = value; }
        }

        public Hashtable BlockTable
        {
            get { return blocks; }
            set { blocks = value; }
        }

        /// <summary>
        /// Adds the block under its name; a block of the same name is replaced.
        /// </summary>
        public void Add(sdBlock block)
        {
            blocks[block.Name] = block;
        }

        public sdBlock Find(string name)
        {
            return blocks[name] as sdBlock;
        }

        public sdBlock FindBlock(string name)
        {
            return Find(name);
        }

        /// <summary>
        /// Sorts the blocks into those nothing inserts, which a purge removes, and those it keeps:
        /// blocks inserted among entities or in another block, the arrowheads of dimension
        /// styles, and the anonymous blocks, whose names start with *.
        /// </summary>
        public void PurgeElement(List<sdBase> entities, out ArrayList unused, out ArrayList used)
        {
            unused = new ArrayList();
            used = new ArrayList();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<sdBase> inserting = new List<sdBase>(entities);
            foreach (sdBlock block in blocks.Values)
                inserting.AddRange(block.Entities);
            foreach (sdBase entity in inserting)
            {
                sdInsert insert = entity as sdInsert;
                if (insert != null && insert.Block != null)
                    names.Add(insert.Block.Name);
            }
            foreach (sdDimStyle style in drawArea.DimStyles.GetStyleList())
            {
                if (!string.IsNullOrEmpty(style.ArrowBlock1))
                    names.Add(style.ArrowBlock1);
                if (!string.IsNullOrEmpty(style.ArrowBlock2))
                    names.Add(style.ArrowBlock2);
            }
            foreach (sdBlock block in blocks.Values)
                (names.Contains(block.Name) || block.Name.StartsWith("*", StringComparison.Ordinal) ? used : unused).Add(block);
        }
    }
}
