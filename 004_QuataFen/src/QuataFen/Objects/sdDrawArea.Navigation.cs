using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// View navigation by dragging in the control, and the history of views ZoomPrevious goes
    /// back through.
    /// </summary>
    public partial class sdDrawArea
    {
        /// <summary>
        /// A drag of the given navigation starts at the press: the view before it is kept in the
        /// history.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginNavigation(MouseEventArgs e, ViewNavigation mode)
        {
            PushViewHistory();
            navigation = mode;
            isNavigating = true;
            navigationPoint = new Point2D(e.X, e.Y);
        }

        /// <summary>
        /// The drag goes on to the cursor: a pan moves the drawing with the cursor; a rotation
        /// turns the view about Rotate3DCtr, a half turn for a drag across the control's height,
        /// about the screen's vertical axis for a sideways drag and its horizontal axis for an
        /// upward or downward one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Navigate(MouseEventArgs e, ViewNavigation mode)
        {
            if (!isNavigating)
                return;
            Point2D to = new Point2D(e.X, e.Y);
            if (mode == ViewNavigation.PAN)
                PanView(navigationPoint, to);
            else if (mode == ViewNavigation.ROTATE)
                OrbitView(navigationPoint, to);
            navigationPoint = to;
        }

        /// <summary>The drag ends at the release.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndNavigation(MouseEventArgs e, ViewNavigation mode)
        {
            Navigate(e, mode);
            isNavigating = false;
            navigation = ViewNavigation.NONE;
        }

        /// <summary>
        /// Keeps the active view in the history: its matrix followed by its half extents, which
        /// the view takes back from there.
        /// </summary>
        private void PushViewHistory()
        {
            double[] view = new double[18];
            Array.Copy(ActiveView.mat, view, 16);
            view[16] = ActiveView.xMax;
            view[17] = ActiveView.yMax;
            viewHistory.PushView(view);
        }

        private void PanView(Point2D from, Point2D to)
        {
            Point3D shift = sdMath.Vector(GetMapPoint(to), GetMapPoint(from));
            double[] m = ActiveView.mat;
            m[12] += m[0] * shift.x + m[4] * shift.y + m[8] * shift.z;
            m[13] += m[1] * shift.x + m[5] * shift.y + m[9] * shift.z;
            m[14] += m[2] * shift.x + m[6] * shift.y + m[10] * shift.z;
        }

        private void OrbitView(Point2D from, Point2D to)
        {
            double perPixel = Math.PI / Math.Max(1, host.ClientSize.Height);
            double side = (to.x - from.x) * perPixel, tilt = (to.y - from.y) * perPixel;
            double[] m = ActiveView.mat;
            Point3D c = Rotate3DCtr;
            // The centre in view coordinates, which the turn keeps in place.
            Point3D v = new Point3D(m[0] * c.x + m[4] * c.y + m[8] * c.z + m[12],
                m[1] * c.x + m[5] * c.y + m[9] * c.z + m[13],
                m[2] * c.x + m[6] * c.y + m[10] * c.z + m[14]);
            double cs = Math.Cos(side), ss = Math.Sin(side), ct = Math.Cos(tilt), st = Math.Sin(tilt);
            double[] aboutVertical = { cs, 0, -ss, 0, 0, 1, 0, 0, ss, 0, cs, 0, 0, 0, 0, 1 };
            double[] aboutHorizontal = { 1, 0, 0, 0, 0, ct, st, 0, 0, -st, ct, 0, 0, 0, 0, 1 };
            double[] toCentre = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, -v.x, -v.y, -v.z, 1 };
            double[] back = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, v.x, v.y, v.z, 1 };
            double[] turn = sdRender.Multiply(back, sdRender.Multiply(aboutHorizontal, sdRender.Multiply(aboutVertical, toCentre)));
            ActiveView.mat = sdRender.Multiply(turn, m);
        }
    }
}
