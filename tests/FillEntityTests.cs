/*
 * Tests filled and shaded entities: first the Samples form's Image, Polyhatch and Polyface
 * handlers, then the hatch clipping, pattern-line, normal and serialization rules those results
 * rest on. The handler tests run the form through Forms.Run, click a handler by name and inspect
 * the document; the rule tests mostly build entities directly. AssertSquareXorCircleHatch is
 * shared by the clicked polyhatch and a copy of its steps. Segments, Pattern, P and AssertPoints
 * serve throughout, and ArrangeList reads the renderer's private lists by reflection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class FillEntityTests
    {
        /// <summary>
        /// Used to pick the hatch points on the line y = 5.5; AssertPoints uses its own 1e-9
        /// distance.
        /// </summary>
        private const double Tolerance = 1e-9;

        #region 003's buttons

        [Fact]
        public void ImageLoadsThePictureAsATextureAndPlacesItFiveWideAtItsAspect()
        {
            // The working directory is saved and restored in finally, since the handler reads the
            // picture relative to it.
            string working = Environment.CurrentDirectory;
            // The program is started from its own folder, where droidPhoto.png (32 x 24) lies.
            Environment.CurrentDirectory = Path.GetDirectoryName(new Uri(typeof(Samples.Form1).Assembly.CodeBase).LocalPath);
            try
            {
                using (Licence.Granted())
                {
                    Forms.Run(() => new Samples.Form1(), form =>
                    {
                        Forms.Click(form, "btImage_Click");
                        sdDocument doc = Forms.Document(form);
                        sdTextureItem texture = doc.TextureMng.Items.Single();
                        // The texture keeps the picture's pixel size, 32 by 24, both in Image and
                        // in Width and Height.
                        Assert.Equal(new Size(32, 24), texture.Image.Size);
                        Assert.Equal(32, texture.Width);
                        Assert.Equal(24, texture.Height);
                        // A texture id above zero is expected once the handler has loaded the
                        // picture.
                        Assert.True(texture.textureIds[0] > 0);

                        sdImage image = (sdImage)doc.Entities.Single();
                        Assert.Same(texture, image.Texture);
                        // Five wide at the picture's aspect is 5 * 24 / 32 = 3.75 high, so the
                        // image spans y -10 to -6.25, with corners listed counterclockwise from
                        // (0,-10,0).
                        AssertPoints(new[] { P(0, -10, 0), P(5, -10, 0), P(5, -6.25, 0), P(0, -6.25, 0) }, image.VertexList.ToArray());
                        return 0;
                    });
                }
            }
            finally
            {
                Environment.CurrentDirectory = working;
            }
        }

        [Fact]
        public void PolyhatchHatchesTheSquareXorTheCircleInRedTurnedAboutY()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    Forms.Click(form, "btPolyhatch_Click");
                    sdDocument doc = Forms.Document(form);
                    // The handler's circle is rebuilt with GetCirclePoint(20, origin, 10), so the
                    // XOR check tests against the same 20-gon.
                    AssertSquareXorCircleHatch(doc, (sdPolyhatch)doc.Entities.Single(), sdCircle.GetCirclePoint(20, P(0, 0, 0), 10.0).ToArray());
                    return 0;
                });
            }
        }

        /// <summary>The handler's steps with a 20-point circle of its own, from the angle 0.</summary>
        [Fact]
        public void PolyhatchOfTheSameStepsWithOwnCirclePoints()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    sdDocument doc = Forms.Document(form);
                    // Twenty points of radius 10 at steps of pi/10 (18 degrees), starting at angle
                    // 0 on the x axis.
                    Point3D[] circle = Enumerable.Range(0, 20).Select(i => P(10 * Math.Cos(i * Math.PI / 10), 10 * Math.Sin(i * Math.PI / 10), 0)).ToArray();
                    sdPolyhatch hatch = doc.AddPolyhatch();
                    hatch.HatchPattern = doc.HatchPatterns[1];
                    hatch.AddPolyPath(new Point3DList(new[] { P(0, 0, 0), P(10, 0, 0), P(10, 10, 0), P(0, 10, 0) }), 0);
                    hatch.AddPolyPath(new Point3DList(circle), 1);
                    hatch.RegenAll();
                    hatch.LineColor.FromSystemColor(Color.Red);
                    // Turned 45 degrees about the y axis through the origin; the shared assertion
                    // undoes this turn.
                    hatch.Rotate(P(0, 0, 0), P(0, 1, 0), 45);
                    doc.ZoomAll();
                    // ZoomAll and Refresh make the control draw a frame after the rotation, before
                    // the hatch is checked.
                    Forms.Control(form).Refresh();
                    AssertSquareXorCircleHatch(Forms.Document(form), hatch, circle);
                    return 0;
                });
            }
        }

        /// <summary>
        /// Checks pattern 1, the red colour and that the hatch has left the z = 0 plane. Back in
        /// the plane, every segment must lie in exactly one of square and circle, and the total
        /// length must be near the expected value.
        /// </summary>
        private static void AssertSquareXorCircleHatch(sdDocument doc, sdPolyhatch hatch, Point3D[] circle)
        {
            Assert.Same(doc.HatchPatterns[1], hatch.HatchPattern);
            Assert.Equal(Color.Red.ToArgb(), hatch.LineColor.RGBColor.ToArgb());
            Point3D[] points = Segments(hatch);
            // A point more than 1 off the plane shows that the 45-degree turn about y moved the
            // lines.
            Assert.Contains(points, p => Math.Abs(p.z) > 1);

            // The opposite turn brings the points back to z = 0, where square and circle are
            // tested in x and y.
            sdMatrix undo = new sdMatrix();
            undo.Rotate(P(0, 0, 0), P(0, 1, 0), -45);
            undo.TransFormPts(points);
            Assert.All(points, p => Assert.Equal(0, p.z, 9));
            double length = 0;
            // Points come in pairs, the start and end of one segment; the segment's midpoint
            // decides which region it lies in.
            for (int i = 0; i < points.Length; i += 2)
            {
                Point3D middle = points[i].midPoint(points[i + 1]);
                bool inSquare = middle.x > 0 && middle.x < 10 && middle.y > 0 && middle.y < 10;
                // PointInPolygon counts as inside only when it returns 1.
                bool inCircle = sdMath.PointInPolygon(middle, circle, circle.Length) == 1;
                Assert.True(inSquare ^ inCircle, "segment at " + middle.x + ", " + middle.y);
                length += points[i].Distance(points[i + 1]);
            }
            // Two families of lines 0.375 apart over the area of square XOR 20-gon.
            double polygon = 0.5 * 20 * 100 * Math.Sin(Math.PI / 10);
            double area = polygon + 100 - 2 * polygon / 4;
            // Two families at 0.375 give about 2 * 254.5 / 0.375 = 1357 units of line, accepted
            // within 2 percent either way.
            Assert.InRange(length, 0.98 * 2 * area / 0.375, 1.02 * 2 * area / 0.375);
        }

        /// <summary>
        /// Clicks the Polyface handler and checks its two faces, the face and vertex normals,
        /// shading, colour, transparency and the arrange list it is drawn from.
        /// </summary>
        [Fact]
        public void PolyfaceHasTwoShadedFacesWithNormalsInMagenta()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    Forms.Click(form, "btPolyface_Click");
                    sdDocument doc = Forms.Document(form);
                    sdPolyface polyface = (sdPolyface)doc.Entities.Single();

                    Assert.Equal(6, polyface.VertexList.Count);
                    Assert.Equal(6, polyface.Vertices.Count);
                    // The second face shares vertices 1 and 2 with the first.
                    Assert.Equal(new[] { 0, 1, 2, 3 }, polyface.FaceList[0].VertexIndices);
                    Assert.Equal(new[] { 1, 2, 5, 4 }, polyface.FaceList[1].VertexIndices);
                    AssertPoints(new[] { P(0, 0, 1), P(1, 0, 0) }, polyface.FaceList.Select(f => f.GetNormal()).ToArray());
                    double h = Math.Sqrt(0.5);
                    // Vertices 1 and 2 belong to both faces, so their normals are (0,0,1) and
                    // (1,0,0) averaged and normalized to (h,0,h), with h = sqrt(0.5); the other
                    // vertices keep their one face's normal.
                    AssertPoints(new[] { P(0, 0, 1), P(h, 0, h), P(h, 0, h), P(0, 0, 1), P(1, 0, 0), P(1, 0, 0) },
                        polyface.Vertices.Select(v => v.VertexNormal).ToArray());

                    Assert.True(polyface.ShadedOn);
                    Assert.Equal(Color.Magenta.ToArgb(), polyface.LineColor.RGBColor.ToArgb());
                    Assert.Equal(100, polyface.Transparency);
                    // The last drawn frame put the polyface in the Shaded list and nothing in
                    // Wires.
                    Assert.Same(polyface, ArrangeList(doc, "Shaded").Cast<sdBase>().Single());
                    Assert.Empty(ArrangeList(doc, "Wires"));
                    return 0;
                });
            }
        }

        #endregion

        #region The rules they rest on

        /// <summary>
        /// A square with a hole, and an island inside the hole; Pattern(0, 0, 0.5, 0, 1) gives
        /// horizontal lines y = 0.5 + k.
        /// </summary>
        [Fact]
        public void HatchClipsToPathsWithHolesByTheEvenOddRule()
        {
            using (Licence.Granted())
            {
                sdPolyhatch hatch = new sdPolyhatch();
                hatch.HatchPattern = Pattern(0, 0, 0.5, 0, 1);
                hatch.AddPolyPath(new Point3DList(new[] { P(0, 0, 0), P(10, 0, 0), P(10, 10, 0), P(0, 10, 0) }), 0);
                hatch.AddPolyPath(new Point3DList(new[] { P(3, 3, 0), P(7, 3, 0), P(7, 7, 0), P(3, 7, 0) }), 1);
                hatch.AddPolyPath(new Point3DList(new[] { P(4, 4, 0), P(6, 4, 0), P(6, 6, 0), P(4, 6, 0) }), 1);
                hatch.RegenAll();
                Point3D[] points = Segments(hatch);
                // Lines y = 0.5 ... 9.5: one part outside the hole, two across it, three across the island.
                Assert.Equal(2 * (6 * 1 + 2 * 2 + 2 * 3), points.Length);
                // Lines y 0.5 to 2.5 and 7.5 to 9.5 give one part each, 3.5 and 6.5 give two, and
                // 4.5 and 5.5 give three. On y = 5.5 the parts run 0 to 3, 4 to 6 and 7 to 10.
                AssertPoints(new[] { P(0, 5.5, 0), P(3, 5.5, 0), P(4, 5.5, 0), P(6, 5.5, 0), P(7, 5.5, 0), P(10, 5.5, 0) },
                    points.Where(p => Math.Abs(p.y - 5.5) < Tolerance).OrderBy(p => p.x).ToArray());
            }
        }

        [Fact]
        public void HatchLinesFollowThePatternAngleSpacingBaseAndDashes()
        {
            using (Licence.Granted())
            {
                sdPolyhatch hatch = new sdPolyhatch();
                hatch.HatchPattern = Pattern(45, 0.5, 0, 0, 0.25);
                hatch.AddPolyPath(new Point3DList(new[] { P(0, 0, 0), P(2, 0, 0), P(2, 2, 0), P(0, 2, 0) }), 0);
                hatch.RegenAll();
                Point3D[] points = Segments(hatch);
                // Worked: over the 2 by 2 square, (y - x + 0.5) / sqrt(2) / 0.25 ranges from about
                // -4.24 to 7.07, so the whole steps -4 to 7 give twelve lines.
                Assert.Equal(2 * 12, points.Length);
                for (int i = 0; i < points.Length; i += 2)
                {
                    // Equal rise and run, so each segment lies at 45 degrees.
                    Assert.Equal(points[i + 1].x - points[i].x, points[i + 1].y - points[i].y, 9);
                    // Distance across the lines from the base point, in steps of 0.25.
                    double across = (points[i].y - (points[i].x - 0.5)) / Math.Sqrt(2) / 0.25;
                    Assert.Equal(Math.Round(across), across, 9);
                }

                // Dashes 0.5 on, 0.5 off from each line's origin; the next line 1 up and 0.5 along.
                hatch.HatchPattern = Pattern(0, 0, 0.5, 0.5, 1, 0.5, -0.5);
                hatch.RegenAll();
                points = Segments(hatch);
                // Worked: the lines at y 0.5 and 1.5 cross the square over a length of 2, and 0.5
                // on, 0.5 off gives two dashes on each, four segments in all.
                Assert.Equal(2 * 4, points.Length);
                for (int i = 0; i < points.Length; i += 2)
                {
                    double line = points[i].y - 0.5;
                    Assert.Equal(0.5, points[i + 1].x - points[i].x, 9);
                    // Dash starts, shifted back by 0.5 for each line above the first, fall on
                    // whole numbers of x.
                    Assert.Equal(0, Math.IEEERemainder(points[i].x - 0.5 * line, 1.0), 9);
                }
            }
        }

        /// <summary>
        /// Builds a polyface directly, with a face tilted 45 degrees and a flat face at z = 10
        /// sharing two vertices. Then checks the face normals and the vertex normals averaged from
        /// them.
        /// </summary>
        [Fact]
        public void FaceNormalsAndAveragedVertexNormals()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    sdPolyface polyface = Forms.Document(form).AddPolyface(new Point3DList(new[] {
                        P(0, 0, 0), P(10, 0, 0), P(10, 10, 10), P(0, 10, 10), P(0, 20, 10), P(10, 20, 10) }));
                    // Indices are given one-based; the negative fourth index keeps its sign when
                    // shifted, so -4 becomes -3.
                    polyface.AddFace(new Face3d(1, 2, 3, -4));
                    polyface.AddFace(new Face3d(4, 3, 6, 5));
                    Assert.Equal(new[] { 0, 1, 2, -3 }, polyface.FaceList[0].VertexIndices);

                    double h = Math.Sqrt(0.5);
                    // The first face rises from z 0 to 10 as y goes from 0 to 10, so its normal is
                    // (0,-h,h); the second, on vertices 3, 2, 5, 4 at z 10, is flat with normal
                    // (0,0,1).
                    AssertPoints(new[] { P(0, -h, h), P(0, 0, 1) }, polyface.FaceList.Select(f => f.GetNormal()).ToArray());
                    // Vertex normals are read only after this recomputation.
                    polyface.ReComputeFaceAndVertexNormal();
                    // Vertices 2 and 3 lie on both faces, so theirs is (0,-h,h) + (0,0,1) =
                    // (0,-h,1+h) normalized; vertices 0 and 1 keep the tilted normal, and 4 and 5
                    // the flat one.
                    Point3D shared = P(0, -h, 1 + h);
                    shared.Normalize();
                    AssertPoints(new[] { P(0, -h, h), P(0, -h, h), shared, shared, P(0, 0, 1), P(0, 0, 1) },
                        polyface.Vertices.Select(v => v.VertexNormal).ToArray());
                    return 0;
                });
            }
        }

        /// <summary>
        /// Scales a pattern line, serializes it and reads it back into a fresh line.
        /// </summary>
        [Fact]
        public void PatternLineScalesAndReadsBackWhatItWrites()
        {
            using (Licence.Granted())
            {
                sdPatternLine line = Pattern(135, 1, 2, 0.25, 0.5, 0.5, -0.25, 0).HatchLines[0];
                // Worked from the values read back: base (1,2) becomes (2,8) and offset (0.25,0.5)
                // becomes (0.5,2), x times 2 and y times 4. The dashes 0.5, -0.25, 0 are doubled,
                // and the angle is unchanged.
                line.ApplyScale(2, 4);
                MemoryStream stream = new MemoryStream();
                line.Serialize(new BinaryWriter(stream));
                stream.Position = 0;
                sdPatternLine read = new sdPatternLine();
                read.Deserialize(new BinaryReader(stream));
                Assert.Equal(135, read.Angle);
                Assert.Equal(new[] { 2.0, 8.0, 0.5, 2.0 }, new[] { read.BaseX, read.BaseY, read.OffsetX, read.OffsetY });
                Assert.Equal(new[] { 1.0, -0.5, 0 }, read.Dashs);
                // The read consumed exactly what was written.
                Assert.Equal(stream.Length, stream.Position);
            }
        }

        #endregion

        private static Point3D P(double x, double y, double z)
        {
            return new Point3D(x, y, z);
        }

        /// <summary>
        /// The hatch's generated points, two per line segment.
        /// </summary>
        private static Point3D[] Segments(sdPolyhatch hatch)
        {
            Point3D[] points = null;
            hatch.GetGeneratedPoints(ref points);
            return points;
        }

        /// <summary>
        /// A pattern of one line with the given angle, base point, offset to the next line and dash
        /// lengths; as the dash test uses them, positive lengths are drawn and negative ones are
        /// gaps.
        /// </summary>
        private static sdHatchPattern Pattern(int angle, double baseX, double baseY, double offsetX, double offsetY, params double[] dashes)
        {
            sdPatternLine line = new sdPatternLine();
            line.Angle = angle;
            line.BaseX = baseX;
            line.BaseY = baseY;
            line.OffsetX = offsetX;
            line.OffsetY = offsetY;
            line.Dashs.AddRange(dashes);
            sdHatchPattern pattern = new sdHatchPattern();
            pattern.HatchLines.Add(line);
            return pattern;
        }

        /// <summary>The arrange list of that name that the document's last frame was drawn from.</summary>
        private static IList ArrangeList(sdDocument doc, string name)
        {
            // The private sceneRenderer field is looked up on sdDrawArea and read from the
            // document instance, then its arrangeContext, then that context's public field of the
            // given name.
            object renderer = typeof(sdDrawArea).GetField("sceneRenderer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(doc);
            object context = renderer.GetType().GetField("arrangeContext", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(renderer);
            return (IList)context.GetType().GetField(name).GetValue(context);
        }

        /// <summary>
        /// Compares point arrays in order, each within 1e-9 by distance, and names the first index
        /// that misses.
        /// </summary>
        private static void AssertPoints(Point3D[] expected, Point3D[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.True(expected[i].Distance(actual[i]) < 1e-9, "point " + i + ": " + actual[i].x + ", " + actual[i].y + ", " + actual[i].z);
        }
    }
}
