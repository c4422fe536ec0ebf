using System;
using System.Collections.Generic;
using System.Collections;

namespace QuataFen.Objects.Collections
{
    public partial class sdLayers
    {
        public sdLayer Add(string a0) { throw new NotImplementedException(); }
        public sdDrawArea DrawArea { get; set; }
        public sdLayer Find(string a0) { throw new NotImplementedException(); }
        public Hashtable Layers { get; set; }
        public void PurgeElement(out ArrayList a0, out ArrayList a1) { throw new NotImplementedException(); }
    }
}
