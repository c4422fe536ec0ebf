using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using DxfOutput;

namespace QuataFen.Objects
{
    /// <summary>The textures of a drawing, in the order they were loaded.</summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdTextureManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdTextureManager()
        {
            LicenseManager.Validate(typeof(sdTextureManager));
            Items = new List<sdTextureItem>();
        }

        public List<sdTextureItem> Items { get; set; }

        /// <summary>Loads the picture file, a path relative to the working folder or full, as a new texture.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdTextureItem Add(string fileName)
        {
            sdTextureItem item = new sdTextureItem(fileName);
            Items.Add(item);
            return item;
        }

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
