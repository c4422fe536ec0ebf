/*
 * Renders the active view off screen into a 24-bit DIB section through a temporary WGL context and
 * returns the pixels as a System.Drawing image; it also holds the OpenGL helpers the renderer uses
 * for state setup and matrix-stack work. The two export methods follow one order: build the DIB
 * and a memory DC, select the bitmap, set a pixel format, create a context and make it current,
 * redraw on white with DrawPrint, then restore the previous context, free the GDI objects and
 * rebuild the screen context with CreateRenderContext and the saved background colour. The fields
 * memDc, imageContext, previousDc, previousContext, bitmapInfo and dibBits carry state between
 * those steps. InitializeOpenGl sets extensionSupported, which decides whether RenderToImage takes
 * this path at all.
 */
#region

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;
using Tao.Platform.Windows;

#endregion

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        #region Methods

        /// <summary>
        /// Builds an export image whose longer world extent is scaled to PrinterAtt.ImageWidth. For
        /// example, extents of 200 by 100 with ImageWidth 800 give a scale of 4 and an 800 by 400
        /// image. Returns null if the memory DC or the GL context cannot be created. On success the
        /// view matrix is restored and the screen context is rebuilt before the method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual Image RenderToImage(bool zoomWindow)
        {
            // When InitializeOpenGl found the extension, the whole job goes to RenderBoxImage and
            // none of the steps below run.
            if (extensionSupported)
            {
                return RenderBoxImage(null, drawArea.PrinterAtt.ImageWidth,
                    drawArea.PrinterAtt.ImageHeight, true);
            }

            double imageWidth, imageHeight;
            double extentX, extentY, largest, scale;
            // The view is fetched once; its mat is cloned before ZoomWindow changes it and is
            // reassigned after drawing.
            sdViewport view = drawArea.GetActiveView();
            var maxCorner = new Point3D(0d, 0d, 0d);
            var minCorner = new Point3D(0d, 0d, 0d);

            if (!zoomWindow)
            {
                // The viewport is set to the full requested image size before the corners are read
                // from the view.
                SetupViewport(drawArea.PrinterAtt.ImageWidth, drawArea.PrinterAtt.ImageHeight);
                view.GetMaxMinWin(ref maxCorner, ref minCorner);
                extentX = System.Math.Abs(minCorner.x - maxCorner.x);
                extentY = System.Math.Abs(minCorner.y - maxCorner.y);
                // NaN extents fall back to 400 units on that axis.
                if (double.IsNaN(extentX))
                {
                    extentX = 400d;
                }
                if (double.IsNaN(extentY))
                {
                    extentY = 400d;
                }
                largest = extentX > extentY ? extentX : extentY;
                // A zero extent on both axes falls back to the view's xMax and yMax as the far
                // corner, with the origin as the near corner. This gives the scale a nonzero
                // divisor whenever those bounds are nonzero.
                if (largest == 0d)
                {
                    extentX = drawArea.ActiveView.xMax;
                    extentY = drawArea.ActiveView.yMax;
                    minCorner = new Point3D(0d, 0d, 0d);
                    maxCorner = new Point3D(extentX, extentY, 0d);
                    largest = extentX > extentY ? extentX : extentY;
                }
                // Width is the fixed side. Extents of 300 by 600 with ImageWidth 900 give largest
                // 600, scale 1.5 and a 450 by 900 image, so a tall scene ends up taller than
                // ImageWidth.
                scale = drawArea.PrinterAtt.ImageWidth/largest;
                imageWidth = extentX*scale;
                imageHeight = extentY*scale;
            }
            else
            {
                // Zoom-window export: the extents come from the two picked screen points. If they
                // coincide, largest is 0 and the image falls to the minimum size below.
                extentX = System.Math.Abs(drawArea.lastPoint2D.x - drawArea.startPoint2D.x);
                extentY = System.Math.Abs(drawArea.lastPoint2D.y - drawArea.startPoint2D.y);
                largest = extentX > extentY ? extentX : extentY;
                scale = largest == 0d ? 0d : drawArea.PrinterAtt.ImageWidth/largest;
                imageWidth = extentX*scale;
                imageHeight = extentY*scale;
            }

            // Sizes under 0.01 become 2 pixels. A zero width here would turn the aspect ratio
            // below into a division by zero.
            double minimumSize = 0.01;
            if (System.Math.Abs(imageWidth) < minimumSize)
            {
                imageWidth = 2d;
            }
            if (System.Math.Abs(imageHeight) < minimumSize)
            {
                imageHeight = 2d;
            }

            // The casts truncate, so 450.9 becomes 450; the later SetupViewport and DrawPrint
            // calls use these same truncated sizes.
            var im = new Rectangle(0, 0, (int) imageWidth, (int) imageHeight);
            float aspectRatio = (float) im.Height/(float) im.Width;

            ClientSize = new Size(im.Width, im.Height);
            var bitmapSize = new Size(0, 0);

            // Fits the bitmap inside ClientSize at the rectangle's aspect ratio. It is limited by
            // width when the client area is taller than the ratio allows, and by height otherwise.
            if (ClientSize.Height > aspectRatio*ClientSize.Width)
            {
                bitmapSize.Width = ClientSize.Width;
                bitmapSize.Height = (int) (aspectRatio*ClientSize.Width);
            }
            else
            {
                bitmapSize.Width = (int) (ClientSize.Height/aspectRatio);
                bitmapSize.Height = ClientSize.Height;
            }

            // These fields form a Windows BITMAPINFOHEADER: 40 is the header size, with one plane,
            // 24 bits per pixel and compression 0 for uncompressed RGB. A positive Height makes a
            // bottom-up DIB.
            bitmapInfo = new BitmapInfo();
            bitmapInfo.Size = 40;
            bitmapInfo.Width = bitmapSize.Width;
            bitmapInfo.Height = bitmapSize.Height;
            bitmapInfo.Planes = 1;
            bitmapInfo.BitCount = 24;
            bitmapInfo.Compression = 0;
            bitmapInfo.SizeImage = bitmapSize.Width*bitmapSize.Height*3;

            // The host window's DC is only needed by CreateDIBSection and is released straight
            // after; the DIB outlives it.
            IntPtr hostDc = User.GetDC(drawArea.hostHandle);
            // create the bitmap
            IntPtr bitmap = CreateDIBSection(hostDc, bitmapInfo, 0,
                out dibBits, IntPtr.Zero, 0);

            User.ReleaseDC(drawArea.hostHandle, hostDc);
            // Creates a memory device context for the device

            memDc = CreateCompatibleDC(IntPtr.Zero);
            if (memDc == IntPtr.Zero)
            {
                Gdi.DeleteObject(bitmap);
                return null;
            }
            // Select the bitmap//
            Gdi.SelectObject(memDc, bitmap);

            // setup the pixel format for drawing
            SetupPixelFormat(memDc);

            // create an OpenGL rendering context
            imageContext = Wgl.wglCreateContext(memDc);
            // A failed context leaves the previous context untouched.
            if (imageContext == IntPtr.Zero)
            {
                DeleteDC(memDc);
                memDc = IntPtr.Zero;
                Gdi.DeleteObject(bitmap);
                return null;
            }
            // The current DC and context are captured before wglMakeCurrent so they can be made
            // current again after drawing.
            previousDc = Wgl.wglGetCurrentDC();
            previousContext = Wgl.wglGetCurrentContext();
            // make it the current.

            Wgl.wglMakeCurrent(memDc, imageContext);
            // get Image background color
            Color backColor = drawArea.GetBackColor();
            // Exports are drawn on white; the colour kept in backColor is put back after the
            // screen context is rebuilt.
            drawArea.SetBackColor(Color.White);

            // Initialize OpenGL. //
            InitializeOpenGl();
            // The scene is initialised and refreshed inside the new context, because GL objects
            // and state belong to the context they were made in.
            InitializeScene();
            drawArea.RefreshScene();

            // The clone keeps the camera matrix apart from the ZoomWindow calls below; it is
            // reassigned after DrawPrint.
            var savedMatrix = (double[]) view.mat.Clone();

            if (!zoomWindow)
            {
                // Unprojecting corner pairs at depth 0.5 gives the world lengths of the left edge
                // and the bottom edge; the longer one becomes PrintExtent.
                Point3D first = UnprojectPoint(new Point3D(minCorner.x, minCorner.y, 0.5));
                Point3D second = UnprojectPoint(new Point3D(minCorner.x, maxCorner.y, 0.5));
                double heightDistance = first.Distance(second);
                first = UnprojectPoint(new Point3D(minCorner.x, minCorner.y, 0.5));
                second = UnprojectPoint(new Point3D(maxCorner.x, minCorner.y, 0.5));
                double widthDistance = first.Distance(second);
                drawArea.PrinterAtt.PrintExtent = heightDistance > widthDistance
                    ? heightDistance
                    : widthDistance;

                // The projection, modelview and viewport are read after the viewport is resized,
                // so these fields describe the image rather than the screen.
                SetupViewport((int) imageWidth, (int) imageHeight);
                Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projectionMatrix);
                Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelMatrix);
                Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewportRect);
                // The corners are read again under the image viewport, and the view is zoomed to
                // fit them.
                view.GetMaxMinWin(ref maxCorner, ref minCorner);
                view.ZoomWindow(new Point2D(minCorner.x, minCorner.y),
                    new Point2D(maxCorner.x, maxCorner.y));
            }
            else
            {
                // The picked screen corners are unprojected while the previous viewport is still
                // in effect, giving their world positions and the PrintExtent between them.
                Point3D last = UnprojectPoint(new Point3D(drawArea.lastPoint2D.x,
                    drawArea.lastPoint2D.y, 0.5));
                Point3D start = UnprojectPoint(new Point3D(drawArea.startPoint2D.x,
                    drawArea.startPoint2D.y, 0.5));
                drawArea.PrinterAtt.PrintExtent = last.Distance(start);

                SetupViewport((int) imageWidth, (int) imageHeight);
                Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projectionMatrix);
                Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelMatrix);
                Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewportRect);

                // The world corners are projected back through the image matrices, so startPoint2D
                // and lastPoint2D now hold image coordinates. They are overwritten here and not
                // restored.
                Point3D lastOnImage = ProjectPoint(new Point3D(last.x, last.y, last.z));
                Point3D startOnImage = ProjectPoint(new Point3D(start.x, start.y, start.z));
                drawArea.lastPoint2D.x = lastOnImage.x;
                drawArea.lastPoint2D.y = lastOnImage.y;
                drawArea.startPoint2D.x = startOnImage.x;
                drawArea.startPoint2D.y = startOnImage.y;
                view.ZoomWindow(drawArea.lastPoint2D, drawArea.startPoint2D);
            }

            // Antialiasing is switched on only for this one DrawPrint call.
            isAntialiased = true;
            DrawPrint((int) imageWidth, (int) imageHeight, true);
            Gl.glFlush();
            isAntialiased = false;
            view.mat = savedMatrix;

            // The image context is unbound before it is deleted, and then the saved pair is made
            // current again.
            Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
            Wgl.wglDeleteContext(imageContext);
            // Revert to the previous context
            Wgl.wglMakeCurrent(previousDc, previousContext);

            Bitmap image = null;

            // A BMP copy is written to a path taken from the string table. The returned Bitmap
            // constructor scales the DIB to a height 5 pixels greater than the DIB's own height.
            if (bitmap != IntPtr.Zero)
            {
                SaveBitmap(bitmap, StringTable.StringTable.GetString(75498),
                    ImageFormat.Bmp);

                image = new Bitmap(Image.FromHbitmap(bitmap),
                                   Image.FromHbitmap(bitmap).Width,
                                   Image.FromHbitmap(bitmap).Height + 5);
            }
            // GL context handling comes first; only then are the DC and the DIB freed, and the
            // handle fields are zeroed so later checks see no live memory DC.
            ReleaseGlContext();

            DeleteDC(memDc);
            Gdi.DeleteObject(bitmap);
            memDc = IntPtr.Zero;
            previousDc = IntPtr.Zero;

            // A new screen context starts with default state, so the background, GL state and
            // scene are set up again, in the same order used for the image context.
            CreateRenderContext();
            drawArea.SetBackColor(backColor);
            // Initialize OpenGL
            InitializeOpenGl();
            InitializeScene();
            drawArea.RefreshScene();
            return image;
        }

        /// <summary>
        /// Loads the active view's projection and leaves GL in modelview mode. Orthographic views
        /// call SetOrthographicProjection; perspective views multiply the offset matrix, then apply
        /// the frustum. The modelview is identity followed by the view's mat, with perspective
        /// views also moving the eye back by eyeDist along negative z.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetupViewport(int width, int height)
        {
            sdViewport Viewport = drawArea.GetActiveView();
            Gl.glViewport(0, 0, width, height);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();

            if (Viewport.Projection == Constants.ProjType.Orthographic)
            {
                SetOrthographicProjection(width, height);
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                Gl.glLoadIdentity();
                Gl.glMultMatrixd(Viewport.mat);
            }
            else
            {
                // The offset matrix is multiplied before glFrustum, so it acts on clip-space
                // coordinates and shifts the projected image.
                double[] offsetMatrix = Viewport.GetOffsetMatrix();
                Gl.glMultMatrixd(offsetMatrix);
                Gl.glFrustum(Viewport.frustum.left, Viewport.frustum.right,
                    Viewport.frustum.down, Viewport.frustum.up, Viewport.nearplane,
                    Viewport.farplane);
                Gl.glMatrixMode(Gl.GL_MODELVIEW);
                Gl.glLoadIdentity();
                Gl.glTranslated(0d, 0d, -Viewport.eyeDist);
                Gl.glMultMatrixd(Viewport.mat);
            }
        }

        /// <summary>
        /// Runs the same off-screen pipeline at the size the caller gives, without fitting extents,
        /// changing the view matrix, antialiasing or saving a file. It returns null on a failed DC
        /// or context, and otherwise returns a copy of the DIB at its own size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual Image RenderImageSized(double width1, double height1,
                                                double sizeFrame)
        {
            var im = new Rectangle(0, 0, (int) width1, (int) height1);
            float aspectRatio = (float) im.Height/(float) im.Width;

            ClientSize = new Size(im.Width, im.Height);
            var bitmapSize = new Size(0, 0);

            if (ClientSize.Height > aspectRatio*ClientSize.Width)
            {
                bitmapSize.Width = ClientSize.Width;
                bitmapSize.Height = (int) (aspectRatio*ClientSize.Width);
            }
            else
            {
                bitmapSize.Width = (int) (ClientSize.Height/aspectRatio);
                bitmapSize.Height = ClientSize.Height;
            }

            bitmapInfo = new BitmapInfo();
            bitmapInfo.Size = 40;
            bitmapInfo.Width = bitmapSize.Width;
            bitmapInfo.Height = bitmapSize.Height;
            bitmapInfo.Planes = 1;
            bitmapInfo.BitCount = 24;
            bitmapInfo.Compression = 0;
            bitmapInfo.SizeImage = bitmapSize.Width*bitmapSize.Height*3;

            // The DC comes from ownerWindow here rather than from the draw area's host handle.
            IntPtr hostDc = User.GetDC(ownerWindow);
            // create the bitmap
            IntPtr bitmap = CreateDIBSection(hostDc, bitmapInfo, 0,
                out dibBits, IntPtr.Zero, 0);

            User.ReleaseDC(ownerWindow, hostDc);
            // Creates a memory device context for the device

            memDc = CreateCompatibleDC(IntPtr.Zero);
            if (memDc == IntPtr.Zero)
            {
                Gdi.DeleteObject(bitmap);
                return null;
            }
            // Select the bitmap//
            Gdi.SelectObject(memDc, bitmap);

            // setup the pixel format for drawing
            SetupPixelFormat(memDc);

            // create an OpenGL rendering context
            imageContext = Wgl.wglCreateContext(memDc);
            if (imageContext == IntPtr.Zero)
            {
                DeleteDC(memDc);
                memDc = IntPtr.Zero;
                Gdi.DeleteObject(bitmap);
                return null;
            }
            previousDc = Wgl.wglGetCurrentDC();
            previousContext = Wgl.wglGetCurrentContext();
            // make it the current.

            Wgl.wglMakeCurrent(memDc, imageContext);
            // get Image background color
            Color backColor = drawArea.GetBackColor();
            drawArea.SetBackColor(Color.White);

            // Initialize OpenGL. //
            InitializeOpenGl();
            InitializeScene();
            drawArea.RefreshScene();

            // No SetupViewport call comes before this draw; the viewport is whatever the scene
            // setup above left in place.
            DrawPrint((int) width1, (int) height1, true);
            Gl.glFlush();

            Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
            Wgl.wglDeleteContext(imageContext);
            // Revert to the previous context
            Wgl.wglMakeCurrent(previousDc, previousContext);

            Bitmap img = null;

            if (bitmap != IntPtr.Zero)
            {
                img = new Bitmap(Image.FromHbitmap(bitmap),
                                 Image.FromHbitmap(bitmap).Width,
                                 Image.FromHbitmap(bitmap).Height);
            }
            ReleaseGlContext();

            DeleteDC(memDc);
            Gdi.DeleteObject(bitmap);
            memDc = IntPtr.Zero;
            previousDc = IntPtr.Zero;

            CreateRenderContext();
            drawArea.SetBackColor(backColor);
            // Initialize OpenGL
            InitializeOpenGl();
            InitializeScene();
            drawArea.RefreshScene();
            return img;
        }

        /// <summary>
        /// Writes progress lines to the console, then creates five loader handles for the same DLL
        /// path in renderEntities slots 0 to 4. Each handle reserves 50 objects, and a material
        /// named in the string table is then read from the first handle into local coefficients.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializePrimitives(string DLLFile)
        {
            Console.WriteLine(
                StringTable.StringTable.GetString(75518), DLLFile);

            renderEntities[0] = new Loaders.Stream.StreamHandle(DLLFile);
            renderEntities[1] = new Loaders.Sound.SoundHandle(DLLFile);
            renderEntities[2] = new Loaders.Image.ImageHandle(DLLFile);
            renderEntities[3] = new Loaders.Resource.ResourceHandle(DLLFile);
            renderEntities[4] = new Loaders.Text.TextHandle(DLLFile);

            Console.WriteLine(
                StringTable.StringTable.GetString(75564));

            uint uiNumObjects = 50;
            renderEntities[0].AllocateObjects(uiNumObjects);
            renderEntities[1].AllocateObjects(uiNumObjects);
            renderEntities[2].AllocateObjects(uiNumObjects);
            renderEntities[3].AllocateObjects(uiNumObjects);
            renderEntities[4].AllocateObjects(uiNumObjects);

            Console.WriteLine(
                StringTable.StringTable.GetString(75606));

            float fUniversalAmbientCoefficient = 0.0f;
            float
                fUniversalDiffuseCoefficient = 0.0f;
            float
                fUniversalSpecularCoefficient = 0.0f;
            float
                fUniversalSpecularCoefficientExponent = 0.0f;
            float fUniversalDissolveFactor = 0.0f;
            float
                fUniversalOpticalDensity = 0.0f;
            renderEntities[0].GetMaterial(
                StringTable.StringTable.GetString(75658),
                ref fUniversalAmbientCoefficient,
                ref fUniversalDiffuseCoefficient,
                ref fUniversalSpecularCoefficient,
                ref
                    fUniversalSpecularCoefficientExponent,
                ref fUniversalDissolveFactor,
                ref fUniversalOpticalDensity);
        }

        /// <summary>
        /// Sets GL state for whichever context is current, so it must run after every context
        /// switch; both export methods call it once for the image context and once for the rebuilt
        /// screen context. Loading identity and reading the modelview gives the four matrix fields
        /// identity values when modelview is the current mode, as it is in a fresh context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitializeOpenGl()
        {
            SetPackAlignment();
            Gl.glClearStencil(0);
            SetClearColor(drawArea.GetBackColor());

            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glEnable(Gl.GL_NORMALIZE);
            // Generates one texture name into selectionBuffer and two into pickIds.
            Gl.glGenTextures(1, selectionBuffer);
            Gl.glGenTextures(2, pickIds);

            // The result stored here is what RenderToImage checks to choose between RenderBoxImage
            // and its own path.
            extensionSupported =
                Gl.IsExtensionSupported(
                    StringTable.StringTable.GetString(75676));

            Gl.glLoadIdentity();
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, inverseMatrix);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, cameraMatrix);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, matrixSnapshotThree);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, matrixSnapshotFour);

            navigationMode = Constants.ViewNavigation.NONE;

            // correct rendering of back-faces with odd normals
            Gl.glLightModeli(Gl.GL_LIGHT_MODEL_TWO_SIDE, 1);
            // With a local viewer, specular highlights are computed from the eye position rather
            // than from an infinitely distant viewer.
            Gl.glLightModeli(Gl.GL_LIGHT_MODEL_LOCAL_VIEWER, 1);

            Gl.glShadeModel(Gl.GL_SMOOTH);
            // setup per-vertex materials
            Gl.glEnable(Gl.GL_COLOR_MATERIAL);

            // LEQUAL lets geometry drawn again at the same depth pass the depth test.
            Gl.glDepthFunc(Gl.GL_LEQUAL);

            Gl.glHint(Gl.GL_PERSPECTIVE_CORRECTION_HINT, Gl.GL_NICEST);

            Gl.glEnable(Gl.GL_DEPTH_TEST);

            ReadGlInfo();
        }

        /// <summary>
        /// A w of 0 makes this a directional light shining along positive z. The position is
        /// transformed by the modelview matrix current at the time of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetLightDirection()
        {
            var position = new[]
                {
                    0f, 0f, 1f,
                    0f
                };
            Gl.glLightfv(Gl.GL_LIGHT0, Gl.GL_POSITION, position);
        }

        /// <summary>
        /// Copies the HBITMAP into a managed Bitmap and saves it in the given format; the HBITMAP
        /// stays with the caller, which deletes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SaveBitmap(IntPtr hBitmap, string fileName, ImageFormat format)
        {
            var bitmap = new Bitmap(Image.FromHbitmap(hBitmap),
                                    Image.FromHbitmap(hBitmap).Width,
                                    Image.FromHbitmap(hBitmap).Height);
            bitmap.Save(fileName, format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BeginPrimitive(int type)
        {
            Gl.glBegin(type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CopyPoint3(double[] origin, double[] VEC,
                                       float[] color, double[] Pflo)
        {
            double[] peren = new[]
                {
                    origin[0], origin[1], origin[2]
                };
            Pflo = peren;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndPrimitive()
        {
            Gl.glEnd();
        }

        /// <summary>
        /// Prints the GLU text for the error code and ends the process with exit code 1, so callers
        /// never regain control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExitOnGlError(int errCode)
        {
            Console.WriteLine(
                StringTable.StringTable.GetString(75730), Glu.gluErrorString(errCode));

            Environment.Exit(1);
        }

        /// <summary>
        /// Sets the current colour to white before the vertex. With GL_COLOR_MATERIAL enabled, this
        /// also sets the material. It must be called between BeginPrimitive and EndPrimitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DrawVertex(double[] vector)
        {
            Gl.glColor3f(1, 1, 1);
            Gl.glVertex3dv(vector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void CollectDisplayLists(ArrayList DisplayList,
                                                  ArrayList ShellList)
        {
        }

        /// <summary>
        /// Reads the vendor, version and renderer strings from the current context and sets
        /// RendererMatched when the lowercased vendor contains a string-table substring. The
        /// version string is split on one character and rebuilt from its first two tokens. A
        /// version with no separator throws on tokens[1], and the catch then substitutes a fixed
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void ReadGlInfo()
        {
            glVendor = Gl.glGetString(Gl.GL_VENDOR);
            glVersion = Gl.glGetString(Gl.GL_VERSION);
            glRenderer = Gl.glGetString(
                Gl.GL_RENDERER);

            if (glVendor.ToLower().Contains(StringTable.StringTable.GetString(75780)))
            {
                Diagnostics.GlStatus.RendererMatched = true;
            }

            try
            {
                string[] tokens =
                    glVersion.Split(
                        char.Parse(StringTable.StringTable.GetString(75794)));
                glVersion =
                    tokens[0] +
                    StringTable.StringTable.GetString(75800) +
                    tokens[1];
            }
            catch
            {
                glVersion = StringTable.StringTable.GetString(75806);
            }
        }

        /// <summary>
        /// Converts a two-dimensional matrix to GL's 16-element array with sdToglMatrix and
        /// multiplies it onto the current matrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void MultMatrix44(double[,] matrixUCS)
        {
            var glMatrix = new double[16];
            sdMatrix.sdToglMatrix(matrixUCS, glMatrix);
            Gl.glMultMatrixd(glMatrix);
        }

        /// <summary>
        /// Uses the sdToglMatrix9 conversion instead, then multiplies the result onto the current
        /// matrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void MultMatrixUCS(double[,] matrixUCS)
        {
            var glMatrix = new double[16];
            sdMatrix.sdToglMatrix9(matrixUCS, glMatrix);
            Gl.glMultMatrixd(glMatrix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void MultMatrix(double[] matrixUCS)
        {
            Gl.glMultMatrixd(matrixUCS);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void LoadIdentity()
        {
            Gl.glLoadIdentity();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Translate(double x, double y, double z)
        {
            Gl.glTranslated(x, y, z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Rotate(double angle, double x, double y, double z)
        {
            Gl.glRotated(angle, x, y, z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Scale(double x, double y, double z)
        {
            Gl.glScaled(x, y, z);
        }

        /// <summary>
        /// Always reads the modelview matrix, whatever matrix mode is current.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double[] GetCurrentMatrix()
        {
            double[] mat = new double[16];
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mat);
            return mat;
        }

        /// <summary>
        /// Rewrites mat as T(-M·c)·M, where c is the centre of the objects, so c maps to the origin
        /// and the rotation is kept. For example, a pure translation of (5,0,0) with c at (1,2,3)
        /// gives a mat1 translation of (6,2,3) and a result of T(-1,-2,-3). The current matrix is
        /// left equal to the result, and centerOfObjects is updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ComputeCenteredMatrix(sdDrawArea area, double[] mat)
        {
            var mat1 = new double[16];

            // The push and pop keep the helper computation of M·c from disturbing the current
            // matrix until the final reload.
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            centerOfObjects = area.GetCtrOfObjects();
            Gl.glMultMatrixd(mat);
            Gl.glTranslated(centerOfObjects.x, centerOfObjects.y, centerOfObjects.z);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mat1);
            Gl.glPopMatrix();
            Gl.glLoadIdentity();
            Gl.glTranslated(-mat1[12], -mat1[13], -mat1[14]);
            Gl.glMultMatrixd(mat);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mat);
        }

        /// <summary>
        /// Resets the current matrix and copies the modelview into mat, which yields identity when
        /// modelview is the current mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void LoadIdentityInto(double[] mat)
        {
            Gl.glLoadIdentity();
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mat);
        }

        /// <summary>
        /// The first read is overwritten. mat ends up holding the 180-degree turn about y, diag(-1,
        /// 1, -1, 1), and the current matrix stays rotated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void GetFlippedMatrix(double[] mat)
        {
            Gl.glLoadIdentity();
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mat);
            Gl.glRotatef(180, 0, 1, 0);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, mat);
        }

        #endregion
    }
}
