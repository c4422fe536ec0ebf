using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        /// <summary>An image of the drawing on white, as SaveImage(box, width, height, true).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Image SaveImage(sdBox box, int width, int height)
        {
            return SaveImage(box, width, height, true);
        }

        /// <summary>
        /// An image of the drawing of that size in pixels: in the active view, or fitted to the
        /// box when one is given; on white, or on the screen's background. It is drawn off the
        /// screen into a framebuffer object when GL has them, otherwise into a DIB section.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Image SaveImage(sdBox box, int width, int height, bool onWhite)
        {
            // supportsFramebufferObject holds the GL_EXT_framebuffer_object probe of CreateRenderContext.
            if (supportsFramebufferObject)
                return RenderBoxImage(box, width, height, onWhite);
            sdViewport view = drawArea.GetActiveView();
            double[] mat = (double[])view.mat.Clone();
            double xMax = view.xMax, yMax = view.yMax;
            if (box != null)
                view.ZoomExtents(box.min, box.max);
            Image image = RenderImageSized(width, height, 0);
            view.mat = mat;
            view.xMax = xMax;
            view.yMax = yMax;
            return image;
        }

        /// <summary>
        /// Draws the frame at the image's size into a framebuffer object and reads it back into
        /// a bitmap; the view, the background and the GL viewport are put back afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Image RenderBoxImage(sdBox box, int width, int height, bool onWhite)
        {
            sdViewport view = drawArea.GetActiveView();
            double[] mat = (double[])view.mat.Clone();
            double xMax = view.xMax, yMax = view.yMax;
            Color backColor = drawArea.GetBackColor();
            int[] screen = new int[4];
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, screen);
            if (box != null)
                view.ZoomExtents(box.min, box.max);
            if (onWhite)
                drawArea.SetBackColor(Color.White);
            SetClearColor(drawArea.GetBackColor());

            int framebuffer, colour, depth;
            Gl.glGenFramebuffersEXT(1, out framebuffer);
            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, framebuffer);
            Gl.glGenRenderbuffersEXT(1, out colour);
            Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, colour);
            Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, Gl.GL_RGBA8, width, height);
            Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, Gl.GL_RENDERBUFFER_EXT, colour);
            Gl.glGenRenderbuffersEXT(1, out depth);
            Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, depth);
            Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, Gl.GL_DEPTH_COMPONENT24, width, height);
            Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_RENDERBUFFER_EXT, depth);

            Bitmap image = null;
            if (Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT) == Gl.GL_FRAMEBUFFER_COMPLETE_EXT)
            {
                DrawPrint(width, height, true);
                Gl.glFinish();
                image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                Gl.glReadPixels(0, 0, width, height, Gl.GL_BGRA_EXT, Gl.GL_UNSIGNED_BYTE, data.Scan0);
                image.UnlockBits(data);
                // GL reads rows from the bottom up.
                image.RotateFlip(RotateFlipType.RotateNoneFlipY);
            }

            Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, 0);
            Gl.glDeleteRenderbuffersEXT(1, ref depth);
            Gl.glDeleteRenderbuffersEXT(1, ref colour);
            Gl.glDeleteFramebuffersEXT(1, ref framebuffer);
            view.mat = mat;
            view.xMax = xMax;
            view.yMax = yMax;
            drawArea.SetBackColor(backColor);
            SetClearColor(backColor);
            SetupViewport(screen[2], screen[3]);
            ReadMatrices();
            return image;
        }
    }
}
