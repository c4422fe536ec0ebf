// Stand-in for the native loader behind Loaders.Interop.DelegateRegistry, which is not available.
// No file is opened: each load answers a new handle of its own, never IntPtr.Zero.
using System;
using System.Threading;

namespace Loaders.Interop
{
    public static class DelegateRegistry
    {
        private static int lastHandle;

        public static IntPtr LoadImage(string fileName) { return NextHandle(); }

        public static IntPtr LoadResource(string fileName) { return NextHandle(); }

        public static IntPtr LoadSound(string fileName) { return NextHandle(); }

        public static IntPtr LoadStream(string fileName) { return NextHandle(); }

        public static IntPtr LoadText(string fileName) { return NextHandle(); }

        private static IntPtr NextHandle()
        {
            return new IntPtr(Interlocked.Increment(ref lastHandle));
        }
    }
}
