using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    /// <summary>
    /// One view of the drawing. mat is its model-view matrix (OpenGL column-major): the turn of
    /// the view and its pan, which brings the view centre to the origin. xMax and yMax are the half
    /// extents of the world window shown around that centre; a perspective view shows the same
    /// window on the plane through the centre, eyeDist in front of the eye.
    /// </summary>
    public class sdViewport
    {
        private ViewMode view;
        internal bool viewMoved;
        internal Point2D magnifierCentre;
        internal Point2D magnifierPosition;
        internal float magnifierCalibration;
        internal int magnifierSize;
        internal bool magnifierPlaced;

        /// <summary>
        /// A new view looks down on the XY plane (top view, orthographic) over a 200 by 200
        /// window around the origin.
        /// </summary>
        public sdViewport()
        {
            mat = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
            Projection = ProjType.Orthographic;
            View = ViewMode.TOP;
            xMax = 100;
            yMax = 100;
            nearplane = 1;
            farplane = 100000;
            eyeDist = 1000;
            frustum = new FrustumBounds();
        }

        public double eyeDist { get; set; }
        public double farplane { get; set; }

        /// <summary>
        /// The window this view is drawn in, in window pixels (y down): the current GL viewport.
        /// </summary>
        public void GetMaxMinWin(ref Point3D max, ref Point3D min)
        {
            int[] viewport = new int[4];
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            min = new Point3D(viewport[0], viewport[1], 0);
            max = new Point3D(viewport[0] + viewport[2], viewport[1] + viewport[3], 0);
        }

        /// <summary>
        /// Sets lr to a square frustum as wide as the larger half extent at eyeDist, and returns the
        /// clip-space scale that narrows it to the window an orthographic view shows: the half
        /// extents, the wider side following the aspect of the current GL viewport.
        /// </summary>
        public double[] GetOffsetMatrix()
        {
            int[] viewport = new int[4];
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            double halfWidth = xMax, halfHeight = yMax;
            if (viewport[2] > 0 && viewport[3] > 0)
            {
                double aspect = (double)viewport[2] / viewport[3];
                if (halfWidth / halfHeight < aspect)
                    halfWidth = halfHeight * aspect;
                else
                    halfHeight = halfWidth / aspect;
            }
            double radius = Math.Max(xMax, yMax);
            double side = radius * nearplane / eyeDist;
            frustum.left = -side;
            frustum.right = side;
            frustum.down = -side;
            frustum.up = side;
            return new double[] { radius / halfWidth, 0, 0, 0, 0, radius / halfHeight, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        public int MouseX { get; set; }
        public int CursorScaleX { get; set; }
        public int CursorY { get; set; }
        public FrustumBounds frustum { get; set; }
        public int MouseScaleX { get; set; }
        public int MouseY { get; set; }
        public int CursorScaleY { get; set; }
        public double[] mat { get; set; }
        public int CursorX { get; set; }
        public double nearplane { get; set; }
        public ProjType Projection { get; set; }
        public int MouseScaleY { get; set; }

        /// <summary>
        /// Zooms to the rectangle between two window pixels of the current frame: its centre
        /// becomes the view centre and its half sides the half extents. Two equal points only pan.
        /// </summary>
        public void ZoomWindow(Point2D corner, Point2D opposite)
        {
            Point3D a = ToViewPlane(corner);
            Point3D b = ToViewPlane(opposite);
            mat[12] -= (a.x + b.x) / 2;
            mat[13] -= (a.y + b.y) / 2;
            double halfWidth = Math.Abs(a.x - b.x) / 2, halfHeight = Math.Abs(a.y - b.y) / 2;
            if (halfWidth > 0 || halfHeight > 0)
            {
                xMax = halfWidth;
                yMax = halfHeight;
            }
        }

        /// <summary>
        /// Centres the view on the box between two corners and zooms so that its outline across
        /// the line of sight just fits. A box that is a single point only centres the view.
        /// </summary>
        public void ZoomExtents(Point3D corner, Point3D opposite)
        {
            Point3D min = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue);
            Point3D max = new Point3D(double.MinValue, double.MinValue, double.MinValue);
            sdMatrix toView = ViewMatrix();
            for (int i = 0; i < 8; i++)
            {
                Point3D p = new Point3D((i & 1) == 0 ? corner.x : opposite.x,
                    (i & 2) == 0 ? corner.y : opposite.y, (i & 4) == 0 ? corner.z : opposite.z);
                toView.TransFormPts(ref p);
                min = new Point3D(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Point3D(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            mat[12] -= (min.x + max.x) / 2;
            mat[13] -= (min.y + max.y) / 2;
            mat[14] -= (min.z + max.z) / 2;
            if (max.x > min.x || max.y > min.y)
            {
                xMax = (max.x - min.x) / 2;
                yMax = (max.y - min.y) / 2;
            }
        }

        public bool EnableMagnifierView { get; set; }
        public bool Fly { get; set; }

        /// <summary>
        /// The centre of the extents of the objects, or the view centre when they have none.
        /// </summary>
        public Point3D GetCenterPoint(List<sdBase> objects)
        {
            bool found = false;
            Point3D min = new Point3D(), max = new Point3D();
            foreach (sdBase obj in objects)
            {
                Point3D[] points = null;
                obj.GetForMakMinCalPts(ref points);
                if (points == null)
                    continue;
                foreach (Point3D p in points)
                {
                    if (!found)
                    {
                        min = max = p;
                        found = true;
                        continue;
                    }
                    min = new Point3D(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Point3D(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
            }
            return found ? min.midPoint(max) : ViewCentre();
        }

        /// <summary>
        /// Puts back a view kept earlier: its 16 matrix values, then, when kept with them, its
        /// half extents xMax and yMax.
        /// </summary>
        public void MultiMatrixView(double[] matrix)
        {
            mat = new double[16];
            Array.Copy(matrix, mat, 16);
            if (matrix.Length >= 18)
            {
                xMax = matrix[16];
                yMax = matrix[17];
            }
        }

        /// <summary>
        /// Whether the navigation under way has moved the view: cleared on the press, set by the
        /// drag and on release.
        /// </summary>
        public void SetViewMoved(bool moved)
        {
            viewMoved = moved;
        }

        /// <summary>
        /// The lower left corner of the magnifier in window pixels (y down); until it is set the
        /// magnifier is centred on the pixel it enlarges.
        /// </summary>
        public void SetMagnifierPos(Point2D position)
        {
            magnifierPosition = position;
            magnifierPlaced = true;
        }

        /// <summary>
        /// The pixel the magnifier enlarges, its calibration size (the side in window pixels of
        /// the square it shows) and its size in pixels.
        /// </summary>
        public void SetMagnifierScale(Point2D centre, float calibration, int size)
        {
            magnifierCentre = centre;
            magnifierCalibration = calibration;
            magnifierSize = size;
        }

        /// <summary>The lower left corner of the magnifier in window pixels (y down).</summary>
        internal Point2D MagnifierCorner()
        {
            if (magnifierPlaced)
                return magnifierPosition;
            return new Point2D(magnifierCentre.x - magnifierSize / 2.0, magnifierCentre.y + magnifierSize / 2.0);
        }

        /// <summary>
        /// The view the magnifier shows, from the frame's projection and viewport that GL holds:
        /// this view moved across the line of sight to the point under the magnifier's centre, its
        /// window the square of calibration pixels around it.
        /// </summary>
        internal sdViewport MagnifierView()
        {
            double half = magnifierCalibration / 2.0;
            Point3D centre = ToViewPlane(magnifierCentre);
            Point3D left = ToViewPlane(new Point2D(magnifierCentre.x - half, magnifierCentre.y));
            Point3D right = ToViewPlane(new Point2D(magnifierCentre.x + half, magnifierCentre.y));
            Point3D top = ToViewPlane(new Point2D(magnifierCentre.x, magnifierCentre.y - half));
            Point3D bottom = ToViewPlane(new Point2D(magnifierCentre.x, magnifierCentre.y + half));
            sdViewport magnifier = new sdViewport();
            magnifier.Projection = Projection;
            magnifier.view = view;
            magnifier.mat = (double[])mat.Clone();
            magnifier.mat[12] -= centre.x;
            magnifier.mat[13] -= centre.y;
            magnifier.xMax = Math.Abs(right.x - left.x) / 2;
            magnifier.yMax = Math.Abs(top.y - bottom.y) / 2;
            magnifier.nearplane = nearplane;
            magnifier.farplane = farplane;
            magnifier.eyeDist = eyeDist;
            return magnifier;
        }

        public bool SnapGrid { get; set; }

        /// <summary>
        /// A preset turns the view so that the screen shows: top +X right, +Y up; bottom +X right,
        /// -Y up; front +X right, +Z up; rear -X right, +Z up; left -Y right, +Z up; right +Y right,
        /// +Z up; the isometrics look from their corner down at 45 degrees with +Z up. The world
        /// point at the view centre and the zoom stay.
        /// </summary>
        public ViewMode View
        {
            get { return view; }
            set
            {
                Point3D centre = ViewCentre();
                Point3D right, up;
                switch (value)
                {
                    case ViewMode.BOTTOM:
                        right = new Point3D(1, 0, 0);
                        up = new Point3D(0, -1, 0);
                        break;
                    case ViewMode.FRONT:
                        right = new Point3D(1, 0, 0);
                        up = new Point3D(0, 0, 1);
                        break;
                    case ViewMode.REAR:
                        right = new Point3D(-1, 0, 0);
                        up = new Point3D(0, 0, 1);
                        break;
                    case ViewMode.LEFT:
                        right = new Point3D(0, -1, 0);
                        up = new Point3D(0, 0, 1);
                        break;
                    case ViewMode.RIGHT:
                        right = new Point3D(0, 1, 0);
                        up = new Point3D(0, 0, 1);
                        break;
                    case ViewMode.SWISOMETRIC:
                        IsometricAxes(-1, -1, out right, out up);
                        break;
                    case ViewMode.SEISOMETRIC:
                        IsometricAxes(1, -1, out right, out up);
                        break;
                    case ViewMode.NEISOMETRIC:
                        IsometricAxes(1, 1, out right, out up);
                        break;
                    case ViewMode.NWISOMETRIC:
                        IsometricAxes(-1, 1, out right, out up);
                        break;
                    default:
                        right = new Point3D(1, 0, 0);
                        up = new Point3D(0, 1, 0);
                        break;
                }
                Point3D toViewer = sdMath.CrossProduct(right, up);
                mat = new double[] {
                    right.x, up.x, toViewer.x, 0,
                    right.y, up.y, toViewer.y, 0,
                    right.z, up.z, toViewer.z, 0,
                    -sdMath.Dot(right, centre), -sdMath.Dot(up, centre), -sdMath.Dot(toViewer, centre), 1 };
                view = value;
            }
        }

        public double xMax { get; set; }
        public double yMax { get; set; }

        /// <summary>The world point in the view plane under a window pixel of the current frame.</summary>
        internal Point3D MapToWorld(Point2D window)
        {
            Point3D p = ToViewPlane(window);
            ViewMatrix().Inverse().TransFormPts(ref p);
            return p;
        }

        /// <summary>
        /// The point under a window pixel where the line of sight meets the view plane, in view
        /// coordinates (after mat), through the projection and viewport that GL holds.
        /// </summary>
        private Point3D ToViewPlane(Point2D window)
        {
            double[] projection = new double[16];
            int[] viewport = new int[4];
            Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projection);
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            double eye = Projection == ProjType.Perspective ? -eyeDist : 0;
            double[] clip = sdRender.Multiply(projection, new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, eye, 1 });
            Point3D near = sdRender.Unproject(clip, viewport, new Point3D(window.x, window.y, 0));
            Point3D far = sdRender.Unproject(clip, viewport, new Point3D(window.x, window.y, 1));
            return near + sdMath.Vector(far, near) * (near.z / (near.z - far.z));
        }

        private sdMatrix ViewMatrix()
        {
            sdMatrix matrix = new sdMatrix();
            sdMatrix.ArrayToMatrix(mat, matrix.mat);
            return matrix;
        }

        /// <summary>The world point that mat brings to the origin.</summary>
        private Point3D ViewCentre()
        {
            sdMatrix inverse = ViewMatrix().Inverse();
            return new Point3D(inverse.mat[0, 3], inverse.mat[1, 3], inverse.mat[2, 3]);
        }

        /// <summary>The screen axes of a view from the corner (sx, sy, 1), +Z showing up.</summary>
        private static void IsometricAxes(double sx, double sy, out Point3D right, out Point3D up)
        {
            Point3D toViewer = new Point3D(sx, sy, 1);
            toViewer.Normalize();
            right = new Point3D(-toViewer.y, toViewer.x, 0);
            right.Normalize();
            up = sdMath.CrossProduct(toViewer, right);
        }
    }
}
