/*
 * Checks the entities the Samples form adds and the geometry behind them. Named button handlers
 * are clicked through the test support helpers, then the test compares the document's entities,
 * their stored vertices, the points they generate for drawing and the document's bounding box with
 * worked values. Samples wraps each test in a licence scope and a running form, clicks the
 * handlers in the order given and passes the form and its document on. Several tests click nothing
 * and add entities straight to the document; one calls a static method with no form at all. Drawn,
 * AssertBox and AssertPoint are the shared checks, comparing to six decimals or within Tolerance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class CurveEntityTests
    {
        /// <summary>
        /// Largest distance, in drawing units, at which two points count as equal; the arc test
        /// also uses it as slack on angles in degrees.
        /// </summary>
        private const double Tolerance = 1e-6;

        /// <summary>Runs test on the document of the Samples form after clicking the handlers.</summary>
        private static void Samples(Action<Form, sdDocument> test, params string[] handlers)
        {
            // The licence scope covers the whole form run, and the using block releases it even
            // when an assertion inside throws.
            using (Licence.Granted())
            {
                // Handlers run in the order given, so tests that click two buttons find the first
                // button's entity at index 0 and the second's at index 1; the lambda returns 0
                // only to give Forms.Run a value to pass back.
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    foreach (string handler in handlers)
                        Forms.Click(form, handler);
                    test(form, Forms.Document(form));
                    return 0;
                });
            }
        }

        /// <summary>
        /// The array starts null and GetGeneratedPoints fills it through the ref parameter with the
        /// points the entity is drawn from.
        /// </summary>
        private static Point3D[] Drawn(sdBase entity)
        {
            Point3D[] points = null;
            entity.GetGeneratedPoints(ref points);
            return points;
        }

        /// <summary>
        /// Only x and y of the document's bounding box are compared, each to six decimal places; z
        /// is left unchecked.
        /// </summary>
        private static void AssertBox(sdDrawArea doc, double minX, double minY, double maxX, double maxY)
        {
            sdBox box = doc.GetBoundingBox();
            Assert.Equal(minX, box.min.x, 6);
            Assert.Equal(minY, box.min.y, 6);
            Assert.Equal(maxX, box.max.x, 6);
            Assert.Equal(maxY, box.max.y, 6);
        }

        /// <summary>
        /// Passes when p lies strictly within Tolerance of (x, y, z) in straight-line distance; the
        /// message prints both points so a failure shows which coordinate drifted.
        /// </summary>
        private static void AssertPoint(double x, double y, double z, Point3D p)
        {
            Assert.True(p.Distance(new Point3D(x, y, z)) < Tolerance, "expected (" + x + "," + y + "," + z + ") but was (" + p.x + "," + p.y + "," + p.z + ")");
        }

        [Fact]
        public void ArcButtonAddsARedArcFromZeroTo270DegreesAndZoomAllTakesItsExtents()
        {
            Samples((form, doc) =>
            {
                // Assert.Single fails unless the arc button added exactly one entity;
                // VertexList[0] is the centre (0, 10, 0) every drawn point is measured from below.
                sdArc arc = Assert.IsType<sdArc>(Assert.Single(doc.Entities));
                AssertPoint(0, 10, 0, arc.VertexList[0]);
                Assert.Equal(10, arc.Radius);
                Assert.Equal(0, arc.StartAngle);
                Assert.Equal(270, arc.EndAngle);
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), arc.LineColor.RGBColor.ToArgb());
                // The run of drawn points must hold exactly sdArc.PointCount points, each on the
                // radius-10 circle and within the 0 to 270 degree sweep.
                Point3D[] points = Drawn(arc);
                Assert.Equal(sdArc.PointCount, points.Length);
                foreach (Point3D p in points)
                {
                    Assert.Equal(10, p.Distance(new Point3D(0, 10, 0)), 6);
                    // Atan2 gives -180..180 degrees from the centre; negatives get 360 added, so
                    // the bottom point (0, 0) reads -90 and becomes 270, the arc's end, while a
                    // start point rounded just below 0 stays near 0 because of the Tolerance
                    // guard.
                    double angle = Math.Atan2(p.y - 10, p.x) * 180 / Math.PI;
                    if (angle < -Tolerance)
                        angle += 360;
                    Assert.InRange(angle, -Tolerance, 270 + Tolerance);
                }
                // Angle 0 is the centre plus (10, 0), which is (10, 10); angle 270 is the centre
                // plus (0, -10), which is (0, 0).
                AssertPoint(10, 10, 0, points[0]);
                AssertPoint(0, 0, 0, points[points.Length - 1]);
                // The sweep passes 90, 180 and 270 degrees, so the box is the whole circle's: x
                // -10..10 and y 0..20 around the centre (0, 10).
                AssertBox(doc, -10, 0, 10, 20);
                // The view holds x -10..10, y 0..20: the corners map into the control, and the
                // limiting side (y, the control being taller than wide or not) touches its edge.
                System.Drawing.Size size = Forms.Control(form).ClientSize;
                // GetWindowPoint maps world points to control pixels; the one-pixel slack on each
                // side allows for rounding at the control's edge.
                Point3D low = doc.GetWindowPoint(new Point3D(-10, 0, 0)), high = doc.GetWindowPoint(new Point3D(10, 20, 0));
                foreach (Point3D corner in new[] { low, high })
                {
                    Assert.InRange(corner.x, -1, size.Width + 1);
                    Assert.InRange(corner.y, -1, size.Height + 1);
                }
                // At least one span must come within two pixels of the control's size, so the box
                // is fitted to the window and not merely somewhere inside it.
                Assert.True(Math.Abs(low.y - high.y) > size.Height - 2 || Math.Abs(low.x - high.x) > size.Width - 2);
            }, "btArc_Click");
        }

        /// <summary>
        /// Each row pairs a handler with the type it adds and its x/y extents: the ray and
        /// construction line stop at 10 on x instead of running far along it, the point gives an
        /// empty box at the origin, and the lwpolyline's -0.5 is half the width 1 of its first
        /// section.
        /// </summary>
        [Theory]
        [InlineData("btCircle_Click", typeof(sdCircle), -10, -10, 10, 10)]
        [InlineData("btEllipse_Click", typeof(sdEllipse), -20, -10, 20, 10)]
        [InlineData("btLine_Click", typeof(sdLine), 0, 10, 10, 10)]
        [InlineData("btRay_Click", typeof(sdRay), 0, 0, 10, 0)]
        [InlineData("butConLine_Click", typeof(sdConstructionLine), 0, 0, 10, 0)]
        [InlineData("btPoint_Click", typeof(sdPoint), 0, 0, 0, 0)]
        [InlineData("btPolygon_Click", typeof(sdSolid), 0, 0, 10, 10)]
        [InlineData("bt3DFace_Click", typeof(sd3DFace), 0, 0, 10, 10)]
        [InlineData("btPolyline_Click", typeof(sdPolyline), 0, 0, 20, 10)]
        [InlineData("btLwpolyline_Click", typeof(sdLwPolyline), 0, -0.5, 10, 10)]
        public void EachButtonAddsOneEntityWithItsExtents(string handler, Type type, double minX, double minY, double maxX, double maxY)
        {
            Samples((form, doc) =>
            {
                Assert.IsType(type, Assert.Single(doc.Entities));
                AssertBox(doc, minX, minY, maxX, maxY);
            }, handler);
        }

        [Theory]
        [InlineData("btCircle_Click", 10, 10)]
        [InlineData("btEllipse_Click", 20, 10)]
        public void CirclesAndEllipsesAreDrawnClosedOnTheirCurve(string handler, double xRadius, double yRadius)
        {
            Samples((form, doc) =>
            {
                // Only one handler runs, so the curve is the first and only entity.
                Point3D[] points = Drawn(doc.Entities[0]);
                // At least 32 points are required, so the closing-distance check below is measured
                // against a curve that is not coarsely drawn.
                Assert.True(points.Length >= 32);
                foreach (Point3D p in points)
                    Assert.Equal(1, p.x * p.x / (xRadius * xRadius) + p.y * p.y / (yRadius * yRadius), 6);
                // First and last points must be closer than a sixteenth of the x circumference,
                // about 3.93 for radius 10 and 7.85 for 20, which rules out a run that stops
                // partway round.
                Assert.True(points[0].Distance(points[points.Length - 1]) < 2 * Math.PI * xRadius / 16, "the run of points goes round the whole curve");
            }, handler);
        }

        [Fact]
        public void LineButtonMovesTheLineUpBy10()
        {
            Samples((form, doc) =>
            {
                // The line has exactly two vertices, both at y 10, matching the 0..10 by 10..10
                // extents in the theory above.
                sdLine line = (sdLine)doc.Entities[0];
                Assert.Equal(2, line.VertexList.Count);
                AssertPoint(0, 10, 0, line.VertexList[0]);
                AssertPoint(10, 10, 0, line.VertexList[1]);
            }, "btLine_Click");
        }

        [Theory]
        [InlineData("btRay_Click", false)]
        [InlineData("butConLine_Click", true)]
        public void RaysAndConstructionLinesAreDrawnFarAlongXFromTheOrigin(string handler, bool bothWays)
        {
            Samples((form, doc) =>
            {
                // Every drawn point must lie on the x axis; both entities must reach past 100000
                // in x, only the construction line must also reach below -100000, and the ray's
                // least x stays at its origin 0.
                Point3D[] points = Drawn(doc.Entities[0]);
                double min = double.MaxValue, max = double.MinValue;
                foreach (Point3D p in points)
                {
                    Assert.Equal(0, p.y, 9);
                    min = Math.Min(min, p.x);
                    max = Math.Max(max, p.x);
                }
                Assert.True(max > 1e5);
                if (bothWays)
                    Assert.True(min < -1e5);
                else
                    Assert.Equal(0, min, 9);
            }, handler);
        }

        [Fact]
        public void PointButtonTakesTheActiveSizeAndStyle()
        {
            Samples((form, doc) =>
            {
                // The point sits at the origin and carries PointSize 10 and PointStyle 2 as set
                // when the button created it.
                sdPoint point = (sdPoint)doc.Entities[0];
                AssertPoint(0, 0, 0, point.VertexList[0]);
                Assert.Equal(10, point.PointSize);
                Assert.Equal(2, point.PointStyle);
            }, "btPoint_Click");
        }

        [Fact]
        public void PolygonAndFaceButtonsKeepTheirCorners()
        {
            Samples((form, doc) =>
            {
                // Polygon ran before face, so index 0 is the sdSolid with three corners and index
                // 1 the sd3DFace with four.
                sdSolid solid = (sdSolid)doc.Entities[0];
                Assert.Equal(new[] { new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0) }, solid.VertexList.ToArray());
                sd3DFace face = (sd3DFace)doc.Entities[1];
                Assert.Equal(new[] { new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0), new Point3D(0, 10, 0) }, face.VertexList.ToArray());
                // The face's corners run counter-clockwise in the x-y plane seen from +z, so its
                // normal is (0, 0, 1).
                AssertPoint(0, 0, 1, face.FaceNormal());
            }, "btPolygon_Click", "bt3DFace_Click");
        }

        [Fact]
        public void PolylineButtonsGiveThreeVerticesAndAClosedWideLwPolyline()
        {
            Samples((form, doc) =>
            {
                // The lwpolyline is closed with three vertices, so it has three segments, the
                // closing one included.
                Assert.Equal(3, ((sdPolyline)doc.Entities[0]).VertexList.Count);
                sdLwPolyline lw = (sdLwPolyline)doc.Entities[1];
                Assert.Equal(3, lw.VertexList.Count);
                Assert.True(lw.Closed);
                Assert.Equal(1, lw.LineSections[0].StartWidth);
                Assert.Equal(1, lw.LineSections[0].EndWidth);
                // The first segment is a band one wide; the other two, the closing one included,
                // are centre lines.
                Assert.Equal(4, lw.JoinOrFilletPoints.Count);
                // The fourth entry of allpointList is back at the first vertex (0, 0, 0), closing
                // the run of three vertices.
                Assert.Equal(4, lw.allpointList.Count);
                AssertPoint(0, 0, 0, lw.allpointList[3]);
            }, "btPolyline_Click", "btLwpolyline_Click");
        }

        [Fact]
        public void ClearLeavesNoEntityAndKeepsTheViewOfZoomAll()
        {
            Samples((form, doc) =>
            {
                // Clone takes a copy, so the comparison below sees the matrix from before the
                // clear even if the view changes its own array in place.
                double[] view = (double[])doc.ActiveView.mat.Clone();
                double xMax = doc.ActiveView.xMax, yMax = doc.ActiveView.yMax;
                // The circle and zoom-all handlers ran first, so the view is fitted to a drawing;
                // clearing must empty the entities yet leave the view matrix and its x and y
                // extents as they were.
                Forms.Click(form, "btClear_Click");
                Assert.Empty(doc.Entities);
                Assert.Equal(view, doc.ActiveView.mat);
                Assert.Equal(xMax, doc.ActiveView.xMax);
                Assert.Equal(yMax, doc.ActiveView.yMax);
            }, "btCircle_Click", "btZoomAll_Click");
        }

        /// <summary>
        /// A bulge of 1 on the chord from (0, 0) to (10, 0) gives a half circle of centre (5, 0)
        /// and radius 5; the rows put a positive bulge on the negative-y side and a negative one on
        /// the positive side.
        /// </summary>
        [Theory]
        [InlineData(1.0, -1)]
        [InlineData(-1.0, 1)]
        public void ABulgeOfOneIsAHalfCircleOnTheSideOfItsSign(double bulge, int side)
        {
            Samples((form, doc) =>
            {
                // No handler is clicked; the polyline is built here, and LineSections[0] is the
                // segment from vertex 0 to vertex 1.
                sdLwPolyline lw = doc.AddLwPolyline();
                lw.AddVertex(new Point3D(0, 0, 0));
                lw.AddVertex(new Point3D(10, 0, 0));
                lw.LineSections[0].Bulge = bulge;
                Point3D[] points = Drawn(lw);
                // The point count is tied to sdLwPolyline.ArcPointCount, twice that constant less
                // two.
                Assert.Equal(2 * (sdLwPolyline.ArcPointCount - 1), points.Length);
                bool reachesTheTop = false;
                foreach (Point3D p in points)
                {
                    Assert.Equal(5, p.Distance(new Point3D(5, 0, 0)), 6);
                    Assert.True(p.y * side >= -Tolerance);
                    // reachesTheTop turns true once a point lies within 0.1 of height 5 on the
                    // chosen side, the apex of the half circle.
                    reachesTheTop |= Math.Abs(p.y * side - 5) < 0.1;
                }
                Assert.True(reachesTheTop);
            });
        }

        [Fact]
        public void AWideArcTapersFromItsStartWidthToItsEndWidth()
        {
            Samples((form, doc) =>
            {
                sdLwPolyline lw = doc.AddLwPolyline();
                lw.AddVertex(new Point3D(0, 0, 0));
                lw.AddVertex(new Point3D(10, 0, 0));
                // The checks read the first two arguments as widths: the first drawn point lies
                // half of 2 from (0, 0), and the last two lie half of 6 from (10, 0), the two
                // sides of the band where it ends.
                lw.LineSections[0].SetValue(2, 6, 1);
                Point3D[] points = Drawn(lw);
                Assert.Equal(1, points[0].Distance(new Point3D(0, 0, 0)), 6);
                Assert.Equal(3, points[points.Length - 1].Distance(new Point3D(10, 0, 0)), 6);
                Assert.Equal(3, points[points.Length - 2].Distance(new Point3D(10, 0, 0)), 6);
            });
        }

        [Theory]
        [InlineData("arc")]
        [InlineData("circle")]
        [InlineData("ellipse")]
        [InlineData("lwpolyline")]
        public void ScalingRotatingAndMovingTwiceTransformsTheDrawnPoints(string kind)
        {
            Samples((form, doc) =>
            {
                sdBase entity;
                switch (kind)
                {
                    case "arc": entity = doc.AddArc(new Point3D(1, 2, 0), 30, 200, 4); break;
                    case "circle": entity = doc.AddCircle(new Point3D(1, 2, 0), 4); break;
                    case "ellipse": entity = doc.AddEllipse(new Point3D(1, 2, 0), 6, 3, 30); break;
                    default:
                        sdLwPolyline lw = doc.AddLwPolyline();
                        lw.AddVertex(new Point3D(0, 0, 0));
                        lw.AddVertex(new Point3D(4, 1, 0));
                        lw.AddVertex(new Point3D(5, 5, 0));
                        lw.LineSections[1].Bulge = 0.5;
                        entity = lw;
                        break;
                }
                // One matrix is built from a 1.5 scale about (2, 0, 0), a 40 degree turn about the
                // z axis through the origin and a move by (3, -7, 0).
                sdMatrix matrix = new sdMatrix();
                matrix.Scale(1.5, 1.5, 1.5, new Point3D(2, 0, 0));
                matrix.Rotate(new Point3D(0, 0, 0), new Point3D(0, 0, 1), 40);
                matrix.Translate(3, -7, 0);
                // Expected points are the drawing before the change sent through the matrix twice;
                // after the entity takes the matrix twice, regenerating its drawing must give the
                // same points in the same order, bulged segment and rotated ellipse included.
                Point3D[] expected = Drawn(entity);
                matrix.TransFormPts(expected);
                matrix.TransFormPts(expected);
                entity.ApplyMatrix(matrix);
                entity.ApplyMatrix(matrix);
                Point3D[] actual = Drawn(entity);
                Assert.Equal(expected.Length, actual.Length);
                // The allowed error is 1e-6 relative to the point's distance from the origin, and
                // never less than 1e-6 absolute.
                for (int i = 0; i < expected.Length; i++)
                    Assert.True(expected[i].Distance(actual[i]) < 1e-6 * Math.Max(1, expected[i].Distance(new Point3D(0, 0, 0))), kind + " point " + i);
            });
        }

        [Fact]
        public void ExtentsOfMixedEntitiesAreTheUnionOfTheirDrawingWithoutTheFarEndsOfRays()
        {
            Samples((form, doc) =>
            {
                // The arc of radius 5 from 90 to 180 degrees covers x -5..0 and y 0..5; the ray
                // adds only its two defining points, the construction line (2, -3) and (2, 8), and
                // the point (7, -4, 2).
                doc.AddArc(new Point3D(0, 0, 0), 90, 180, 5);
                doc.AddRay(new Point3D(30, 1, 0), new Point3D(31, 1, 0));
                doc.AddConstructionLine(new Point3D(2, -3, 0), new Point3D(2, 8, 0));
                doc.AddPoint(new Point3D(7, -4, 2));
                // The union is min (-5, -4, 0) from the arc and the point, and max (31, 8, 2) from
                // the ray's second point, the construction line and the point's z.
                sdBox box = doc.GetBoundingBox();
                AssertPoint(-5, -4, 0, box.min);
                AssertPoint(31, 8, 2, box.max);
            });
        }

        /// <summary>
        /// Rows: a right triangle with centre (5, 5); three points on the circle of radius 2 about
        /// the origin; and a row whose last two points coincide, where the centre expected is the
        /// midpoint (3, 4) of the two distinct points, radius 5.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 10, 0, 0, 10, 5, 5)]
        [InlineData(2, 0, 0, 2, -2, 0, 0, 0)]
        [InlineData(0, 0, 6, 8, 6, 8, 3, 4)]
        public void ThreePointsGiveTheCircleThroughThem(double x0, double y0, double x1, double y1, double x2, double y2, double cx, double cy)
        {
            Point3D centre;
            double radius;
            // A static computation, so it runs with no form and no licence scope.
            sdArc.CircleFromThreePoints(new Point3D(x0, y0, 0), new Point3D(x1, y1, 0), new Point3D(x2, y2, 0), out centre, out radius);
            AssertPoint(cx, cy, 0, centre);
            // The radius must equal the distance from the first point to the expected centre, to
            // nine decimals.
            Assert.Equal(Math.Sqrt((x0 - cx) * (x0 - cx) + (y0 - cy) * (y0 - cy)), radius, 9);
        }

        [Fact]
        public void APolylineOfAListKeepsItsPointsWhenTheListIsCleared()
        {
            Samples((form, doc) =>
            {
                Point3DList list = new Point3DList(new[] { new Point3D(0, 0, 0), new Point3D(3, 4, 0) });
                // The polyline is built from the list; clearing the list afterwards must leave the
                // polyline's two vertices as they were.
                sdPolyline polyline = doc.AddPolyline(list);
                list.Clear();
                Assert.Equal(new[] { new Point3D(0, 0, 0), new Point3D(3, 4, 0) }, polyline.VertexList.ToArray());
            });
        }

        [Fact]
        public void ACircleInObjectCoordinatesLiesInTheirPlane()
        {
            Samples((form, doc) =>
            {
                sdMatrix ocs = new sdMatrix();
                // GetOcsMatrix fills ocs for the normal (0, 0, -1); the centre (5, 0, 3) given in
                // those coordinates comes out in world coordinates as (-5, 0, -3), x and z flipped
                // and y kept.
                sdMath.GetOcsMatrix(new Point3D(0, 0, -1), ocs);
                sdCircle circle = doc.CreateCircle(new Point3D(5, 0, 3), 2, ocs);
                AssertPoint(-5, 0, -3, circle.VertexList[0]);
                Assert.Equal(2, circle.Radius, 9);
                // Every drawn point must lie in the plane z = -3 at distance 2 from the world
                // centre.
                foreach (Point3D p in Drawn(circle))
                {
                    Assert.Equal(-3, p.z, 9);
                    Assert.Equal(2, p.Distance(circle.VertexList[0]), 9);
                }
                // CreateCircle returns the circle without adding it, so the document still has no
                // entities.
                Assert.Empty(doc.Entities);
            });
        }
    }
}
