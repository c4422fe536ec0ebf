/*
 * Checks the geometry layer. It covers how sdMatrix composes, inverts, rotates about an axis,
 * converts to and from OpenGL arrays and builds coordinate frames, plus the plane, line, arc,
 * polygon, dash and point-list helpers in sdPlane, Line2D, Line3D, sdMath and Point3DList. Most
 * point checks go through Transformed, which runs a matrix over a copy of the point, and
 * AssertPoint, which compares each coordinate to nine decimal places. The expected numbers are
 * hand-worked cases, so each test is also a worked example of the convention it pins down, such as
 * call-order composition and the sign of rotation angles.
 */
using System;
using QuataFen.sdGeometry;
using Tao.OpenGl;
using Xunit;

namespace QuataFen.Tests
{
    public class GeometryTests
    {
        private static void AssertPoint(double x, double y, double z, Point3D p)
        {
            Assert.Equal(x, p.x, 9);
            Assert.Equal(y, p.y, 9);
            Assert.Equal(z, p.z, 9);
        }

        /// <summary>
        /// The point is a value parameter, so TransFormPts edits this method's copy, the caller's
        /// point stays as it was, and the moved copy is returned.
        /// </summary>
        private static Point3D Transformed(sdMatrix m, Point3D p)
        {
            m.TransFormPts(ref p);
            return p;
        }

        [Fact]
        public void StepsApplyInTheOrderTheyAreCalled()
        {
            sdMatrix m = new sdMatrix();
            m.Scale(2, 2, 2, new Point3D(0, 0, 0));
            m.Translate(1, 2, 3);
            // Scaling (1,1,1) by 2 about the origin gives (2,2,2), and the move then adds (1,2,3)
            // for (3,4,5). The other order would give (4,6,8), so each call applies after the ones
            // before it.
            AssertPoint(3, 4, 5, Transformed(m, new Point3D(1, 1, 1)));

            m.SetIdentity();
            // Scaling about (1,1,1) keeps that point fixed and multiplies offsets from it: (2,2,2)
            // is (1,1,1) away, so it lands at (1+2, 1+3, 1+4).
            m.Scale(2, 3, 4, new Point3D(1, 1, 1));
            AssertPoint(1, 1, 1, Transformed(m, new Point3D(1, 1, 1)));
            AssertPoint(3, 4, 5, Transformed(m, new Point3D(2, 2, 2)));
        }

        [Fact]
        public void PreMultiplyAppliesTheSecondMatrixFirstAndWritesIntoIt()
        {
            sdMatrix move = new sdMatrix();
            move.Translate(1, 0, 0);
            sdMatrix scale = new sdMatrix();
            scale.Scale(2, 2, 2, new Point3D(0, 0, 0));
            double[,] moveBefore = (double[,])move.mat.Clone();

            // The product applies scale.mat to a point first and move.mat after, and it is stored
            // in the second argument: (1,0,0) doubles to (2,0,0) and then moves to (3,0,0), while
            // move.mat keeps its earlier values.
            move.matrix4x4PreMultiply(move.mat, scale.mat);

            AssertPoint(3, 0, 0, Transformed(scale, new Point3D(1, 0, 0)));
            Assert.Equal(moveBefore, move.mat);
        }

        [Fact]
        public void InverseUndoesTheTransformAndLeavesTheMatrix()
        {
            sdMatrix m = new sdMatrix();
            m.Scale(2, 3, 0.5, new Point3D(1, 0, 0));
            m.Rotate(new Point3D(0, 1, 0), new Point3D(1, 2, 3), 37);
            m.Translate(-4, 5, 6);
            double[,] before = (double[,])m.mat.Clone();

            // Inverse returns a new matrix, and comparing m.mat with the clone taken before shows
            // m is left untouched.
            sdMatrix inverse = m.Inverse();

            AssertPoint(7, -2, 3, Transformed(inverse, Transformed(m, new Point3D(7, -2, 3))));
            Assert.Equal(before, m.mat);
            // Multiplying the inverse into m.mat must give the identity to nine places; this
            // overwrites m.mat, so it has to come after the other checks.
            m.matrix4x4PreMultiply(inverse.mat, m.mat);
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    Assert.Equal(r == c ? 1 : 0, m.mat[r, c], 9);
        }

        /// <summary>
        /// Each row is an axis from (ax,ay,az) to (bx,by,bz), an angle in degrees, a start point
        /// and its expected image. In row one the axis runs up +z through (1,1); (2,1,0) sits 1
        /// along x from it, and -90 turns it to 1 along y, giving (1,2,0). Row two shows +90
        /// turning the other way. Rows three and four turn a third of a turn about the diagonal,
        /// which sends x to y, and the shifted axis shifts the answer by (1,1,1), so the axis
        /// position matters as well as its direction.
        /// </summary>
        [Theory]
        // A negative angle turns counter-clockwise about p0 -> p1, as the DXF and hatch callers use it.
        [InlineData(1, 1, 0, 1, 1, 5, -90, 2, 1, 0, 1, 2, 0)]
        [InlineData(0, 0, 0, 0, 0, 1, 90, 1, 0, 0, 0, -1, 0)]
        [InlineData(0, 0, 0, 1, 1, 1, -120, 1, 0, 0, 0, 1, 0)]
        [InlineData(1, 1, 1, 2, 2, 2, -120, 2, 1, 1, 1, 2, 1)]
        public void RotateTurnsAboutTheAxisThroughTwoPoints(double ax, double ay, double az, double bx, double by, double bz,
            double angle, double px, double py, double pz, double ex, double ey, double ez)
        {
            sdMatrix m = new sdMatrix();
            m.Rotate(new Point3D(ax, ay, az), new Point3D(bx, by, bz), angle);
            AssertPoint(ex, ey, ez, Transformed(m, new Point3D(px, py, pz)));
        }

        [Fact]
        public void TransformOverloadsMoveOnlyTheFirstCountPoints()
        {
            sdMatrix m = new sdMatrix();
            m.Translate(10, 0, 0);
            Point3D[] array = { new Point3D(1, 0, 0), new Point3D(2, 0, 0), new Point3D(3, 0, 0) };
            Point3DList list = new Point3DList(array);

            // Only the first two array entries and the first list entry move by 10. The list was
            // built from the array before the move, yet list[1] stays 2, so the list holds its own
            // values and not the array's storage.
            m.TransFormPts(array, 2);
            m.TransFormPts(list, 1);

            Assert.Equal(new[] { 11.0, 12.0, 3.0 }, new[] { array[0].x, array[1].x, array[2].x });
            Assert.Equal(new[] { 11.0, 2.0, 3.0 }, new[] { list[0].x, list[1].x, list[2].x });
        }

        [Fact]
        public void OpenGlArraysAreColumnMajorAndAgreeWithGlRotate()
        {
            sdMatrix m = new sdMatrix();
            m.Rotate(new Point3D(0, 0, 0), new Point3D(1, 2, 3), -30);
            m.Translate(4, 5, 6);
            double[] ours = new double[16];
            // sdToglMatrix writes the 4×4 matrix as 16 doubles in OpenGL's column-major order,
            // which is why it can be compared entry by entry with glGetDoublev.
            sdMatrix.sdToglMatrix(m.mat, ours);

            double[] gl = new double[16];
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            // OpenGL multiplies each new call on the right, so the rotation given last is applied
            // to points first, matching Rotate before Translate on sdMatrix. Its +30 matches the
            // -30 given to Rotate, the opposite sign convention, and the push and pop keep the
            // current modelview matrix as it was.
            Gl.glTranslated(4, 5, 6);
            Gl.glRotated(30, 1, 2, 3);
            Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, gl);
            Gl.glPopMatrix();
            for (int i = 0; i < 16; i++)
                Assert.Equal(gl[i], ours[i], 9);

            sdMatrix back = new sdMatrix();
            // ArrayToMatrix reads the same layout back, and the round trip must reproduce m.mat
            // exactly.
            sdMatrix.ArrayToMatrix(ours, back.mat);
            Assert.Equal(m.mat, back.mat);
        }

        /// <summary>
        /// The rows agree with the DXF arbitrary-axis frame, where (1,2,3) maps to 1·Ax + 2·Ay +
        /// 3·N. For N (0,0,-1), Ax is (-1,0,0) and Ay is (0,1,0), giving (-1,2,-3). For N (1,0,0),
        /// Ax is (0,1,0) and Ay is (0,0,1), giving (3,1,2).
        /// </summary>
        [Theory]
        [InlineData(0, 0, 1, 1, 2, 3)]
        [InlineData(0, 0, -1, -1, 2, -3)]
        [InlineData(1, 0, 0, 3, 1, 2)]
        public void OcsMatrixMapsObjectToWorldCoordinates(double nx, double ny, double nz, double wx, double wy, double wz)
        {
            sdMatrix m = new sdMatrix();
            sdMath.GetOcsMatrix(new Point3D(nx, ny, nz), m);
            AssertPoint(wx, wy, wz, Transformed(m, new Point3D(1, 2, 3)));
        }

        [Fact]
        public void AxisFramesPutTheGivenAxisOnXOrY()
        {
            // The normal has length 2 and the direction leans out of the plane. The checks expect
            // the normal to become unit z and the direction to lose its z part and be normalised
            // to (h,h,0), with h = √0.5. GetMatrixAx puts that direction on x and GetMatrixAy puts
            // it on y, and each gives a right-handed frame.
            Point3D normal = new Point3D(0, 0, 2);
            Point3D direction = new Point3D(1, 1, 1);
            sdMatrix ax = new sdMatrix();
            sdMath.GetMatrixAx(normal, direction, ax);
            sdMatrix ay = new sdMatrix();
            sdMath.GetMatrixAy(normal, direction, ay);
            double h = Math.Sqrt(0.5);

            AssertPoint(h, h, 0, Transformed(ax, new Point3D(1, 0, 0)));
            AssertPoint(-h, h, 0, Transformed(ax, new Point3D(0, 1, 0)));
            AssertPoint(h, h, 0, Transformed(ay, new Point3D(0, 1, 0)));
            AssertPoint(h, -h, 0, Transformed(ay, new Point3D(1, 0, 0)));
            AssertPoint(0, 0, 1, Transformed(ay, new Point3D(0, 0, 1)));
        }

        [Fact]
        public void PlaneThroughThreePointsHasUnitNormalAndOffset()
        {
            sdPlane plane = new sdPlane();
            // The points run counter-clockwise seen from +z, so the edges (2,0,0) and (0,3,0)
            // cross to (0,0,6), which normalises to (0,0,1). D is -5 because 0·x + 0·y + 1·z + D
            // is zero on the plane z = 5.
            plane.Set(new Point3D(0, 0, 5), new Point3D(2, 0, 5), new Point3D(0, 3, 5));

            AssertPoint(0, 0, 1, plane.normal());
            Assert.Equal(-5, plane.D, 9);
            Point3D[] face = { new Point3D(0, 0, 5), new Point3D(2, 0, 5), new Point3D(0, 3, 5) };
            AssertPoint(0, 0, 1, sdMath.Face_Normal(face));
            // Given only a normal, the expected -5 is minus the dot product of the normal with
            // (7,8,5), the same as the plane's D.
            Assert.Equal(-5, sdMath.Distance_P_Plane(plane.normal(), new Point3D(7, 8, 5)), 9);
        }

        [Fact]
        public void LinesProjectAndOffsetPoints()
        {
            Line2D line = new Line2D(new Point2D(1, 1), new Point2D(5, 1));
            // GetParallel returns an offset of the given length square to the line, not a point on
            // the parallel: the direction (1,0) turned left gives (0,2), and turned right gives
            // (0,-2).
            Point2D left = line.GetParallel(2, true);
            Point2D right = line.GetParallel(2, false);
            Point2D foot = line.MapPointToLine(new Point2D(3, 7));
            Line3D line3 = new Line3D(new Point3D(0, 0, 0), new Point3D(2, 2, 0));

            Assert.Equal(new[] { 0.0, 2.0, 0.0, -2.0 }, new[] { left.x, left.y, right.x, right.y });
            Assert.Equal(new[] { 3.0, 1.0 }, new[] { foot.x, foot.y });
            // Along the segment (0,0,0)→(2,2,0), the point minus the start, dotted with (2,2,0),
            // gives -4; dividing by the squared length 8 gives -0.5, and the z of 9 off the line
            // plays no part. Equal ignores endpoint order but not a difference of 1 in z.
            Assert.Equal(-0.5, line3.GetIpos(new Point3D(-2, 0, 9)), 9);
            Assert.True(line3.Equal(new Line3D(new Point3D(2, 2, 0), new Point3D(0, 0, 0))));
            Assert.False(line3.Equal(new Line3D(new Point3D(0, 0, 0), new Point3D(2, 2, 1))));
        }

        [Theory]
        // Bulge 1 is a half circle; a positive bulge runs counter-clockwise from start to end,
        // a negative one is returned from end back to start. tan(22.5 degrees) is a quarter circle.
        [InlineData(2, 0, 1, 0, 0, 1, -1, 2, 0)]
        [InlineData(2, 0, -1, 2, 0, 1, 1, 0, 0)]
        [InlineData(1, 1, 0.41421356237309503, 0, 0, 0.70710678118654752, 0.29289321881345248, 1, 1)]
        public void ArcPointsFollowTheBulge(double endX, double endY, double bulge,
            double x0, double y0, double x1, double y1, double x2, double y2)
        {
            // Three points give the start, middle and end of the arc, all at z 4, and the included
            // angle is four times the arctangent of the bulge. Row three is a 90° arc about (0,1)
            // with radius 1, running counter-clockwise from 270° to 360°, so its middle at 315° is
            // (√0.5, 1 - √0.5).
            Point3D[] points = sdMath.CalculateArcEndPoints(new Point3D(0, 0, 4), new Point3D(endX, endY, 4), bulge, 3);
            Assert.Equal(3, points.Length);
            AssertPoint(x0, y0, 4, points[0]);
            AssertPoint(x1, y1, 4, points[1]);
            AssertPoint(x2, y2, 4, points[2]);
        }

        [Theory]
        [InlineData(1, 1, 1)]
        [InlineData(3, 1, 0)]
        [InlineData(2, 1, -1)]
        [InlineData(0, 0, -1)]
        public void PointIsClassifiedAgainstAnOutline(double x, double y, int expected)
        {
            // The fifth point lies outside the square, but the count 4 keeps it out of the test.
            // The rows show the result codes: 1 inside at (1,1), 0 outside at (3,1), and -1 on an
            // edge at (2,1) and at the corner (0,0).
            Point3D[] square = { new Point3D(0, 0, 0), new Point3D(2, 0, 0), new Point3D(2, 2, 0), new Point3D(0, 2, 0), new Point3D(9, 9, 0) };
            Assert.Equal(expected, sdMath.PointInPolygon(new Point3D(x, y, 0), square, 4));
        }

        /// <summary>
        /// Positive entries are dash lengths and negative ones are gaps, repeating from 0 to 10. So
        /// {2,-1} gives 0–2, 3–5 and 6–8, plus 9–10, which is cut at the segment end. A zero-length
        /// dash is a dot, so {0,-2.5} gives a start equal to its end every 2.5, both ends included.
        /// An empty pattern leaves the segment solid.
        /// </summary>
        [Theory]
        [InlineData(new[] { 2.0, -1.0 }, new[] { 0.0, 3, 6, 9 }, new[] { 2.0, 5, 8, 10 })]
        [InlineData(new[] { 0.0, -2.5 }, new[] { 0.0, 2.5, 5, 7.5, 10 }, new[] { 0.0, 2.5, 5, 7.5, 10 })]
        [InlineData(new double[0], new[] { 0.0 }, new[] { 10.0 })]
        public void DashPatternCutsASegment(double[] pattern, double[] startX, double[] endX)
        {
            Point3DList starts = new Point3DList();
            Point3DList ends = new Point3DList();
            sdMath.ApplyDashPattern(pattern, new[] { new Point3D(0, 0, 0), new Point3D(10, 0, 0) }, false, starts, ends);

            Assert.Equal(startX.Length, starts.Count);
            Assert.Equal(endX.Length, ends.Count);
            for (int i = 0; i < startX.Length; i++)
            {
                Assert.Equal(startX[i], starts[i].x, 9);
                Assert.Equal(endX[i], ends[i].x, 9);
            }
        }

        [Fact]
        public void PointsAreValuesSoSavedCopiesSurviveInPlaceEdits()
        {
            Point3DList list = new Point3DList();
            for (int i = 0; i < 40; i++)
                list.Add(new Point3D(i, 0, 1));
            Point3D saved = list[5];

            // _array exposes the backing store, so this edits element 5 in place, while saved,
            // being a copy, keeps z 1.
            list._array[5].z = 0;
            // RemoveAt shifts later elements down, so the edited point is now list[4], (5,0,0).
            list.RemoveAt(0);
            // Point3D.Zero hands out a copy, so setting x here leaves the shared value at 0, as
            // the last assertion checks.
            Point3D zero = Point3D.Zero;
            zero.x = 3;

            Assert.Equal(1, saved.z);
            Assert.Equal(new Point3D(5, 0, 0), list[4]);
            Assert.Equal(39, list.Count);
            Assert.Equal(0, Point3D.Zero.x);
        }
    }
}
