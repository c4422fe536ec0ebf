using System;
using System.Collections.Generic;
using System.Collections;

namespace QuataFen.Objects.Collections
{
    public partial class sdBlocks
    {
        public void Add(sdBlock a0) { throw new NotImplementedException(); }
        public Hashtable agt { get; set; }
        public sdBlock ei1GSGVh4(string a0) { throw new NotImplementedException(); }
        public sdBlock Find(string a0) { throw new NotImplementedException(); }
        public sdBlock FindBlock(string a0) { throw new NotImplementedException(); }
        public Hashtable m_blocks { get; set; }
        public void PurgeElement(List<sdBase> a0, out ArrayList a1, out ArrayList a2) { throw new NotImplementedException(); }
    }
}
