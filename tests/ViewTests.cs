/*
 * Tests how a document hosted on a control maps between world and window coordinates. Every test
 * goes through OnControl: inside the callback it sets a preset view, a projection or a zoom on the
 * active view and then calls Refresh. It then reads back window points, map points, the projection
 * matrix or the pixel size. The callback returns those values, so all asserts run after the
 * control is done.
 */
using System;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Tao.OpenGl;
using Xunit;

namespace QuataFen.Tests
{
    public class ViewTests
    {
        /// <summary>Runs check on the document of a control of the given size, shown and drawn.</summary>
        private static T OnControl<T>(int width, int height, Func<sdDocument, T> check)
        {
            // The control argument is dropped, so check sees only the document, and its result is
            // handed back out of Ui.OnControl.
            return Ui.OnControl(width, height, (control, doc) => check(doc));
        }

        /// <summary>
        /// Compares to six decimal places, which absorbs the floating-point noise of the projection
        /// round trip.
        /// </summary>
        private static void AssertPoint(double x, double y, double z, Point3D actual)
        {
            Assert.Equal(x, actual.x, 6);
            Assert.Equal(y, actual.y, 6);
            Assert.Equal(z, actual.z, 6);
        }

        // The default window is 200 units high, so in a control 200 pixels high a unit is a pixel.
        [Theory]
        [InlineData(ViewMode.TOP, 1, 0, 0, 10, 0)]
        [InlineData(ViewMode.TOP, 0, 1, 0, 0, -10)]
        [InlineData(ViewMode.FRONT, 1, 0, 0, 10, 0)]
        [InlineData(ViewMode.FRONT, 0, 0, 1, 0, -10)]
        [InlineData(ViewMode.RIGHT, 0, 1, 0, 10, 0)]
        [InlineData(ViewMode.RIGHT, 0, 0, 1, 0, -10)]
        [InlineData(ViewMode.REAR, -1, 0, 0, 10, 0)]
        [InlineData(ViewMode.REAR, 0, 0, 1, 0, -10)]
        [InlineData(ViewMode.LEFT, 0, -1, 0, 10, 0)]
        [InlineData(ViewMode.LEFT, 0, 0, 1, 0, -10)]
        [InlineData(ViewMode.BOTTOM, 1, 0, 0, 10, 0)]
        [InlineData(ViewMode.BOTTOM, 0, -1, 0, 0, -10)]
        public void APresetViewShowsAWorldAxisRightOrUp(ViewMode view, double x, double y, double z, double right, double down)
        {
            // Moving 10 units along the axis moves the window point 10 pixels, and window y grows
            // downward, so "up" shows as -10. For example, TOP with +y gives (0, -10).
            Point3D step = OnControl(400, 200, doc =>
            {
                doc.ActiveView.View = view;
                doc.Refresh();
                Point3D origin = doc.GetWindowPoint(new Point3D(0, 0, 0));
                Point3D end = doc.GetWindowPoint(new Point3D(10 * x, 10 * y, 10 * z));
                // Only the on-screen offset matters, so depth is dropped.
                return new Point3D(end.x - origin.x, end.y - origin.y, 0);
            });
            AssertPoint(right, down, 0, step);
        }

        /// <summary>
        /// GL matrices are column-major, so element 11 is the z-to-w term and element 15 the w-to-w
        /// term. A parallel projection keeps w at 1 (0, 1), while a frustum sets w to -z (-1, 0).
        /// </summary>
        [Theory]
        [InlineData(ProjType.Orthographic, 0, 1)]
        [InlineData(ProjType.Perspective, -1, 0)]
        public void TheFrameProjectsParallelOrThroughAFrustum(ProjType projection, double wFromZ, double wFromW)
        {
            double[] matrix = OnControl(400, 200, doc =>
            {
                doc.ActiveView.Projection = projection;
                doc.Refresh();
                double[] m = new double[16];
                // Read inside the callback, while the control and its drawing state still exist.
                Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, m);
                return m;
            });
            Assert.Equal(wFromZ, matrix[11], 9);
            Assert.Equal(wFromW, matrix[15], 9);
        }

        /// <summary>
        /// For the six axis presets the point has zero on the axis the view looks along (z for TOP
        /// and BOTTOM, y for FRONT and REAR, x for LEFT and RIGHT). This puts it in the view plane,
        /// so a 2D pixel can map back to it exactly.
        /// </summary>
        [Theory]
        [InlineData(ViewMode.TOP, ProjType.Orthographic, 30, -40, 0)]
        [InlineData(ViewMode.BOTTOM, ProjType.Orthographic, 30, -40, 0)]
        [InlineData(ViewMode.FRONT, ProjType.Orthographic, 30, 0, -40)]
        [InlineData(ViewMode.REAR, ProjType.Orthographic, 30, 0, -40)]
        [InlineData(ViewMode.LEFT, ProjType.Orthographic, 0, 30, -40)]
        [InlineData(ViewMode.RIGHT, ProjType.Orthographic, 0, 30, -40)]
        [InlineData(ViewMode.SWISOMETRIC, ProjType.Orthographic, 30, -30, 0)]
        [InlineData(ViewMode.TOP, ProjType.Perspective, 30, -40, 0)]
        [InlineData(ViewMode.FRONT, ProjType.Perspective, 30, 0, -40)]
        public void AWindowPointMapsBackToTheWorldPointInTheViewPlane(ViewMode view, ProjType projection, double x, double y, double z)
        {
            Point3D p = new Point3D(x, y, z);
            Point3D[] mapped = OnControl(400, 200, doc =>
            {
                doc.ActiveView.View = view;
                doc.ActiveView.Projection = projection;
                doc.Refresh();
                // Point2D drops the window depth, so GetMapPoint has to recover the point from the
                // pixel alone.
                Point3D before = doc.GetMapPoint(new Point2D(doc.GetWindowPoint(p)));
                // The zoom changes both scale and centre, so the round trip is checked again under
                // a second transform.
                doc.ActiveView.ZoomExtents(new Point3D(-10, -20, -5), new Point3D(10, 20, 5));
                doc.Refresh();
                Point3D after = doc.GetMapPoint(new Point2D(doc.GetWindowPoint(p)));
                return new[] { before, after };
            });
            AssertPoint(x, y, z, mapped[0]);
            AssertPoint(x, y, z, mapped[1]);
        }

        // The box is square: a wide control shows it from top to bottom, a tall one from side to side.
        [Theory]
        [InlineData(400, 200, 100, 200, 300, 0)]
        [InlineData(200, 400, 0, 300, 200, 100)]
        public void ZoomingToExtentsShowsExactlyThatBox(int width, int height, double minX, double minY, double maxX, double maxY)
        {
            // In a 400x200 control the 20-unit height fills 200 pixels at 10 per unit, and the
            // 200-pixel-wide box is centred. Corner (-10, 0) therefore lands at (100, 200) and
            // corner (10, 20) at (300, 0). The z=0 plane sits at window depth 0.5.
            Point3D[] corners = OnControl(width, height, doc =>
            {
                doc.ActiveView.ZoomExtents(new Point3D(-10, 0, 0), new Point3D(10, 20, 0));
                doc.Refresh();
                return new[] { doc.GetWindowPoint(new Point3D(-10, 0, 0)), doc.GetWindowPoint(new Point3D(10, 20, 0)) };
            });
            AssertPoint(minX, minY, 0.5, corners[0]);
            AssertPoint(maxX, maxY, 0.5, corners[1]);
        }

        [Fact]
        public void ZoomingToAWindowOfPixelsFillsTheControlWithIt()
        {
            // The pixel rectangle is half the control's width and half its height, so it has the
            // same aspect. Its world corners are taken before the zoom, so afterwards they must
            // land on (0, 0) and (400, 200).
            Point3D[] corners = OnControl(400, 200, doc =>
            {
                doc.Refresh();
                Point3D topLeft = doc.GetMapPoint(new Point2D(100, 50));
                Point3D bottomRight = doc.GetMapPoint(new Point2D(300, 150));
                doc.ActiveView.ZoomWindow(new Point2D(100, 50), new Point2D(300, 150));
                doc.Refresh();
                return new[] { doc.GetWindowPoint(topLeft), doc.GetWindowPoint(bottomRight) };
            });
            AssertPoint(0, 0, 0.5, corners[0]);
            AssertPoint(400, 200, 0.5, corners[1]);
        }

        // A unit is a pixel in the default window, a tenth of one once a box 20 units high fills 200 pixels.
        [Fact]
        public void ThePixelSizeIsTheWorldLengthOfAPixelAtTheZoom()
        {
            // 20 units over 200 pixels gives 0.1 units per pixel.
            double[] sizes = OnControl(400, 200, doc =>
            {
                doc.Refresh();
                double before = doc.GlobalVisualProperty.PixelSize;
                doc.ActiveView.ZoomExtents(new Point3D(-10, 0, 0), new Point3D(10, 20, 0));
                doc.Refresh();
                return new[] { before, doc.GlobalVisualProperty.PixelSize };
            });
            Assert.Equal(1, sizes[0], 6);
            Assert.Equal(0.1, sizes[1], 6);
        }

        [Fact]
        public void ZoomAllOnAnEmptyDrawingKeepsTheView()
        {
            // There is no Refresh after ZoomAll. The same world point must still land on the same
            // window point, depth included.
            Point3D[] points = OnControl(400, 200, doc =>
            {
                doc.Refresh();
                Point3D before = doc.GetWindowPoint(new Point3D(10, 20, 0));
                doc.ZoomAll();
                return new[] { before, doc.GetWindowPoint(new Point3D(10, 20, 0)) };
            });
            AssertPoint(points[0].x, points[0].y, points[0].z, points[1]);
        }
    }
}
