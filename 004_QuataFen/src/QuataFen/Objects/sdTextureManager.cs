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

        internal void WriteDefinitions(StreamWriter a0, DxfWriteContext a1, int a2) { throw new NotImplementedException(); }
        internal void WriteDictionary(StreamWriter a0, DxfWriteContext a1, int a2) { throw new NotImplementedException(); }
    }
}
