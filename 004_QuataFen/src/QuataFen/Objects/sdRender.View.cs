using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        /// <summary>
        /// World point to window point through the model-view, projection and viewport that GL
        /// holds now, as gluProject: x to the right and y down from the top left of the viewport,
        /// as the control's pixels run, and z the depth from 0 (near) to 1 (far).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D ProjectPoint(Point3D world)
        {
            ReadMatrices();
            return Project(Multiply(projectionMatrix, modelMatrix), viewportRect, world);
        }

        /// <summary>The reverse of ProjectPoint, as gluUnProject.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D UnprojectPoint(Point3D window)
        {
            ReadMatrices();
            return Unproject(Multiply(projectionMatrix, modelMatrix), viewportRect, window);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D WorldToScreen(Point3D world)
        {
            return ProjectPoint(world);
        }

        /// <summary>
        /// Window point to world point; the cursor measures its sizes in pixels with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D ScreenToWorld(Point3D window)
        {
            return UnprojectPoint(window);
        }

        /// <summary>The window point of a world point in the given view.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D WorldToScreen(Point3D world, sdViewport view)
        {
            SetupView(view);
            return ProjectPoint(world);
        }

        /// <summary>
        /// Loads the projection and model-view of the view, as a frame sets them up, for the size
        /// of the current GL viewport, which stays where it is. A view that is none of the
        /// document's (the magnifier's) stands in for the active one meanwhile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupView(sdViewport view)
        {
            int[] viewport = new int[4];
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            int active = drawArea.viewIndex;
            sdViewport activeView = drawArea.viewports[active];
            int index = drawArea.viewports.IndexOf(view);
            if (index < 0)
                drawArea.viewports[active] = view;
            else
                drawArea.viewIndex = index;
            SetupViewport(viewport[2], viewport[3]);
            Gl.glViewport(viewport[0], viewport[1], viewport[2], viewport[3]);
            drawArea.viewports[active] = activeView;
            drawArea.viewIndex = active;
        }

        /// <summary>
        /// Draws the cursor in the view at a world point, lying in the screen plane.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawCursor(sdViewport view, Point3D point)
        {
            SetupView(view);
            double[] turn = (double[])view.mat.Clone();
            turn[12] = turn[13] = turn[14] = 0;
            sdMatrix rotation = new sdMatrix();
            sdMatrix.ArrayToMatrix(turn, rotation.mat);
            Gl.glPushMatrix();
            Gl.glTranslated(point.x, point.y, point.z);
            MultMatrix44(rotation.Inverse().mat);
            drawArea.MainCursor.DrawCursor(this);
            Gl.glPopMatrix();
        }

        /// <summary>
        /// Draws the cursor at a window pixel of the view, in pixel units.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawCursor(sdViewport view, Point2D point)
        {
            int[] viewport = new int[4];
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            Gl.glOrtho(0, viewport[2], viewport[3], 0, -1, 1);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            Gl.glTranslated(point.x, point.y, 0);
            drawArea.MainCursor.DrawCursor(this);
            Gl.glPopMatrix();
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPopMatrix();
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
        }

        private void ReadMatrices()
        {
            Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projectionMatrix);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelMatrix);
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewportRect);
        }

        /// <summary>The product a * b of two column-major 4x4 matrices.</summary>
        internal static double[] Multiply(double[] a, double[] b)
        {
            double[] product = new double[16];
            for (int col = 0; col < 4; col++)
                for (int row = 0; row < 4; row++)
                    for (int k = 0; k < 4; k++)
                        product[col * 4 + row] += a[k * 4 + row] * b[col * 4 + k];
            return product;
        }

        /// <summary>World point to window point through a column-major clip matrix.</summary>
        internal static Point3D Project(double[] clip, int[] viewport, Point3D world)
        {
            sdMatrix matrix = new sdMatrix();
            sdMatrix.ArrayToMatrix(clip, matrix.mat);
            Point3D ndc = Transform(matrix.mat, world);
            return new Point3D(viewport[0] + viewport[2] * (ndc.x + 1) / 2,
                viewport[1] + viewport[3] * (1 - ndc.y) / 2, (ndc.z + 1) / 2);
        }

        internal static Point3D Unproject(double[] clip, int[] viewport, Point3D window)
        {
            sdMatrix matrix = new sdMatrix();
            sdMatrix.ArrayToMatrix(clip, matrix.mat);
            Point3D ndc = new Point3D((window.x - viewport[0]) / viewport[2] * 2 - 1,
                1 - (window.y - viewport[1]) / viewport[3] * 2, window.z * 2 - 1);
            return Transform(matrix.Inverse().mat, ndc);
        }

        /// <summary>A point through a projective matrix, divided by w.</summary>
        private static Point3D Transform(double[,] m, Point3D p)
        {
            double w = m[3, 0] * p.x + m[3, 1] * p.y + m[3, 2] * p.z + m[3, 3];
            return new Point3D((m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3]) / w,
                (m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3]) / w,
                (m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3]) / w);
        }
    }
}
