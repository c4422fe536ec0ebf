using System;
using System.Collections.Generic;

namespace Primitives
{
    public partial class RenderEntity
    {
        public void AllocateObjects(uint a0) { throw new NotImplementedException(); }
        public string fileName { get; set; }
        public int GetErrorCode() { throw new NotImplementedException(); }
        public void GetMaterial(string a0, ref float a1, ref float a2, ref float a3, ref float a4, ref float a5, ref float a6) { throw new NotImplementedException(); }
        public IntPtr handle { get; set; }
    }
}
