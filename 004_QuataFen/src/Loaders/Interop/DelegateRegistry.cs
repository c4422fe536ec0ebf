using System;
using System.Collections.Generic;

namespace Loaders.Interop
{
    public static class DelegateRegistry
    {
        public static IntPtr LoadImage(string a0) { throw new NotImplementedException(); }
        public static IntPtr LoadResource(string a0) { throw new NotImplementedException(); }
        public static IntPtr LoadSound(string a0) { throw new NotImplementedException(); }
        public static IntPtr LoadStream(string a0) { throw new NotImplementedException(); }
        public static IntPtr LoadText(string a0) { throw new NotImplementedException(); }
    }
}
