using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's block definitions keyed by name; agt and m_blocks are the same table. Names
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

        public Hashtable agt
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

        public sdBlock ei1GSGVh4(string name)
        {
            return Find(name);
        }

        public void PurgeElement(List<sdBase> a0, out ArrayList a1, out ArrayList a2) { throw new NotImplementedException(); }
    }
}
