// Stand-in for the Tao Framework's GLU binding (Tao.OpenGl.Glu): called members only.
using System;

namespace Tao.OpenGl
{
    public static class Glu
    {
        public static int gluBuild2DMipmaps(int target, int internalFormat, int width, int height, int format, int type, IntPtr data) { return 0; }

        public static string gluErrorString(int error) { return error == 0 ? "no error" : "error " + error; }
    }
}
