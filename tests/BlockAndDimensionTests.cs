/*
 * Runs the Samples.Form1 window under a granted licence, calls its click handlers by name, draws
 * one more frame, and then inspects the resulting sdDocument. The first region checks what each
 * button builds: the block and its insert, the leader, the angular and rotated dimensions, and the
 * multiline. The second region builds entities straight through the document's methods to pin down
 * the rules those results rest on. These rules are AddBlock modes, insert transforms, dimension
 * measurements, arrow placement and multiline corners. Points are compared through the entities'
 * generated points, mostly by distance within a tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.Professional;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class BlockAndDimensionTests
    {
        /// <summary>
        /// Runs test on the document of 003 after its handlers have run, as its buttons would, and
        /// one more frame has been drawn.
        /// </summary>
        private static void AfterClicks(Action<sdDocument> test, params string[] handlers)
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    foreach (string handler in handlers)
                        Forms.Click(form, handler);
                    // Checked before Refresh, since a null control means the form closed while its
                    // handlers ran.
                    QuataFenCtrl control = Forms.Control(form);
                    Assert.True(control != null, "drawing a frame closed the form");
                    control.Document.Refresh();
                    test(control.Document);
                    return 0;
                });
            }
        }

        private static Point3D P(double x, double y)
        {
            return new Point3D(x, y, 0);
        }

        private static Point3D[] Points(sdBase entity)
        {
            // Passed in as null; whatever the entity hands back through the ref is returned, null
            // included.
            Point3D[] points = null;
            entity.GetGeneratedPoints(ref points);
            return points;
        }

        private static void AssertHas(Point3D[] points, params Point3D[] expected)
        {
            // Order-free and tolerant of extra points: each expected point only needs some
            // generated point within 1e-6, and the message names the first one missing.
            foreach (Point3D p in expected)
                Assert.True(points.Any(q => q.Distance(p) < 1e-6), "missing (" + p.x + ", " + p.y + ", " + p.z + ")");
        }

        /// <summary>A plain polyline entity of the drawing.</summary>
        private static sdBase Polyline(sdDocument doc, params Point3D[] points)
        {
            // A bare sdBase with only a vertex list serves as a polyline.
            sdBase entity = new sdBase();
            entity.VertexList = new Point3DList(points);
            doc.AddObject(entity);
            return entity;
        }

        #region The buttons of 003

        // Clear starts a new document, without the blocks and textures of the one before.
        [Theory]
        [InlineData(new object[] { new[] { "btInsert_Click" } })]
        [InlineData(new object[] { new[] { "btImage_Click", "btInsert_Click", "btClear_Click", "btInsert_Click" } })]
        public void InsertMakesBlockTestingOfTheEightObjectsAndOneInsertOfItAtTheOrigin(string[] handlers)
        {
            // The second case presses Image, then Insert, Clear and Insert again; it still expects
            // no textures and a single insert.
            AfterClicks(doc =>
            {
                Assert.Empty(doc.TextureMng.Items);
                sdBlock block = doc.Blocks.Find("testing");
                Assert.Equal(8, block.Entities.Count);
                sdInsert insert = Assert.IsType<sdInsert>(Assert.Single(doc.Entities));
                Assert.Same(block, insert.Block);
                Point3DList blockPoints = new Point3DList();
                foreach (sdBase entity in block.Entities)
                    blockPoints.AddRange(Points(entity));
                Point3D[] placed = Points(insert);
                // The insert sits at the origin, so its generated points must equal the block's
                // entities' points one for one, in the same order.
                Assert.Equal(blockPoints.Count, placed.Length);
                for (int i = 0; i < placed.Length; i++)
                    Assert.True(placed[i].Distance(blockPoints[i]) < 1e-9);
                sdBox box = doc.GetBoundingBox();
                // Only lower bounds on the extent: at least x 0 to 20 and y -10 to 20.
                Assert.True(box.min.x <= 0 && box.max.x >= 20 && box.min.y <= -10 && box.max.y >= 20);
            }, handlers);
        }

        [Fact]
        public void InsertPressedTwiceKeepsTheFirstBlockAndAddsNoSecondInsert()
        {
            AfterClicks(doc =>
            {
                sdInsert insert = Assert.Single(doc.Entities.OfType<sdInsert>());
                Assert.Same(doc.Blocks.Find("testing"), insert.Block);
                // Nine entities with exactly one insert: after the second press, eight other
                // entities stand beside the first insert, and the block "testing" is the same one.
                Assert.Equal(9, doc.Entities.Count);
            }, "btInsert_Click", "btInsert_Click");
        }

        [Fact]
        public void LeaderRunsThroughItsThreePointsWithTheArrowAtTheFirst()
        {
            AfterClicks(doc =>
            {
                sdLeader leader = Assert.IsType<sdLeader>(Assert.Single(doc.Entities));
                Assert.Equal(new[] { P(0, 0), P(10, 0), P(10, 10) }, leader.VertexList.ToArray());
                // The arrow tip is the first point, (0,0); its back corners lie 2.5 along the
                // first leg and 0.415 to either side.
                AssertHas(Points(leader), P(0, 0), P(2.5, 0.415), P(2.5, -0.415));
            }, "butLeader_Click");
        }

        [Fact]
        public void AngularDimensionMeasuresTheRightAngleAtTheSecondPointWithArcAndText()
        {
            AfterClicks(doc =>
            {
                sdDimAngular dim = Assert.IsType<sdDimAngular>(Assert.Single(doc.Entities));
                Assert.Equal(90, dim.Measurement, 9);
                Assert.Equal("90°", dim.Text);
                // Radius √200 ≈ 14.142 from the vertex (10,0). (10, 14.142) lies on the upward
                // leg, (-4.142, 0) on the leftward leg, and (0,10) is the fourth point, since
                // √(10² + 10²) = √200.
                double radius = Math.Sqrt(200);
                // The arc runs through the fourth point from the second leg to the first.
                AssertHas(Points(dim), P(10, radius), P(10 - radius, 0), P(0, 10));
                // The text sits beyond the arc: 14.142 + 0.625 + 1.25 ≈ 16.017 from the vertex.
                Assert.Equal(radius + 0.625 + 1.25, dim.TextPosition.Distance(P(10, 0)), 9);
                // The first leg points to the left; the text reads from left to right all the same.
                sdText text = (sdText)typeof(sdDimBase).GetField("textEntity", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dim);
                Assert.True(sdMath.Vector(text.Frame[0], text.Frame[3]).Distance(P(1, 0)) < 1e-9);
            }, "butAngDim_Click");
        }

        [Fact]
        public void RotatedDimensionMeasuresTenWithItsLineThroughTheLocationAndTextAboveIt()
        {
            AfterClicks(doc =>
            {
                sdDimRotated dim = Assert.IsType<sdDimRotated>(Assert.Single(doc.Entities));
                Assert.Equal(10, dim.Measurement, 9);
                Assert.Equal("10", dim.Text);
                // Extension lines from the style's offset to past the line; arrows pointing out.
                AssertHas(Points(dim), P(0, 5), P(10, 5), P(0, 0.625), P(0, 6.25), P(2.5, 5.415), P(7.5, 4.585));
                Assert.True(dim.TextPosition.Distance(P(5, 5 + 0.625 + 1.25)) < 1e-9);
                // The text "10" is drawn at the text height, centred on its position.
                sdBox box = doc.GetBoundingBox();
                // The top of the drawing lies between 1.2 and 1.3 above the text position.
                Assert.InRange(box.max.y - dim.TextPosition.y, 1.2, 1.3);
            }, "butRotDim_Click");
        }

        [Fact]
        public void MultilineDrawsTheStandardStyleLinesHalfAUnitToEachSide()
        {
            AfterClicks(doc =>
            {
                sdMline mline = Assert.IsType<sdMline>(Assert.Single(doc.Entities));
                // Eight generated points: each of the two offset lines has one point per vertex, 2
                // × 4. The corner points (9.5, 0.5) and (10.5, -0.5) show the offsets meeting at
                // the mitre of the turn at (10,0).
                Assert.Equal(4, mline.VertexList.Count);
                Point3D[] points = Points(mline);
                Assert.Equal(8, points.Length);
                AssertHas(points, P(0, 0.5), P(9.5, 0.5), P(9.5, 10.5), P(20, 10.5));
                AssertHas(points, P(0, -0.5), P(10.5, -0.5), P(10.5, 9.5), P(20, 9.5));
            }, "butMLine_Click");
        }

        #endregion

        #region The rules they rest on

        [Fact]
        public void AddBlockRetainsDeletesOrConvertsAndDefinesNoNameTwice()
        {
            AfterClicks(doc =>
            {
                sdBase line = Polyline(doc, P(5, 5), P(15, 5));
                // Retain keeps the line in the drawing; the block holds a copy shifted by minus
                // the base point, so (5,5)–(15,5) becomes (0,0)–(10,0).
                sdBlock kept = doc.AddBlock(new List<sdBase> { line }, "kept", P(5, 5), AddBlockType.retain);
                Assert.Equal(new[] { P(0, 0), P(10, 0) }, kept.Entities[0].VertexList.ToArray());
                Assert.Same(line, Assert.Single(doc.Entities));

                // "KEPT" clashes with "kept", so names are compared ignoring case. AddBlock then
                // gives null and changes nothing, not even deleting the line.
                Assert.Null(doc.AddBlock(new List<sdBase> { line }, "KEPT", P(0, 0), AddBlockType.delete));
                Assert.Same(line, Assert.Single(doc.Entities));
                Assert.Same(kept, doc.Blocks.Find("kept"));

                // Delete mode takes the line out of the drawing.
                doc.AddBlock(new List<sdBase> { line }, "deleted", P(0, 0), AddBlockType.delete);
                Assert.Empty(doc.Entities);

                doc.AddObject(line);
                // Convert swaps the line for an insert at the base point (5,5), whose points land
                // back at (5,5)–(15,5).
                doc.AddBlock(new List<sdBase> { line }, "converted", P(5, 5), AddBlockType.convert);
                sdInsert insert = Assert.IsType<sdInsert>(Assert.Single(doc.Entities));
                Assert.Equal(P(5, 5), insert.VertexList[0]);
                Assert.Equal(new[] { P(5, 5), P(15, 5) }, Points(insert));
            });
        }

        [Fact]
        public void InsertPlacesItsBlockScaledTurnedMirroredAndMoved()
        {
            AfterClicks(doc =>
            {
                sdBase line = Polyline(doc, P(0, 0), P(10, 0));
                // Made in delete mode, so the insert is the only entity placed.
                sdInsert insert = doc.AddInsert(doc.AddBlock(new List<sdBase> { line }, "line", P(0, 0), AddBlockType.delete));
                sdMatrix quarterTurn = new sdMatrix();
                // As the expected points show, -90 here turns +X to +Y. (10,0) is scaled by 2 to
                // (20,0), turned to (0,20), then moved to (100,70); rounding to 9 decimals removes
                // floating error.
                quarterTurn.Rotate(P(0, 0), new Point3D(0, 0, 1), -90);
                insert.SetTransform(P(100, 50), new Point3D(2, 2, 2), quarterTurn);
                insert.RegenAll();
                Assert.Equal(new[] { P(100, 50), P(100, 70) }, Points(insert).Select(p => P(Math.Round(p.x, 9), Math.Round(p.y, 9))));
                // Expecting (100,30) means the mirror acts in the block's own axes before the
                // turn: (10,0) → (-10,0), scaled to (-20,0), turned to (0,-20), moved to (100,30).
                insert.MirrorSigns.x = -1;
                insert.Regen();
                AssertHas(Points(insert), P(100, 30));
                // After a (1,1) move, both ends shift and the bounding box collapses to the
                // vertical segment (101,31)–(101,51).
                insert.Move(P(1, 1));
                AssertHas(Points(insert), P(101, 51), P(101, 31));
                sdBox box = doc.GetBoundingBox();
                Assert.True(box.min.Distance(new Point3D(101, 31, 0)) < 1e-9 && box.max.Distance(new Point3D(101, 51, 0)) < 1e-9);
                doc.Refresh();
            });
        }

        [Fact]
        public void DimensionsMeasureAlongTheirDirectionOrAroundTheirVertex()
        {
            AfterClicks(doc =>
            {
                // At 90° the rotated dimension measures only the y-extent of (0,0)–(3,4), which is
                // 4; the aligned one measures the full distance, 5.
                Assert.Equal(4, doc.AddRotatedDimension(P(0, 0), P(3, 4), P(10, 0), 90).Measurement, 9);
                Assert.Equal(5, doc.CreateAlignDimension(P(0, 0), P(3, 4), P(0, 0), "", "").Measurement, 9);
                // Legs run from the vertex (10,0) to (0,0) and (10,10). The arc point (20,-10)
                // lies outside the right angle, so the reflex side is measured: 270.
                sdDimAngular reflex = doc.AddAngularDimension(P(0, 0), P(10, 0), P(10, 10), P(20, -10));
                Assert.Equal(270, reflex.Measurement, 9);
                Assert.Equal("270°", reflex.Text);
            });
        }

        [Fact]
        public void ArrowsPointAtTheirPointFromTheirBody()
        {
            AfterClicks(doc =>
            {
                sdLeader leader = doc.AddLeader(P(0, 0), P(0, 10), P(5, 10));
                // The first three generated points are the leader's vertices; the rest form the
                // arrow, whose tip is (0,0) and whose body points up along the first leg.
                Point3D[] arrow = Points(leader).Skip(3).ToArray();
                AssertHas(arrow, P(0, 0), P(0.415, 2.5), P(-0.415, 2.5));

                // An arrow block given by name is inserted instead, its +X turned to the tip.
                doc.AddBlock(new List<sdBase> { Polyline(doc, P(0, 0), P(-1, 0.2), P(-1, -0.2)) }, "ARR", P(0, 0), AddBlockType.delete);
                sdDimBase dim = doc.CreateRotatedDimension(P(0, 0), P(10, 0), P(5, 5), new sdMatrix(), 0, "ARR", "ARR");
                // The arrow block appears scaled by 2.5 and turned toward each tip. At the left
                // end, (-1, 0.2) × 2.5 = (-2.5, 0.5), turned half round to (2.5, -0.5), plus the
                // tip (0,5) gives (2.5, 4.5).
                AssertHas(Points(dim), P(0, 5), P(2.5, 4.5), P(2.5, 5.5), P(10, 5), P(7.5, 4.5), P(7.5, 5.5));
                doc.AddObject(dim);
                doc.Refresh();
            });
        }

        [Fact]
        public void MultilineCornerTurningRightKeepsBothOffsets()
        {
            AfterClicks(doc =>
            {
                sdMline mline = doc.AddMline();
                mline.AddVertex(P(0, 0));
                mline.AddVertex(P(10, 0));
                mline.AddVertex(P(10, -10));
                // The turn at (10,0) goes right, so the outer offset meets at (10.5, 0.5) and the
                // inner at (9.5, -0.5). At the last vertex, the offsets end level with it, at
                // (10.5, -10) and (9.5, -10).
                AssertHas(Points(mline), P(10.5, 0.5), P(9.5, -0.5), P(10.5, -10), P(9.5, -10));
            });
        }

        #endregion
    }
}
