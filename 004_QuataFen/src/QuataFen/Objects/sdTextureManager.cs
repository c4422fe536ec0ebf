using System;
using System.Collections.Generic;
using DxfOutput;
using System.IO;

namespace QuataFen.Objects
{
    public partial class sdTextureManager
    {
        public sdTextureItem Add(string a0) { throw new NotImplementedException(); }
        public List<sdTextureItem> Items { get; set; }
        internal void WriteDefinitions(StreamWriter a0, DxfWriteContext a1, int a2) { throw new NotImplementedException(); }
        internal void WriteDictionary(StreamWriter a0, DxfWriteContext a1, int a2) { throw new NotImplementedException(); }
    }
}
