using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeScene()
        {
            SetLightDirection();
            Gl.glEnable(Gl.GL_LIGHT0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetClearColor(Color color)
        {
            Gl.glClearColor(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPackAlignment()
        {
            Gl.glPixelStorei(Gl.GL_PACK_ALIGNMENT, 1);
        }

        /// <summary>
        /// The pixel format of an off-screen device context: drawn to a bitmap with OpenGL
        /// (PFD_DRAW_TO_BITMAP | PFD_SUPPORT_OPENGL), RGBA.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupPixelFormat(IntPtr dc)
        {
            Gdi.PIXELFORMATDESCRIPTOR pfd = new Gdi.PIXELFORMATDESCRIPTOR();
            pfd.nSize = (short)Marshal.SizeOf(pfd);
            pfd.nVersion = 1;
            pfd.dwFlags = 8 | 32;
            pfd.iPixelType = 0;
            pfd.cColorBits = 24;
            pfd.cDepthBits = 32;
            int format = Gdi.ChoosePixelFormat(dc, ref pfd);
            Gdi.SetPixelFormat(dc, format, ref pfd);
        }

        /// <summary>
        /// One frame: the background, the view of the active viewport, the document's objects,
        /// the program's own drawing through OnDrawAfter, the magnifier over them while it is on,
        /// then the buffers are swapped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenderScene(int width, int height)
        {
            DrawBackground(width, height);
            DrawPrint(width, height, false);
            sdViewport view = drawArea.GetActiveView();
            if (view.EnableMagnifierView && view.magnifierSize > 0)
                DrawMagnifier(view, width, height);
            Gl.glFlush();
            Wgl.wglSwapBuffers(deviceContext);
        }

        /// <summary>
        /// The drawing at a size in pixels into the buffer drawn on, in the active view: cleared
        /// first when asked, the objects, then the program's drawing through OnDrawAfter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPrint(int width, int height, bool clear)
        {
            SetupViewport(width, height);
            ReadMatrices();
            frustumCuller.ExtractPlanes(projectionMatrix, modelMatrix);
            if (clear)
                Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
            drawArea.DrawFrameObjects();
            drawArea.RaiseDrawAfter();
        }

        /// <summary>
        /// Clears the buffer and fills it, unlit and without depth, with the draw area's background:
        /// the gradient from its top colour at the top to its bottom colour at the bottom.
        /// </summary>
        private void DrawBackground(int width, int height)
        {
            Color top = drawArea.BackgroundColor.TopColor, bottom = drawArea.BackgroundColor.BottomColor;
            Gl.glViewport(0, 0, width, height);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadIdentity();
            DisableLight();
            DisableDepthTest();
            Gl.glShadeModel(Gl.GL_SMOOTH);
            Gl.glBegin(Gl.GL_POLYGON);
            Gl.glColor3ub(bottom.R, bottom.G, bottom.B);
            Gl.glVertex3d(-1, -1, 0);
            Gl.glVertex3d(1, -1, 0);
            Gl.glColor3ub(top.R, top.G, top.B);
            Gl.glVertex3d(1, 1, 0);
            Gl.glVertex3d(-1, 1, 0);
            Gl.glEnd();
            EnableDepthTest();
            sdin_Render_SetShadeModel();
        }

        /// <summary>
        /// The magnifier: a square viewport of its size drawn over the frame, showing the drawing
        /// around its centre pixel enlarged. The frame's view is loaded again afterwards.
        /// </summary>
        private void DrawMagnifier(sdViewport view, int width, int height)
        {
            SetupViewport(width, height);
            sdViewport magnifier = view.MagnifierView();
            Point2D corner = view.MagnifierCorner();
            int x = (int)Math.Round(corner.x), y = height - (int)Math.Round(corner.y), size = view.magnifierSize;
            Gl.glEnable(Gl.GL_SCISSOR_TEST);
            Gl.glScissor(x, y, size, size);
            Gl.glViewport(x, y, size, size);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
            SetupView(magnifier);
            ReadMatrices();
            frustumCuller.ExtractPlanes(projectionMatrix, modelMatrix);
            drawArea.DrawFrameObjects();
            drawArea.RaiseDrawAfter();
            Gl.glDisable(Gl.GL_SCISSOR_TEST);
            SetupViewport(width, height);
            ReadMatrices();
        }

        /// <summary>
        /// The viewport's half extents xMax and yMax are the visible world rectangle; the wider
        /// side follows the window's aspect so that drawings are not stretched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOrthographicProjection(int width, int height)
        {
            sdViewport view = drawArea.GetActiveView();
            double halfWidth = view.xMax, halfHeight = view.yMax;
            if (width > 0 && height > 0)
            {
                double aspect = (double)width / height;
                if (halfWidth / halfHeight < aspect)
                    halfWidth = halfHeight * aspect;
                else
                    halfHeight = halfWidth / aspect;
            }
            Gl.glOrtho(-halfWidth, halfWidth, -halfHeight, halfHeight, -view.farplane, view.farplane);
        }
    }
}
