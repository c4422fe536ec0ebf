/*
 * Tests solid modelling on the document of 006's form. Each test builds solids through the
 * document's Add and Create methods, or by clicking the form's buttons by handler name, then
 * checks the outcome geometrically. Every test goes through Run, which opens the form and hands
 * its document to the test body. Three helpers carry most checks: Volume sums signed tetrahedra
 * over the faceted faces, AssertClosed requires every edge to be shared by two faces in opposite
 * directions, and AssertExtents compares the bounding box of the generated points. Expected
 * volumes for curved shapes allow for the area that inscribed polygons lose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class SolidTests
    {
        /// <summary>
        /// Runs test on 006's form behind the licence. The form is placed away from the pointer, so
        /// that no mouse move reaches its handler while the test runs.
        /// </summary>
        private static void Run(Action<Form, sdDrawArea> test)
        {
            using (Licence.Granted())
            {
                Forms.Run(() =>
                {
                    Form form = new Solid.Form1();
                    // Without FormStartPosition.Manual, Windows Forms picks its own position and
                    // ignores the Location set below.
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new Point(4000, 4000);
                    return form;
                }, form =>
                {
                    // The document from Forms.Document is cast to sdDrawArea, so any other type
                    // makes the cast throw and the test fail.
                    test(form, (sdDrawArea)Forms.Document(form));
                    return 0;
                });
            }
        }

        private static List<sd3dSolid> Solids(sdDrawArea doc)
        {
            // Only sd3dSolid entities are kept, in document order, so Last() is the most recently
            // added solid.
            return doc.Entities.OfType<sd3dSolid>().ToList();
        }

        /// <summary>The volume the faces' triangles enclose (divergence theorem).</summary>
        private static double Volume(sd3dSolid solid)
        {
            double sum = 0;
            foreach (sd3dFace face in solid.Faces)
            {
                Point3DList p = face.Facets.GetFacetPoints();
                // Each triple of facet points is one triangle, and p0·(p1×p2) is six times the
                // signed volume of the tetrahedron it forms with the origin. Over a closed surface
                // the origin's share cancels, so the sum is the enclosed volume, positive when
                // triangles wind counter-clockwise seen from outside. Trailing points short of a
                // full triple are skipped.
                for (int i = 0; i + 2 < p.Count; i += 3)
                    sum += sdMath.Dot(p[i], sdMath.CrossProduct(p[i + 1], p[i + 2]));
            }
            // Dividing by 6 turns summed triple products into volume: a 10-unit box sums to 6000
            // and returns 1000.
            return sum / 6;
        }

        /// <summary>Every edge is used by exactly two faces, once in each direction.</summary>
        private static void AssertClosed(sd3dSolid solid)
        {
            Assert.NotEmpty(solid.Faces);
            // Pointers are grouped by the edge GetEdge returns, so every use of one edge must
            // yield the same key.
            Dictionary<sd3dEdge, List<sd3dEdgePointer>> uses = new Dictionary<sd3dEdge, List<sd3dEdgePointer>>();
            foreach (sd3dFace face in solid.Faces)
                foreach (sd3dEdgePointer pointer in face.Arrows)
                {
                    if (!uses.ContainsKey(pointer.GetEdge()))
                        uses.Add(pointer.GetEdge(), new List<sd3dEdgePointer>());
                    uses[pointer.GetEdge()].Add(pointer);
                }
            foreach (List<sd3dEdgePointer> use in uses.Values)
            {
                // Two uses per edge rule out both an open boundary and an edge shared by three
                // faces. Matching the first use's start to the second's end means the two faces
                // run the edge in opposite directions.
                Assert.Equal(2, use.Count);
                Assert.Same(use[0].Start_Vertex(), use[1].End_Vertex());
                Assert.NotSame(use[0].ParentFace, use[1].ParentFace);
            }
        }

        private static void AssertExtents(sd3dSolid solid, Point3D min, Point3D max, double tolerance)
        {
            Point3D[] points = null;
            solid.GetGeneratedPoints(ref points);
            // Each axis is compared as the minimum and maximum over all generated points, all
            // within the same tolerance.
            Assert.Equal(min.x, points.Min(p => p.x), tolerance);
            Assert.Equal(min.y, points.Min(p => p.y), tolerance);
            Assert.Equal(min.z, points.Min(p => p.z), tolerance);
            Assert.Equal(max.x, points.Max(p => p.x), tolerance);
            Assert.Equal(max.y, points.Max(p => p.y), tolerance);
            Assert.Equal(max.z, points.Max(p => p.z), tolerance);
        }

        /// <summary>A profile as its points alone: the sdBase contract extrusions use.</summary>
        private static sdBase Profile(params Point3D[] points)
        {
            sdBase profile = new sdBase();
            profile.VertexList.AddRange(points);
            return profile;
        }

        /// <summary>A circle about the origin drawn as a polygon of 64 sides, whatever sdCircle draws.</summary>
        private sealed class PolygonCircle : sdCircle
        {
            /// <summary>
            /// The constructor computes all 64 vertices once at angles 2πi/64, starting at (radius,
            /// 0, 0) and running counter-clockwise about Z in the z = 0 plane.
            /// </summary>
            private readonly Point3D[] points = new Point3D[64];

            public PolygonCircle(double radius)
            {
                for (int i = 0; i < 64; i++)
                    points[i] = new Point3D(radius * Math.Cos(2 * Math.PI * i / 64), radius * Math.Sin(2 * Math.PI * i / 64), 0);
            }

            public override void GetGeneratedPoints(ref Point3D[] generated)
            {
                // Handing out a clone means a caller changing the array cannot alter the points
                // later calls get.
                generated = (Point3D[])points.Clone();
            }
        }

        private static sdCircle Circle(double radius)
        {
            return new PolygonCircle(radius);
        }

        private static sdBase Tooth()
        {
            // A trapezoid in z = 0, 10 wide at x = -145 and 20 wide at x = -115, 30 apart, so its
            // area is (10 + 20) / 2 × 30 = 450.
            return Profile(new Point3D(-145, -5, 0), new Point3D(-145, 5, 0), new Point3D(-115, 10, 0), new Point3D(-115, -10, 0));
        }

        private static sd3dSolid Box(sdDrawArea doc, double x, double y, double z)
        {
            // Each box is 10 on a side from the given corner and so holds 1000. It is read back as
            // the last solid in the document.
            doc.AddSolidBox(new Point3D(x, y, z), 10, 10, 10);
            return Solids(doc).Last();
        }

        /// <summary>The share of a circle's area an inscribed polygon of n sides misses.</summary>
        private static double FacetError(int n)
        {
            // The polygon's area n/2 · r² · sin(2π/n) is divided by πr² and taken from 1. For n =
            // 20 this gives about 0.0164, and for n = 64 about 0.0016.
            return 1 - n / (2 * Math.PI) * Math.Sin(2 * Math.PI / n);
        }

        /// <summary>
        /// Each row gives the handler to click, the exact volume of the ideal shape, the polygon
        /// sides its curves use (0 for the box), and the expected minimum and maximum corners.
        /// </summary>
        [Theory]
        [InlineData("butBox_Click", 1000, 0, 20, 20, 0, 30, 30, 10)]
        [InlineData("butSphere_Click", 4000 * Math.PI / 3, 24, -10, -10, -10, 10, 10, 10)]
        [InlineData("butCone_Click", 1000 * Math.PI / 3, 20, -10, 5, 0, 10, 25, 10)]
        [InlineData("butCylinder_Click", 2000 * Math.PI, 20, -10, -30, 0, 10, -10, 20)]
        [InlineData("butTorus_Click", 500 * Math.PI * Math.PI, 20, -35, -35, -5, -5, -5, 5)]
        public void EachPrimitiveButtonAddsAClosedSolidOfItsVolumeWhereItsArgumentsSay(string button, double exact, int sides, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            Run((form, doc) =>
            {
                Forms.Click(form, button);
                sd3dSolid solid = Assert.Single(Solids(doc));
                AssertClosed(solid);
                double volume = Volume(solid);
                // Inscribed facets only lose volume, so the exact value is the upper bound. The
                // lower bound allows three times the polygon loss. The box's 0 sides become 3,
                // where FacetError is about 0.586, which puts its lower bound below zero.
                Assert.InRange(volume, exact * (1 - 3 * FacetError(Math.Max(sides, 3))) - 1E-6, exact + 1E-6);
                AssertExtents(solid, new Point3D(x0, y0, z0), new Point3D(x1, y1, z1), 1E-6);
            });
        }

        [Fact]
        public void ExtrudingAProfileMakesAPrismOfItsHeight()
        {
            Run((form, doc) =>
            {
                sd3dSolid tooth = doc.AddSolidExtruded(Tooth(), 50);
                AssertClosed(tooth);
                // An area of 450 at height 50 gives 22500. The six faces are the four sides, the
                // bottom and the top.
                Assert.Equal(450 * 50, Volume(tooth), 6);
                AssertExtents(tooth, new Point3D(-145, -10, 0), new Point3D(-115, 10, 50), 1E-9);
                Assert.Equal(6, tooth.Faces.Count);
                Assert.Contains(tooth, Solids(doc));
            });
        }

        [Fact]
        public void ATaperAngleNarrowsTheTopByHeightOverItsTangent()
        {
            Run((form, doc) =>
            {
                // The screw's bevel: 3 high, its side rising at atan(3 / 0.5) from the base.
                sd3dSolid bevel = doc.AddSolidExtruded(Circle(2), 3, sdMath.ToDegree(Math.Atan(3 / 0.5)));
                AssertClosed(bevel);
                // The frustum volume πh/3 (R² + Rr + r²) uses h = 3, R = 2 and r = 2 − 3 / 6 =
                // 1.5, giving π(4 + 3 + 2.25). The 1 % tolerance absorbs the 64-gon's loss of
                // about 0.16 %.
                Assert.Equal(Math.PI * (4 + 3 + 2.25), Volume(bevel), 0.01 * Volume(bevel));
                AssertExtents(bevel, new Point3D(-2, -2, 0), new Point3D(2, 2, 3), 0.01);
                Point3D[] points = null;
                bevel.GetGeneratedPoints(ref points);
                // Points above half height are taken as the top ring, and each must lie at radius
                // 1.5.
                foreach (Point3D top in points.Where(p => p.z > 1.5))
                    Assert.Equal(1.5, Math.Sqrt(top.x * top.x + top.y * top.y), 0.002);
            });
        }

        [Fact]
        public void TheTriangleSweptAlongTheHelixMakesAClosedThread()
        {
            Run((form, doc) =>
            {
                // 006's screw path: 8 turns of radius 2, 20 points a turn, rising 0.2 a point.
                Point3DList path = new Point3DList();
                double z = 0;
                for (int turn = 0; turn < 8; turn++)
                    for (int i = 0; i < 20; i++, z += 0.2)
                        path.Add(new Point3D(2 * Math.Cos(i * 44.0 / 7.0 / 20), 2 * Math.Sin(i * 44.0 / 7.0 / 20), z));
                sd3dSolid thread = doc.AddSolidExtruded(Profile(new Point3D(0, 0, 0), new Point3D(2, 1, 0), new Point3D(2, -1, 0)), path);
                AssertClosed(thread);
                Assert.True(Volume(thread) > 0);
                Point3D[] points = null;
                thread.GetGeneratedPoints(ref points);
                // The tip runs along the path; the base crosses the axis, tilted with the path.
                Assert.Equal(2, points.Max(p => Math.Sqrt(p.x * p.x + p.y * p.y)), 6);
                // The base's half-width of 1 reaches below the first path point at z = 0 and above
                // the last at 31.8. The ranges let the tilt shorten that reach to no less than
                // 0.8.
                Assert.InRange(points.Min(p => p.z), -1, -0.8);
                Assert.InRange(points.Max(p => p.z), 31.8 + 0.8, 31.8 + 1);
            });
        }

        [Fact]
        public void RevolveCopiesTurnTheSolidAStepFurtherEach()
        {
            Run((form, doc) =>
            {
                sd3dSolid tooth = doc.AddSolidExtruded(Tooth(), 50);
                // Twenty copies over 360 degrees make a step of 18. The original tooth stays in
                // the document, which then holds 21 solids.
                List<sd3dSolid> copies = doc.AddMultipleRevolveSolid(tooth, 20, 360, new Point3D(0, 0, 0), new Point3D(0, 0, 1));
                Assert.Equal(20, copies.Count);
                Assert.Equal(21, Solids(doc).Count);
                Point3D[] original = null;
                tooth.GetGeneratedPoints(ref original);
                for (int k = 0; k < copies.Count; k++)
                {
                    AssertClosed(copies[k]);
                    Assert.Equal(Volume(tooth), Volume(copies[k]), 6);
                    // Each copy is the tooth turned as Rotate turns it, 18 degrees more than the last.
                    sdMatrix turn = new sdMatrix();
                    // Copy k is expected at 18 × (k + 1) degrees, so the first lies at 18 and the
                    // twentieth at 360, back on the original.
                    turn.Rotate(new Point3D(0, 0, 0), new Point3D(0, 0, 1), 18 * (k + 1));
                    Point3D[] expected = (Point3D[])original.Clone();
                    turn.TransFormPts(expected);
                    Point3D[] actual = null;
                    copies[k].GetGeneratedPoints(ref actual);
                    // Points are compared by index, so each copy must list its generated points in
                    // the same order as the tooth.
                    for (int i = 0; i < expected.Length; i++)
                        Assert.True(expected[i].Distance(actual[i]) < 1E-9);
                }
            });
        }

        /// <summary>
        /// Mode 0 is union, 1 intersection and 2 subtraction. At (5, 5, 5) the overlap is 5³ = 125,
        /// so the union is 2000 − 125 = 1875 and the subtraction 1000 − 125 = 875. At (50, 0, 0)
        /// the boxes are apart: the union keeps both at 2000 with 12 faces, and the subtraction
        /// leaves a whole with 6 faces.
        /// </summary>
        [Theory]
        [InlineData(0, 5, 5, 5, 1875, 12)]
        [InlineData(2, 5, 5, 5, 875, 9)]
        [InlineData(1, 5, 5, 5, 125, 6)]
        [InlineData(0, 5, 0, 0, 1500, 6)]
        [InlineData(2, 5, 0, 0, 500, 6)]
        [InlineData(1, 5, 0, 0, 500, 6)]
        [InlineData(0, 50, 0, 0, 2000, 12)]
        [InlineData(2, 50, 0, 0, 1000, 6)]
        public void BooleansOfTwoBoxesGiveTheExactVolume(int mode, double x, double y, double z, double volume, int faces)
        {
            Run((form, doc) =>
            {
                sd3dSolid a = Box(doc, 0, 0, 0), b = Box(doc, x, y, z);
                sd3dSolid result = mode == 0 ? doc.AddSolidUnion(a, b) : mode == 1 ? doc.AddSolidIntersect(a, b) : doc.AddSolidSubtract(a, b);
                AssertClosed(result);
                Assert.Equal(volume, Volume(result), 6);
                // Faces split by the operation join again where they lie in one plane.
                Assert.Equal(faces, result.Faces.Count);
                // Both operands still hold 1000 afterwards, so the operation leaves a and b
                // themselves unchanged.
                Assert.Equal(1000, Volume(a), 6);
                Assert.Equal(1000, Volume(b), 6);
            });
        }

        [Fact]
        public void SolidsApartHaveNoIntersection()
        {
            Run((form, doc) =>
            {
                sd3dSolid a = Box(doc, 0, 0, 0), b = Box(doc, 50, 0, 0);
                // Without overlap the intersection is null, and the document keeps exactly the two
                // boxes in their order.
                Assert.Null(doc.AddSolidIntersect(a, b));
                Assert.Equal(new sdBase[] { a, b }, doc.Entities);
            });
        }

        [Fact]
        public void ASolidInsideAnotherIsTakenOutAsAVoidAndTakesNothingAway()
        {
            Run((form, doc) =>
            {
                sd3dSolid box = Box(doc, 0, 0, 0);
                doc.AddSolidSphere(new Point3D(5, 5, 5), 3);
                sd3dSolid ball = Solids(doc).Last();
                double inner = Volume(ball);
                // The sphere of radius 3 about the box's centre lies wholly inside the box. The
                // expected result uses the faceted ball's measured volume rather than 36π, since
                // facets make the ball smaller.
                sd3dSolid hollow = doc.CreateSolidSubtract(box, ball, true, true);
                AssertClosed(hollow);
                Assert.Equal(1000 - inner, Volume(hollow), 6);
                // Ball minus box leaves nothing, hence null. The union below is just the box, and
                // the intersection just the ball.
                Assert.Null(doc.CreateSolidSubtract(ball, box, true, true));
                Assert.Equal(1000, Volume(doc.CreateSolidUnion(ball, box, true, true)), 6);
                Assert.Equal(inner, Volume(doc.CreateSolidIntersect(box, ball, true, true)), 6);
                // The Create methods return their results without adding them, so only box and
                // ball stay listed.
                Assert.Equal(new sdBase[] { box, ball }, doc.Entities);
            });
        }

        [Fact]
        public void ACylinderThroughABoxLeavesAClosedSolidWithAHole()
        {
            Run((form, doc) =>
            {
                sd3dSolid box = Box(doc, 0, 0, 0);
                sd3dSolid cylinder = doc.AddSolidCylinder(new Point3D(5, 5, -5), 2, 20, 20);
                sd3dSolid result = doc.AddSolidSubtract(box, cylinder);
                AssertClosed(result);
                // A 20-gon of radius 2 has area 20/2 × 2² × sin(2π/20) = 40 sin(π/10) ≈ 12.36.
                // Through the box's 10 this removes about 123.6, leaving about 876.4.
                Assert.Equal(1000 - 10 * 10 * 4 * Math.Sin(Math.PI / 10), Volume(result), 6);
                AssertExtents(result, new Point3D(0, 0, 0), new Point3D(10, 10, 10), 1E-9);
                // The top and the bottom keep the box's outline with the hole inside.
                foreach (sd3dFace face in result.Faces.Where(f => Math.Abs(f.OPNormal.z) > 0.5))
                {
                    List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
                    List<List<sd3dEdgePointer>> holes = new List<List<sd3dEdgePointer>>();
                    face.SplitLoops(outer, holes);
                    Assert.Equal(4, outer.Count);
                    Assert.Equal(20, Assert.Single(holes).Count);
                }
                // After AddSolidSubtract, box and cylinder are gone and only the result is listed.
                Assert.Equal(new sdBase[] { result }, doc.Entities);
            });
        }

        [Theory]
        [InlineData("butUnion_Click", 1875)]
        [InlineData("butSubtraction_Click", 875)]
        [InlineData("butIntersection_Click", 125)]
        public void TheBooleanButtonsReplaceTheTwoSelectedSolidsByTheirResult(string button, double volume)
        {
            Run((form, doc) =>
            {
                sd3dSolid a = Box(doc, 0, 0, 0), b = Box(doc, 5, 5, 5);
                // The selection is filled directly, without clicks in the view, before the
                // button's handler runs.
                doc.Selections.SelectedObjs.AddRange(new sdBase[] { a, b });
                Forms.Click(form, button);
                sd3dSolid result = Assert.Single(Solids(doc));
                Assert.Single(doc.Entities);
                AssertClosed(result);
                Assert.Equal(volume, Volume(result), 6);
                Assert.Empty(doc.Selections.SelectedObjs);
            });
        }

        [Theory]
        [InlineData("butUnion_Click")]
        [InlineData("butSubtraction_Click")]
        [InlineData("butIntersection_Click")]
        public void WithOneSolidSelectedTheBooleanButtonsChangeNothing(string button)
        {
            Run((form, doc) =>
            {
                sd3dSolid a = Box(doc, 0, 0, 0), b = Box(doc, 5, 5, 5);
                // One selected solid is not enough for any of the three buttons, so both boxes
                // stay and a keeps its volume.
                doc.Selections.SelectedObjs.Add(a);
                Forms.Click(form, button);
                Assert.Equal(new sdBase[] { a, b }, doc.Entities);
                Assert.Equal(1000, Volume(a), 6);
            });
        }

        [Fact]
        public void TheUnionButtonJoinsAllSelectedSolids()
        {
            Run((form, doc) =>
            {
                sd3dSolid a = Box(doc, 0, 0, 0), b = Box(doc, 5, 5, 5), c = Box(doc, 20, 0, 0);
                doc.Selections.SelectedObjs.AddRange(new sdBase[] { a, b, c });
                Forms.Click(form, "butUnion_Click");
                sd3dSolid result = Assert.Single(Solids(doc));
                AssertClosed(result);
                // a and b overlap by 125 and give 1875. c at x = 20 touches neither, so the total
                // is 1875 + 1000 = 2875.
                Assert.Equal(2875, Volume(result), 6);
            });
        }

        [Fact]
        public void TheIntersectionButtonLeavesSolidsApartInPlace()
        {
            Run((form, doc) =>
            {
                sd3dSolid a = Box(doc, 0, 0, 0), b = Box(doc, 50, 0, 0);
                doc.Selections.SelectedObjs.AddRange(new sdBase[] { a, b });
                Forms.Click(form, "butIntersection_Click");
                Assert.Equal(new sdBase[] { a, b }, doc.Entities);
            });
        }

        [Fact]
        public void TheGearButtonEndsWithTheRingGearMovedAwayBesideTheTeeth()
        {
            Run((form, doc) =>
            {
                Forms.Click(form, "butGear_Click");

                // The teeth come first in the entity list and the ring second.
                Assert.Equal(2, doc.Entities.Count);
                sd3dSolid teeth = Assert.IsType<sd3dSolid>(doc.Entities[0]);
                sd3dSolid ring = Assert.IsType<sd3dSolid>(doc.Entities[1]);
                AssertClosed(teeth);
                AssertClosed(ring);
                // A 64-sided polygon fills 32 sin(2 pi / 64) r^2 of its circle r^2.
                double polygon = 32 * Math.Sin(2 * Math.PI / 64);
                double annulus = polygon * (120 * 120 - 95 * 95) * 50;
                // The teeth solid is the annulus between radius 95 and 120 plus 20 teeth at height
                // 50. Each tooth's profile of 450 starts at radius 115, so part of it falls inside
                // the annulus. The 330 to 370 range bounds what each tooth adds.
                Assert.InRange(Volume(teeth), annulus + 20 * 330 * 50, annulus + 20 * 370 * 50);
                // The ring is the 64-gon disc from 95 to 180 with the teeth's volume removed, so
                // ring and teeth together equal the full disc to three decimals.
                Assert.Equal(polygon * (180 * 180 - 95 * 95) * 50 - Volume(teeth), Volume(ring), 3);
                // Moved 400 along Y, within radius 180 of its axis, 50 high.
                AssertExtents(ring, new Point3D(-180, 220, 0), new Point3D(180, 580, 50), 1E-6);
            });
        }

        [Fact]
        public void TheScrewButtonEndsWithOneClosedScrew()
        {
            Run((form, doc) =>
            {
                Forms.Click(form, "button6_Click");

                sd3dSolid screw = Assert.IsType<sd3dSolid>(Assert.Single(doc.Entities));
                AssertClosed(screw);
                // The head is a hexagon with corners on the X axis.
                AssertExtents(screw, new Point3D(-4, -2 * Math.Sqrt(3), -12), new Point3D(4, 2 * Math.Sqrt(3), 36), 1E-6);
            });
        }
    }
}
