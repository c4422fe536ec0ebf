// Stand-in for the Tao Framework's Windows platform binding (Tao.Platform.Windows): there is no
// gdi32, user32, kernel32 or opengl32 here. Called members only; device contexts, pixel formats
// and rendering contexts are handed out as counters, and every call succeeds.
using System;
using System.Threading;

namespace Tao.Platform.Windows
{
    public static class Gdi
    {
        public struct PIXELFORMATDESCRIPTOR
        {
            public short nSize;
            public int nVersion;
            public int dwFlags;
            public int iPixelType;
            public int cColorBits;
            public int cRedBits;
            public int cRedShift;
            public int cGreenBits;
            public int cGreenShift;
            public int cBlueBits;
            public int cBlueShift;
            public int cAlphaBits;
            public int cAlphaShift;
            public byte cAccumBits;
            public int cAccumRedBits;
            public int cAccumGreenBits;
            public int cAccumBlueBits;
            public int cAccumAlphaBits;
            public byte cDepthBits;
            public byte cStencilBits;
            public int cAuxBuffers;
            public int iLayerType;
            public int bReserved;
            public int dwLayerMask;
            public int dwVisibleMask;
            public int dwDamageMask;
        }

        public static int ChoosePixelFormat(IntPtr dc, ref PIXELFORMATDESCRIPTOR pfd) { return 1; }
        public static bool SetPixelFormat(IntPtr dc, int format, ref PIXELFORMATDESCRIPTOR pfd) { return true; }
        public static bool DeleteObject(IntPtr handle) { return true; }
        public static IntPtr SelectObject(IntPtr dc, IntPtr handle) { return handle; }
    }

    public static class User
    {
        private static int nextDc;

        public static IntPtr GetDC(IntPtr window) { return new IntPtr(Interlocked.Increment(ref nextDc)); }
        public static int ReleaseDC(IntPtr window, IntPtr dc) { return 1; }
    }

    public static class Kernel
    {
        public static bool SetProcessWorkingSetSize(IntPtr process, int minimum, int maximum) { return true; }
    }

    public static class Wgl
    {
        private static int nextContext;
        private static IntPtr currentContext, currentDc;

        public static bool IsExtensionSupported(string name) { return wglGetExtensionsStringEXT().Contains(name); }
        public static void ReloadFunctions() { }
        public static int wglChoosePixelFormat(IntPtr dc, ref Gdi.PIXELFORMATDESCRIPTOR pfd) { return 1; }

        public static bool wglChoosePixelFormatARB(IntPtr dc, int[] attributes, float[] floatAttributes, int maxFormats, int[] formats, int[] count)
        {
            formats[0] = 1;
            count[0] = 1;
            return true;
        }

        /// <summary>
        /// Returns 1 and leaves pfd as passed, whereas the real wglDescribePixelFormat fills the
        /// descriptor and returns the highest pixel format index.
        /// </summary>
        public static int wglDescribePixelFormat(IntPtr dc, int format, int size, ref Gdi.PIXELFORMATDESCRIPTOR pfd) { return 1; }
        public static IntPtr wglCreateContext(IntPtr dc) { return new IntPtr(Interlocked.Increment(ref nextContext)); }
        public static bool wglDeleteContext(IntPtr context) { return true; }
        public static IntPtr wglGetCurrentContext() { return currentContext; }
        public static IntPtr wglGetCurrentDC() { return currentDc; }
        public static string wglGetExtensionsStringEXT() { return "WGL_ARB_extensions_string WGL_ARB_create_context WGL_ARB_pixel_format"; }
        /// <summary>
        /// Always IntPtr.Zero, which the real wglGetProcAddress returns only for a function the
        /// driver does not export.
        /// </summary>
        public static IntPtr wglGetProcAddress(string name) { return IntPtr.Zero; }

        /// <summary>
        /// Keeps one current context and DC for the whole process, whereas in WGL the current
        /// context belongs to each thread.
        /// </summary>
        public static bool wglMakeCurrent(IntPtr dc, IntPtr context)
        {
            currentDc = dc;
            currentContext = context;
            return true;
        }

        public static bool wglSwapBuffers(IntPtr dc) { return true; }
        public static bool wglUseFontBitmaps(IntPtr dc, int first, int count, int listBase) { return true; }
    }
}
