// Stand-in for the Tao Framework's OpenGL binding (Tao.OpenGl.Gl): there is no opengl32 here.
// Only the members the library calls. Drawing calls draw nothing; the matrix mode, the
// model-view and projection stacks and the viewport are kept, so that glGetDoublev and
// glGetIntegerv read back the real products of what the code set; GL_MAX_CLIP_PLANES reads 6,
// the least that OpenGL guarantees. In feedback mode (glRenderMode(GL_FEEDBACK)) the points, lines
// and polygons drawn are written to the feedback buffer as GL does, in window coordinates with the
// current colour, but unclipped.
// The shade model, the list base and the raster position
// (projected as glRasterPos does) are kept too; framebuffer objects are handed out as counters,
// and glReadPixels reads the colour the buffer was last cleared to, as nothing is drawn on it.
// Not GL: FeedbackNormals lists the normals given (glNormal3d) since feedback mode was switched on.
using System;
using System.Collections.Generic;

namespace Tao.OpenGl
{
    public static class Gl
    {
        public const int GL_DEPTH_BUFFER_BIT = 0x0100;
        public const int GL_COLOR_BUFFER_BIT = 0x4000;
        public const int GL_PACK_ALIGNMENT = 0x0D05;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_FLOAT = 0x1406;
        public const int GL_VERTEX_ARRAY = 0x8074;
        public const int GL_COLOR_ARRAY = 0x8076;
        public const int GL_POLYGON_STIPPLE = 0x0B42;
        public const int GL_QUADS = 0x0007;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_TEXTURE = 0x1702;
        public const int GL_DEPTH_COMPONENT = 0x1902;
        public const int GL_RGB8 = 0x8051;
        public const int GL_BGRA_EXT = 0x80E1;
        public const int GL_LEQUAL = 0x0203;
        public const int GL_DEPTH_TEST = 0x0B71;
        public const int GL_NORMALIZE = 0x0BA1;
        public const int GL_COLOR_MATERIAL = 0x0B57;
        public const int GL_VIEWPORT = 0x0BA2;
        public const int GL_MODELVIEW_MATRIX = 0x0BA6;
        public const int GL_PROJECTION_MATRIX = 0x0BA7;
        public const int GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_NICEST = 0x1102;
        public const int GL_POSITION = 0x1203;
        public const int GL_SMOOTH = 0x1D01;
        public const int GL_VENDOR = 0x1F00;
        public const int GL_RENDERER = 0x1F01;
        public const int GL_VERSION = 0x1F02;
        public const int GL_EXTENSIONS = 0x1F03;
        public const int GL_MODULATE = 0x2100;
        public const int GL_TEXTURE_ENV_MODE = 0x2200;
        public const int GL_TEXTURE_ENV = 0x2300;
        public const int GL_NEAREST = 0x2600;
        public const int GL_LINEAR = 0x2601;
        public const int GL_LINEAR_MIPMAP_NEAREST = 0x2701;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_LIGHT_MODEL_LOCAL_VIEWER = 0x0B51;
        public const int GL_LIGHT_MODEL_TWO_SIDE = 0x0B52;
        public const int GL_LIGHT0 = 0x4000;
        public const int GL_MULTISAMPLE = 0x809D;
        public const int GL_FALSE = 0;
        public const int GL_TRUE = 1;
        public const int GL_POINTS = 0x0000;
        public const int GL_LINES = 0x0001;
        public const int GL_LINE_LOOP = 0x0002;
        public const int GL_LINE_STRIP = 0x0003;
        public const int GL_LINE_STIPPLE = 0x0B24;
        public const int GL_POLYGON = 0x0009;
        public const int GL_RENDER = 0x1C00;
        public const int GL_FEEDBACK = 0x1C01;
        public const int GL_3D_COLOR = 0x0602;
        public const int GL_POINT_TOKEN = 0x0701;
        public const int GL_LINE_TOKEN = 0x0702;
        public const int GL_POLYGON_TOKEN = 0x0703;
        public const int GL_LINE_RESET_TOKEN = 0x0707;
        public const int GL_EQUAL = 0x0202;
        public const int GL_ALWAYS = 0x0207;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_FRONT = 0x0404;
        public const int GL_BACK = 0x0405;
        public const int GL_FRONT_AND_BACK = 0x0408;
        public const int GL_LIGHTING = 0x0B50;
        public const int GL_STENCIL_TEST = 0x0B90;
        public const int GL_BLEND = 0x0BE2;
        public const int GL_COLOR_LOGIC_OP = 0x0BF2;
        public const int GL_MAX_CLIP_PLANES = 0x0D32;
        public const int GL_XOR = 0x1506;
        public const int GL_AMBIENT_AND_DIFFUSE = 0x1602;
        public const int GL_FLAT = 0x1D00;
        public const int GL_KEEP = 0x1E00;
        public const int GL_REPLACE = 0x1E01;
        public const int GL_REPEAT = 0x2901;
        public const int GL_TEXTURE_WRAP_S = 0x2802;
        public const int GL_TEXTURE_WRAP_T = 0x2803;
        public const int GL_CLIP_PLANE0 = 0x3000;
        public const int GL_POLYGON_OFFSET_FILL = 0x8037;
        public const int GL_LIST_BASE = 0x0B32;
        public const int GL_SHADE_MODEL = 0x0B54;
        public const int GL_CURRENT_RASTER_POSITION = 0x0B07;
        public const int GL_SCISSOR_TEST = 0x0C11;
        public const int GL_RGBA8 = 0x8058;
        public const int GL_FRAMEBUFFER_EXT = 0x8D40;
        public const int GL_RENDERBUFFER_EXT = 0x8D41;
        public const int GL_COLOR_ATTACHMENT0_EXT = 0x8CE0;
        public const int GL_DEPTH_ATTACHMENT_EXT = 0x8D00;
        public const int GL_FRAMEBUFFER_COMPLETE_EXT = 0x8CD5;
        public static int GL_RGB = 0x1907;
        public static int GL_DEPTH_COMPONENT24 = 0x81A6;

        private static int matrixMode = GL_MODELVIEW;
        private static readonly Dictionary<int, Stack<double[]>> stacks = new Dictionary<int, Stack<double[]>>();
        private static readonly int[] viewport = new int[4];
        private const int MaxClipPlanes = 6;
        private static readonly HashSet<int> enabled = new HashSet<int>();
        private static int nextTexture = 1;
        private static int nextList = 1;
        private static readonly float[] color = { 1, 1, 1, 1 };
        private static int renderMode = GL_RENDER;
        private static float[] feedback;
        private static int feedbackCount;
        private static int primitive;
        private static readonly List<float[]> primitiveVertices = new List<float[]>();
        private static int nextFramebuffer = 1;
        private static int shadeModel = GL_SMOOTH;
        private static int listBase;
        private static readonly double[] rasterPosition = { 0, 0, 0, 1 };
        private static readonly float[] clearColor = new float[4];
        private static readonly byte[] bufferColor = new byte[4];
        public static readonly List<double[]> FeedbackNormals = new List<double[]>();

        private static Stack<double[]> Current
        {
            get
            {
                Stack<double[]> stack;
                if (!stacks.TryGetValue(matrixMode, out stack))
                {
                    stack = new Stack<double[]>();
                    stack.Push(Identity());
                    stacks[matrixMode] = stack;
                }
                return stack;
            }
        }

        private static double[] Identity()
        {
            return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        /// <summary>Multiplies the current matrix on the right by m (both column-major).</summary>
        private static void Multiply(double[] m)
        {
            double[] c = Current.Peek();
            double[] r = new double[16];
            for (int col = 0; col < 4; col++)
                for (int row = 0; row < 4; row++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++)
                        sum += c[k * 4 + row] * m[col * 4 + k];
                    r[col * 4 + row] = sum;
                }
            Array.Copy(r, c, 16);
        }

        public static void glMatrixMode(int mode) { matrixMode = mode; }
        public static void glLoadIdentity() { Array.Copy(Identity(), Current.Peek(), 16); }
        /// <summary>
        /// The stacks have no depth limit here, whereas GL's are bounded (at least 32 model-view
        /// and 2 projection matrices) and report GL_STACK_OVERFLOW.
        /// </summary>
        public static void glPushMatrix() { Current.Push((double[])Current.Peek().Clone()); }
        /// <summary>
        /// Popping the last matrix does nothing and reports nothing; GL also keeps that matrix but
        /// records GL_STACK_UNDERFLOW.
        /// </summary>
        public static void glPopMatrix() { if (Current.Count > 1) Current.Pop(); }
        public static void glMultMatrixd(double[] m) { Multiply(m); }

        public static void glTranslated(double x, double y, double z)
        {
            double[] m = Identity();
            m[12] = x; m[13] = y; m[14] = z;
            Multiply(m);
        }

        public static void glScaled(double x, double y, double z)
        {
            double[] m = Identity();
            m[0] = x; m[5] = y; m[10] = z;
            Multiply(m);
        }

        public static void glRotated(double angle, double x, double y, double z)
        {
            double len = Math.Sqrt(x * x + y * y + z * z);
            if (len == 0)
                return;
            x /= len; y /= len; z /= len;
            double a = angle * Math.PI / 180.0, c = Math.Cos(a), s = Math.Sin(a), t = 1 - c;
            Multiply(new double[] {
                t * x * x + c, t * x * y + s * z, t * x * z - s * y, 0,
                t * x * y - s * z, t * y * y + c, t * y * z + s * x, 0,
                t * x * z + s * y, t * y * z - s * x, t * z * z + c, 0,
                0, 0, 0, 1 });
        }

        public static void glRotatef(float angle, float x, float y, float z) { glRotated(angle, x, y, z); }

        public static void glFrustum(double left, double right, double bottom, double top, double near, double far)
        {
            Multiply(new double[] {
                2 * near / (right - left), 0, 0, 0,
                0, 2 * near / (top - bottom), 0, 0,
                (right + left) / (right - left), (top + bottom) / (top - bottom), -(far + near) / (far - near), -1,
                0, 0, -2 * far * near / (far - near), 0 });
        }

        public static void glOrtho(double left, double right, double bottom, double top, double near, double far)
        {
            Multiply(new double[] {
                2 / (right - left), 0, 0, 0,
                0, 2 / (top - bottom), 0, 0,
                0, 0, -2 / (far - near), 0,
                -(right + left) / (right - left), -(top + bottom) / (top - bottom), -(far + near) / (far - near), 1 });
        }

        public static void glViewport(int x, int y, int width, int height)
        {
            viewport[0] = x; viewport[1] = y; viewport[2] = width; viewport[3] = height;
        }

        public static void glGetDoublev(int name, double[] values)
        {
            if (name == GL_CURRENT_RASTER_POSITION)
            {
                Array.Copy(rasterPosition, values, 4);
                return;
            }
            // Any name other than the projection matrix and the raster position reads the
            // model-view matrix, whereas GL answers with that name's own state.
            int mode = name == GL_PROJECTION_MATRIX ? GL_PROJECTION : GL_MODELVIEW;
            int saved = matrixMode;
            matrixMode = mode;
            Array.Copy(Current.Peek(), values, 16);
            matrixMode = saved;
        }

        public static void glGetIntegerv(int name, int[] values)
        {
            // Names other than these four leave values unchanged, whereas GL fills them in.
            if (name == GL_VIEWPORT)
                Array.Copy(viewport, values, 4);
            else if (name == GL_MAX_CLIP_PLANES)
                values[0] = MaxClipPlanes;
            else if (name == GL_SHADE_MODEL)
                values[0] = shadeModel;
            else if (name == GL_LIST_BASE)
                values[0] = listBase;
        }

        public static string glGetString(int name)
        {
            // These are fixed strings, not a driver's, and GL_EXTENSIONS reads as empty.
            switch (name)
            {
                case GL_VENDOR: return "QuataFen stand-in";
                case GL_RENDERER: return "no renderer";
                case GL_VERSION: return "1.1";
                default: return "";
            }
        }

        /// <summary>
        /// Only GL_EXT_framebuffer_object counts as supported, whatever glGetString reports, and
        /// ReloadFunctions loads no entry points.
        /// </summary>
        public static bool IsExtensionSupported(string name) { return name == "GL_EXT_framebuffer_object"; }
        public static void ReloadFunctions() { }

        /// <summary>
        /// Every capability starts disabled, including those that GL enables by default, such as
        /// GL_MULTISAMPLE.
        /// </summary>
        public static void glEnable(int cap) { enabled.Add(cap); }
        public static void glDisable(int cap) { enabled.Remove(cap); }
        public static bool glIsEnabled(int cap) { return enabled.Contains(cap); }

        public static void glColor3f(float r, float g, float b) { color[0] = r; color[1] = g; color[2] = b; color[3] = 1; }
        public static void glColor3fv(float[] v) { glColor3f(v[0], v[1], v[2]); }
        public static void glColor4fv(float[] v) { glColor3f(v[0], v[1], v[2]); color[3] = v[3]; }
        public static void glColor3ub(byte r, byte g, byte b) { glColor3f(r / 255f, g / 255f, b / 255f); }

        /// <summary>
        /// Size and type are ignored: the array's own length bounds the writing, and each vertex
        /// goes out as GL_3D_COLOR lays it out, as x, y, z and RGBA, seven floats.
        /// </summary>
        public static void glFeedbackBuffer(int size, int type, float[] buffer) { feedback = buffer; }

        /// <summary>Switches the mode; leaving feedback mode answers how many values were written.</summary>
        public static int glRenderMode(int mode)
        {
            // Values past the end of the buffer are dropped and not counted, so an overflow
            // answers the buffer's length rather than the negative value GL returns.
            int written = renderMode == GL_FEEDBACK ? feedbackCount : 0;
            renderMode = mode;
            feedbackCount = 0;
            if (mode == GL_FEEDBACK)
                FeedbackNormals.Clear();
            return written;
        }

        public static void glBegin(int mode)
        {
            primitive = mode;
            primitiveVertices.Clear();
        }

        public static void glVertex3d(double x, double y, double z)
        {
            if (renderMode != GL_FEEDBACK)
                return;
            double[] p = { x, y, z, 1 };
            double[] modelView = stacks.ContainsKey(GL_MODELVIEW) ? stacks[GL_MODELVIEW].Peek() : Identity();
            double[] projection = stacks.ContainsKey(GL_PROJECTION) ? stacks[GL_PROJECTION].Peek() : Identity();
            double[] clip = Apply(projection, Apply(modelView, p));
            primitiveVertices.Add(new float[] {
                (float)(viewport[0] + viewport[2] * (clip[0] / clip[3] + 1) / 2),
                (float)(viewport[1] + viewport[3] * (clip[1] / clip[3] + 1) / 2),
                (float)((clip[2] / clip[3] + 1) / 2),
                color[0], color[1], color[2], color[3] });
        }

        public static void glVertex3dv(double[] v) { glVertex3d(v[0], v[1], v[2]); }

        public static void glEnd()
        {
            if (renderMode != GL_FEEDBACK)
                return;
            int count = primitiveVertices.Count;
            // Only these modes feed back; GL_QUADS and any other mode write nothing, whereas GL
            // would feed back their polygons.
            if (primitive == GL_POINTS)
            {
                for (int i = 0; i < count; i++)
                    Emit(GL_POINT_TOKEN, i);
            }
            else if (primitive == GL_LINES)
            {
                for (int i = 0; i + 1 < count; i += 2)
                    Emit(GL_LINE_RESET_TOKEN, i, i + 1);
            }
            else if (primitive == GL_LINE_STRIP || primitive == GL_LINE_LOOP)
            {
                for (int i = 0; i + 1 < count; i++)
                    Emit(i == 0 ? GL_LINE_RESET_TOKEN : GL_LINE_TOKEN, i, i + 1);
                if (primitive == GL_LINE_LOOP && count > 2)
                    Emit(GL_LINE_TOKEN, count - 1, 0);
            }
            else if (primitive == GL_POLYGON && count > 2)
            {
                Write(GL_POLYGON_TOKEN);
                Write(count);
                for (int i = 0; i < count; i++)
                    WriteVertex(i);
            }
        }

        private static double[] Apply(double[] m, double[] p)
        {
            double[] r = new double[4];
            for (int row = 0; row < 4; row++)
                for (int k = 0; k < 4; k++)
                    r[row] += m[k * 4 + row] * p[k];
            return r;
        }

        private static void Emit(int token, params int[] vertices)
        {
            Write(token);
            foreach (int i in vertices)
                WriteVertex(i);
        }

        private static void WriteVertex(int i)
        {
            foreach (float value in primitiveVertices[i])
                Write(value);
        }

        private static void Write(float value)
        {
            if (feedback != null && feedbackCount < feedback.Length)
                feedback[feedbackCount++] = value;
        }

        public static void glGenTextures(int n, int[] textures)
        {
            for (int i = 0; i < n; i++)
                textures[i] = nextTexture++;
        }

        public static void glGenTextures(int n, out int texture) { texture = nextTexture; nextTexture += n; }
        /// <summary>
        /// Nothing is freed, and since names only count up, none is ever handed out again.
        /// </summary>
        public static void glDeleteTextures(int n, int[] textures) { }

        public static void glClear(int mask)
        {
            // Depth and stencil clears have no effect.
            if ((mask & GL_COLOR_BUFFER_BIT) == 0)
                return;
            for (int i = 0; i < 4; i++)
                bufferColor[i] = (byte)Math.Round(Math.Max(0, Math.Min(1, clearColor[i])) * 255);
        }

        public static void glClearColor(float r, float g, float b, float a)
        {
            clearColor[0] = r; clearColor[1] = g; clearColor[2] = b; clearColor[3] = a;
        }

        public static void glPixelStorei(int name, int value) { }
        /// <summary>
        /// A range of 0 still returns the next name, whereas GL returns 0.
        /// </summary>
        public static int glGenLists(int range) { int first = nextList; nextList += range; return first; }
        /// <summary>The point through model-view, projection and viewport, as glRasterPos places it.</summary>
        public static void glRasterPos3d(double x, double y, double z)
        {
            double[] p = { x, y, z, 1 };
            p = Transform(stacks.ContainsKey(GL_MODELVIEW) ? stacks[GL_MODELVIEW].Peek() : Identity(), p);
            p = Transform(stacks.ContainsKey(GL_PROJECTION) ? stacks[GL_PROJECTION].Peek() : Identity(), p);
            // There is no clip test: the position is stored even outside the view, where GL would
            // mark it invalid.
            rasterPosition[0] = viewport[0] + viewport[2] * (p[0] / p[3] + 1) / 2;
            rasterPosition[1] = viewport[1] + viewport[3] * (p[1] / p[3] + 1) / 2;
            rasterPosition[2] = (p[2] / p[3] + 1) / 2;
            rasterPosition[3] = p[3];
        }

        private static double[] Transform(double[] m, double[] p)
        {
            double[] r = new double[4];
            for (int row = 0; row < 4; row++)
                for (int k = 0; k < 4; k++)
                    r[row] += m[k * 4 + row] * p[k];
            return r;
        }

        public static void glListBase(int value) { listBase = value; }
        /// <summary>
        /// Display lists are never recorded or run, so calling them draws and feeds back nothing.
        /// </summary>
        public static void glCallLists(int n, int type, byte[] lists) { }
        public static void glFlush() { }
        public static void glBindTexture(int target, int texture) { }
        public static void glTexCoord2dv(double[] v) { }
        public static void glClearStencil(int s) { }
        public static void glDepthFunc(int func) { }
        public static void glHint(int target, int mode) { }
        public static void glLightfv(int light, int name, float[] values) { }
        public static void glLightModeli(int name, int value) { }
        public static void glShadeModel(int mode) { shadeModel = mode; }
        public static void glTexEnvf(int target, int name, float value) { }
        public static void glTexImage2D(int target, int level, int internalFormat, int width, int height, int border, int format, int type, object pixels) { }
        public static void glTexParameteri(int target, int name, int value) { }
        public static void glNormal3d(double x, double y, double z)
        {
            if (renderMode == GL_FEEDBACK)
                FeedbackNormals.Add(new[] { x, y, z });
        }
        public static void glTexCoord2d(double s, double t) { }
        public static void glMaterialfv(int face, int name, float[] values) { }
        public static void glLineWidth(float width) { }
        public static void glLineStipple(int factor, short pattern) { }
        public static void glPointSize(float size) { }
        public static void glClipPlane(int plane, double[] equation) { }
        public static void glDrawBuffer(int mode) { }
        public static void glLogicOp(int opcode) { }
        public static void glBlendFunc(int source, int destination) { }
        public static void glDepthMask(int flag) { }
        public static void glColorMask(int red, int green, int blue, int alpha) { }
        public static void glStencilFunc(int func, int reference, int mask) { }
        public static void glStencilOp(int fail, int depthFail, int depthPass) { }
        public static void glFinish() { }
        public static void glPolygonOffset(float factor, float units) { }
        public static void glEnableClientState(int array) { }
        public static void glDisableClientState(int array) { }
        public static void glVertexPointer(int size, int type, int stride, float[] pointer) { }
        public static void glColorPointer(int size, int type, int stride, float[] pointer) { }
        public static void glDrawArrays(int mode, int first, int count) { }
        public static void glPolygonStipple(byte[] mask) { }
        public static void glScissor(int x, int y, int width, int height) { }
        public static void glGenFramebuffersEXT(int n, out int framebuffer) { framebuffer = nextFramebuffer; nextFramebuffer += n; }
        public static void glGenRenderbuffersEXT(int n, out int renderbuffer) { renderbuffer = nextFramebuffer; nextFramebuffer += n; }
        public static void glBindFramebufferEXT(int target, int framebuffer) { }
        public static void glBindRenderbufferEXT(int target, int renderbuffer) { }
        public static void glRenderbufferStorageEXT(int target, int internalFormat, int width, int height) { }
        public static void glFramebufferRenderbufferEXT(int target, int attachment, int renderbufferTarget, int renderbuffer) { }
        /// <summary>
        /// This answers complete whatever is attached, whereas the extension checks the
        /// attachments.
        /// </summary>
        public static int glCheckFramebufferStatusEXT(int target) { return GL_FRAMEBUFFER_COMPLETE_EXT; }
        public static void glDeleteFramebuffersEXT(int n, ref int framebuffer) { }
        public static void glDeleteRenderbuffersEXT(int n, ref int renderbuffer) { }

        /// <summary>Fills the pixels (GL_BGRA_EXT bytes, packed) with the colour last cleared to.</summary>
        public static void glReadPixels(int x, int y, int width, int height, int format, int type, IntPtr pixels)
        {
            // Format, type, x and y are ignored and each pixel gets four bytes; GL_PACK_ALIGNMENT,
            // set through an empty glPixelStorei, has no effect.
            byte[] row = new byte[width * 4];
            for (int i = 0; i < width; i++)
            {
                row[i * 4] = bufferColor[2];
                row[i * 4 + 1] = bufferColor[1];
                row[i * 4 + 2] = bufferColor[0];
                row[i * 4 + 3] = bufferColor[3];
            }
            for (int j = 0; j < height; j++)
                System.Runtime.InteropServices.Marshal.Copy(row, 0, pixels + j * row.Length, row.Length);
        }
    }
}
