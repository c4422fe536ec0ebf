using System;
using System.Collections.Generic;
using DxfOutput;
using System.IO;

namespace QuataFen.Objects
{
    public partial class sdTextureManager
    {
        public sdTextureItem Add(string a0) { throw new NotImplementedException(); }
        public List<sdTextureItem> Items { get; set; } = new List<sdTextureItem>();
        /// <summary>
        /// Writes an image definition object for each texture, owned by the dictionary under
        /// handle a2; nothing when there are no textures.
        /// </summary>
        internal void WriteDefinitions(StreamWriter a0, DxfWriteContext a1, int a2)
        {
            if (Items.Count == 0)
            {
                return;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes the dictionary of the image definitions under handle a2; nothing when there are
        /// no textures, as then WriteReport names no such dictionary.
        /// </summary>
        internal void WriteDictionary(StreamWriter a0, DxfWriteContext a1, int a2)
        {
            if (Items.Count == 0)
            {
                return;
            }
            throw new NotImplementedException();
        }
    }
}
