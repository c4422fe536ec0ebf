/*
 * Drives the Solid and Transformation sample forms, plus a bare control, and checks what reaches
 * OpenGL: the render lists polyfaces and solids are arranged into, the shade model, each pass's
 * viewport and matrices, polygons and normals from GL feedback, saved images and a printed page.
 * OnForm runs a form with the current folder set to the test binaries and restores it afterwards.
 * RecordPasses hooks OnDrawAfter so each drawing pass leaves a Pass snapshot of GL state, read in
 * order once the drawing is done. Private fields and methods are reached by reflection, so these
 * tests depend on those member names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Solid;
using QuataFen.Professional;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Tao.OpenGl;
using Xunit;

namespace QuataFen.Tests
{
    public class DisplayTests
    {
        private static string Bin
        {
            // The folder of the test assembly, taken from its CodeBase URI and turned into a local
            // path.
            get { return Path.GetDirectoryName(new Uri(typeof(DisplayTests).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>Runs test on the shown form of 006 or 007 (which opens its drawing from the current folder).</summary>
        private static T OnForm<T>(Type formType, Func<Form, sdDocument, T> test)
        {
            using (Licence.Granted())
            {
                string previous = Environment.CurrentDirectory;
                // The folder is swapped only while the form runs and put back in finally, even
                // when the test throws, so later tests keep their own current folder.
                Environment.CurrentDirectory = Bin;
                try
                {
                    return Forms.Run(() => (Form)System.Activator.CreateInstance(formType), form => test(form, Forms.Document(form)));
                }
                finally
                {
                    Environment.CurrentDirectory = previous;
                }
            }
        }

        /// <summary>
        /// Raises the control's protected OnMouseMove by reflection with no button held, then pumps
        /// pending messages with DoEvents before the caller checks the result.
        /// </summary>
        private static void MoveMouse(QuataFenCtrl control, int x, int y)
        {
            MethodInfo move = typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                move.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            Application.DoEvents();
        }

        private static IList ArrangeList(sdDocument doc, string name)
        {
            // Walks private state: sceneRenderer on sdDrawArea, arrangeContext on that, then a
            // public field named by the caller such as Shaded, Gouraud or Wires.
            object renderer = typeof(sdDrawArea).GetField("sceneRenderer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(doc);
            object context = renderer.GetType().GetField("arrangeContext", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(renderer);
            return (IList)context.GetType().GetField(name).GetValue(context);
        }

        private static sdPolyface AddSquare(sdDocument doc)
        {
            // A 10 by 10 square in the x-y plane as one four-cornered face; the face indexes run 1
            // to 4 over the four points, and normals are recomputed once the face is added.
            sdPolyface polyface = doc.AddPolyface(new Point3DList(new[] {
                new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0), new Point3D(0, 10, 0) }));
            polyface.AddFace(new Face3d(1, 2, 3, 4));
            polyface.ReComputeFaceAndVertexNormal();
            return polyface;
        }

        private static int ShadeModel()
        {
            int[] model = new int[1];
            // Reads the current context's GL_SHADE_MODEL, expected to be GL_FLAT after the flat
            // shading button and GL_SMOOTH after Gouraud.
            Gl.glGetIntegerv(Gl.GL_SHADE_MODEL, model);
            return model[0];
        }

        /// <summary>What one pass of a frame was drawn with, read in an OnDrawAfter handler.</summary>
        private class Pass
        {
            /// <summary>
            /// Viewport is x, y, width and height, counted from the bottom left as GL does; both
            /// matrices come back column-major.
            /// </summary>
            public int[] Viewport = new int[4];
            public double[] Projection = new double[16];
            public double[] ModelView = new double[16];
            public double[] Raster = new double[4];

            public static Pass Read()
            {
                Pass pass = new Pass();
                Gl.glGetIntegerv(Gl.GL_VIEWPORT, pass.Viewport);
                Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, pass.Projection);
                Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, pass.ModelView);
                // The current raster position in window coordinates, y counted up from the bottom.
                Gl.glGetDoublev(Gl.GL_CURRENT_RASTER_POSITION, pass.Raster);
                return pass;
            }

            /// <summary>The normalised device coordinates of a world point in this pass.</summary>
            public Point3D Ndc(Point3D p)
            {
                // Model-view then projection, followed by the divide by w; a point at the middle
                // of the viewport gives (0, 0) and one on its right edge gives x 1.
                double[] v = Apply(Projection, Apply(ModelView, new[] { p.x, p.y, p.z, 1 }));
                return new Point3D(v[0] / v[3], v[1] / v[3], v[2] / v[3]);
            }

            private static double[] Apply(double[] m, double[] v)
            {
                double[] r = new double[4];
                for (int row = 0; row < 4; row++)
                    for (int k = 0; k < 4; k++)
                        r[row] += m[k * 4 + row] * v[k];
                return r;
            }
        }

        /// <summary>
        /// The polygons drawn while draw runs, from GL's feedback: each corner its window x and y
        /// (y up) and its red, green and blue.
        /// </summary>
        private static List<string[]> PolygonsDrawn(Action draw)
        {
            // In GL_3D_COLOR feedback each vertex takes seven floats, x, y and z then four colour
            // values; the buffer of 65536 floats must hold a whole frame's records.
            float[] buffer = new float[65536];
            Gl.glFeedbackBuffer(buffer.Length, Gl.GL_3D_COLOR, buffer);
            Gl.glRenderMode(Gl.GL_FEEDBACK);
            draw();
            // Going back to GL_RENDER returns how many floats feedback wrote.
            int count = Gl.glRenderMode(Gl.GL_RENDER);
            List<string[]> polygons = new List<string[]>();
            for (int i = 0; i < count;)
            {
                int token = (int)buffer[i++];
                // Each record starts with a token: a point carries one vertex, a polygon has its
                // corner count right after the token, and any other token is read as two vertices,
                // as lines are.
                int corners = token == Gl.GL_POINT_TOKEN ? 1 : token == Gl.GL_POLYGON_TOKEN ? (int)buffer[i++] : 2;
                string[] polygon = new string[corners];
                for (int k = 0; k < corners; k++, i += 7)
                    polygon[k] = string.Format("{0:0.##} {1:0.##} {2:0.##} {3:0.##} {4:0.##}", buffer[i], buffer[i + 1], buffer[i + 3], buffer[i + 4], buffer[i + 5]);
                // Only polygons are returned; other records are read just to step past them.
                if (token == Gl.GL_POLYGON_TOKEN)
                    polygons.Add(polygon);
            }
            return polygons;
        }

        private static List<Pass> RecordPasses(sdDocument doc)
        {
            List<Pass> passes = new List<Pass>();
            // Each OnDrawAfter call appends a snapshot; the handler is never removed, so callers
            // clear the list or count it around the drawing they check.
            doc.OnDrawAfter += (sender, render) => passes.Add(Pass.Read());
            return passes;
        }

        private static void AssertNear(double x, double y, Point3D actual, double tolerance)
        {
            // Compares only x and y, each within the tolerance; z is ignored.
            Assert.True(Math.Abs(actual.x - x) < tolerance && Math.Abs(actual.y - y) < tolerance,
                "expected " + x + ", " + y + " but was " + actual.x + ", " + actual.y);
        }

        #region The jobs, through the programs

        [Theory]
        [InlineData(typeof(Solid.Form1), "button1_Click")]
        [InlineData(typeof(Transformation.Form1), "butWire_Click")]
        public void ShadingButtonsSetTheListPolyfacesAndSolidsAreDrawnFromAndTheShadeModel(Type formType, string wire)
        {
            // Both programs share the flat and Gouraud handler names but name their wireframe
            // handler differently, so it comes in as wire.
            OnForm(formType, (form, doc) =>
            {
                sdPolyface polyface = AddSquare(doc);
                doc.AddSolidBox(new Point3D(20, 20, 0), 10, 10, 10);
                // The solid box is the last entity added, after the square polyface.
                object solid = doc.Entities[doc.Entities.Count - 1];
                Forms.Click(form, "butShade_Click");
                // After each click both entities must be in that mode's list and the polyface gone
                // from the previous one, so switching modes moves entities between lists.
                Assert.Contains(polyface, ArrangeList(doc, "Shaded").Cast<object>());
                Assert.Contains(solid, ArrangeList(doc, "Shaded").Cast<object>());
                Assert.Equal(Gl.GL_FLAT, ShadeModel());
                Forms.Click(form, "butGouraud_Click");
                Assert.Contains(polyface, ArrangeList(doc, "Gouraud").Cast<object>());
                Assert.Contains(solid, ArrangeList(doc, "Gouraud").Cast<object>());
                Assert.DoesNotContain(polyface, ArrangeList(doc, "Shaded").Cast<object>());
                Assert.Equal(Gl.GL_SMOOTH, ShadeModel());
                Forms.Click(form, wire);
                Assert.Contains(polyface, ArrangeList(doc, "Wires").Cast<object>());
                Assert.Contains(solid, ArrangeList(doc, "Wires").Cast<object>());
                Assert.DoesNotContain(polyface, ArrangeList(doc, "Gouraud").Cast<object>());
                return 0;
            });
        }

        [Theory]
        [InlineData(typeof(Solid.Form1))]
        [InlineData(typeof(Transformation.Form1))]
        public void MouseMoveShowsTheWorldPointUnderTheCursorInTheStatusBar(Type formType)
        {
            OnForm(formType, (form, doc) =>
            {
                // The form's private status label is read as two pixel numbers, the word world,
                // then three world coordinates.
                ToolStripStatusLabel label = (ToolStripStatusLabel)form.GetType()
                    .GetField("toolStripStatusLabel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                MoveMouse(Forms.Control(form), 123, 87);
                string[] parts = label.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "123", "87", "world" }, new[] { parts[0], parts[1], parts[2] });
                Point3D world = new Point3D(double.Parse(parts[3]), double.Parse(parts[4]), double.Parse(parts[5]));
                // Mapping the shown world point back must land within half a pixel of (123, 87),
                // leaving room for the printed coordinates' rounding.
                AssertNear(123, 87, doc.GetWindowPoint(world), 0.5);
                return 0;
            });
        }

        [Theory]
        [InlineData(typeof(Solid.Form1))]
        [InlineData(typeof(Transformation.Form1))]
        public void TheMagnifierFollowsTheCursorFourTimesEnlargedAndGoesWhenOff(Type formType)
        {
            OnForm(formType, (form, doc) =>
            {
                QuataFenCtrl control = Forms.Control(form);
                int height = control.ClientSize.Height;
                // Passes are hooked before the magnifier is switched on, so every frame after that
                // is recorded.
                List<Pass> passes = RecordPasses(doc);
                ((CheckBox)Ui.Find(form, "chkMagnifier")).Checked = true;
                foreach (Point cursor in new[] { new Point(300, 200), new Point(150, 260) })
                {
                    passes.Clear();
                    MoveMouse(control, cursor.X, cursor.Y);
                    Point3D centre = doc.GetMapPoint(new Point2D(cursor.X, cursor.Y));
                    Point3D right = doc.GetMapPoint(new Point2D(cursor.X + 25, cursor.Y));
                    Point3D up = doc.GetMapPoint(new Point2D(cursor.X, cursor.Y - 25));
                    // The last pass of the frame is the magnifier's and the one before it is the
                    // main view's.
                    Pass magnifier = passes[passes.Count - 1];
                    // The 200 by 200 viewport is centred on the cursor with y flipped to GL's
                    // bottom-up order: at (300, 200) it starts at x 200 and y height - 300.
                    Assert.Equal(new[] { cursor.X - 100, height - cursor.Y - 100, 200, 200 }, magnifier.Viewport);
                    // 50 pixels around the cursor fill the 200 of the magnifier.
                    AssertNear(0, 0, magnifier.Ndc(centre), 1e-6);
                    // Points 25 pixels right or up of the cursor land on the magnifier's edge at
                    // 1, so those pixels span half its 200.
                    AssertNear(1, 0, magnifier.Ndc(right), 1e-6);
                    AssertNear(0, 1, magnifier.Ndc(up), 1e-6);
                    // In the main pass the cursor's position follows from its pixel place: x is 2
                    // * 300 / width - 1 and y is 1 - 2 * 200 / height for the first cursor.
                    AssertNear(cursor.X * 2.0 / control.ClientSize.Width - 1, 1 - cursor.Y * 2.0 / height, passes[passes.Count - 2].Ndc(centre), 1e-6);
                }
                ((CheckBox)Ui.Find(form, "chkMagnifier")).Checked = false;
                passes.Clear();
                // With the magnifier off, moving the mouse must add no pass, so after the refresh
                // only one pass is recorded, covering the whole client area.
                MoveMouse(control, 300, 200);
                doc.Refresh();
                Assert.Single(passes);
                Assert.Equal(new[] { 0, 0, control.ClientSize.Width, height }, passes[0].Viewport);
                return 0;
            });
        }

        // The handlers ask for the file in a SaveFileDialog; the test makes the same call and saves the image itself.
        [Theory]
        [InlineData(typeof(Solid.Form1))]
        [InlineData(typeof(Transformation.Form1))]
        public void SaveImageGivesA1200SquareImageOfTheDrawingOnWhite(Type formType)
        {
            // A unique file in the temp folder, deleted in finally whether or not the checks pass.
            string file = Path.Combine(Path.GetTempPath(), "quatafen-image-" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                OnForm(formType, (form, doc) =>
                {
                    // The window point of (5, 7) taken before and after shows that rendering the
                    // image leaves the on-screen view as it was.
                    Point3D before = doc.GetWindowPoint(new Point3D(5, 7, 0));
                    List<Pass> passes = RecordPasses(doc);
                    // With a null box and a 1200 by 1200 size, the single recorded pass takes that
                    // full size as its viewport.
                    using (Image image = doc.RenderGraphic.SaveImage(null, 1200, 1200))
                    {
                        image.Save(file);
                        // Pixel (600, 17), near the top middle, must be the white background.
                        Assert.Equal(Color.White.ToArgb(), ((Bitmap)image).GetPixel(600, 17).ToArgb());
                    }
                    Assert.Equal(new[] { 0, 0, 1200, 1200 }, passes.Single().Viewport);
                    Point3D after = doc.GetWindowPoint(new Point3D(5, 7, 0));
                    AssertNear(before.x, before.y, after, 1e-9);
                    return 0;
                });
                // Reloading the file shows the saved PNG keeps the 1200 by 1200 size.
                using (Image saved = Image.FromFile(file))
                    Assert.Equal(new Size(1200, 1200), saved.Size);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // There is no printer here, and Mono's preview of the page does not come back from its first
        // look for one; the test makes the form the handler opens (not shown) and draws the page that
        // its PrintDocument would ask for on a bitmap.
        [Theory]
        [InlineData(typeof(Solid.Form1))]
        [InlineData(typeof(Transformation.Form1))]
        public void PrintPreviewsTheDocumentWhosePageIsTheDrawing(Type formType)
        {
            OnForm(formType, (form, doc) =>
            {
                List<Pass> passes = RecordPasses(doc);
                using (PrintSave.FormPrint print = new PrintSave.FormPrint(doc))
                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    // The print form's private printDocument must be the one its preview control
                    // shows.
                    PrintDocument document = (PrintDocument)typeof(PrintSave.FormPrint)
                        .GetField("printDocument", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(print);
                    Assert.Same(document, ((PrintPreviewControl)Ui.Find(print, "previewControl")).Document);
                    // The page is cleared to black first, so only what the handler paints turns
                    // white.
                    graphics.Clear(Color.Black);
                    // Margin bounds 100, 100, 650 by 900 inside an 850 by 1100 page: (425, 550)
                    // and (101, 999) lie inside and must be white, (50, 50) and (425, 1050) lie
                    // outside and must stay black.
                    PrintPageEventArgs args = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    MethodInfo printPage = typeof(PrintSave.FormPrint).GetMethod("PrintDocument_PrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
                    printPage.Invoke(print, new object[] { document, args });
                    Assert.Equal(Color.White.ToArgb(), page.GetPixel(425, 550).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), page.GetPixel(101, 999).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), page.GetPixel(50, 50).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), page.GetPixel(425, 1050).ToArgb());
                }
                // The drawing pass takes the margin's 650 by 900 as its viewport.
                Assert.Equal(new[] { 0, 0, 650, 900 }, passes.Single().Viewport);
                return 0;
            });
        }

        // Flat shading lights each facet of 006's box by its face's normal, Gouraud each corner by its vertex's.
        [Theory]
        [InlineData("butShade_Click", false)]
        [InlineData("butGouraud_Click", true)]
        public void ShadingHandsASolidsFacetsTheNormalsOfItsFacesOrGouraudOfItsCorners(string shading, bool corners)
        {
            OnForm(typeof(Solid.Form1), (form, doc) =>
            {
                Forms.Click(form, "butBox_Click");
                // The box button must leave exactly one entity, an sd3dSolid.
                sd3dSolid box = (sd3dSolid)doc.Entities.Single();
                Forms.Click(form, shading);
                // The refresh is drawn in feedback mode, and the normals read from
                // Gl.FeedbackNormals are then compared with the solid's.
                PolygonsDrawn(doc.Refresh);
                // Normals are rounded to six places, printed to three, with + 0 turning -0 into 0,
                // then de-duplicated and sorted, so only the sets of distinct normals are
                // compared, not their order or count.
                Func<IEnumerable<Point3D>, string[]> distinct = normals => normals
                    .Select(n => string.Format("{0:0.###} {1:0.###} {2:0.###}", Math.Round(n.x, 6) + 0, Math.Round(n.y, 6) + 0, Math.Round(n.z, 6) + 0))
                    .Distinct().OrderBy(n => n).ToArray();
                // Gouraud expects each vertex's Normal and flat shading each face's OPNormal.
                IEnumerable<Point3D> expected = corners ? box.Vertices.Select(v => v.Normal) : box.Faces.Select(f => f.OPNormal);
                Assert.Equal(distinct(expected), distinct(Gl.FeedbackNormals.Select(n => new Point3D(n[0], n[1], n[2]))));
                return 0;
            });
        }

        // 006 starts with a background from white at the bottom to grey-blue at the top.
        [Fact]
        public void AFrameDrawsTheBackgroundBehindTheDrawingAndAnImageToSaveDoesNot()
        {
            OnForm(typeof(Solid.Form1), (form, doc) =>
            {
                Size size = Forms.Control(form).ClientSize;
                Forms.Click(form, "butBox_Click");
                Forms.Click(form, "butShade_Click");
                List<string[]> frame = PolygonsDrawn(doc.Refresh);
                string w = size.Width.ToString(), h = size.Height.ToString();
                // The first polygon of the frame is the background quad, its corners bottom-left,
                // bottom-right, top-right, top-left with y up, white along the bottom and the
                // grey-blue colour along the top.
                Assert.Equal(new[] { "0 0 1 1 1", w + " 0 1 1 1", w + " " + h + " 0.47 0.6 0.64", "0 " + h + " 0.47 0.6 0.64" }, frame[0]);
                List<string[]> image = PolygonsDrawn(() => doc.RenderGraphic.SaveImage(null, 100, 100).Dispose());
                // The saved image draws the same polygons without the background, so exactly one
                // fewer, twelve in all.
                Assert.Equal(frame.Count - 1, image.Count);
                Assert.Equal(12, image.Count);
                return 0;
            });
        }

        [Fact]
        public void TransformationLabelsTheBoundCornersInItsBitmapFontOfSize10()
        {
            OnForm(typeof(Transformation.Form1), (form, doc) =>
            {
                // The form's private box field holds the bounds whose corners it labels.
                sdBox box = (sdBox)form.GetType().GetField("box", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                List<Pass> passes = RecordPasses(doc);
                doc.Refresh();
                Pass frame = passes.Single();
                // The form's own handler ran first; the raster position is where "Bound max" went.
                Point3D max = doc.GetWindowPoint(box.max);
                int height = Forms.Control(form).ClientSize.Height;
                // Raster x equals the window x, and raster y is the window y flipped, since GL
                // counts up from the bottom.
                Assert.Equal(max.x, frame.Raster[0], 6);
                Assert.Equal(height - max.y, frame.Raster[1], 6);

                // The active bitmap font's private bitmapSize must be 10, and GL's list base must
                // be the display list the renderer keeps under the font's style followed by /10.
                FieldInfo size = typeof(sdBitTextStyle).GetField("bitmapSize", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(10, (int)size.GetValue(doc.ActiveBitmapFont));
                IDictionary lists = (IDictionary)typeof(sdRender).GetField("bitmapFontLists", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(doc.RenderGraphic);
                int[] listBase = new int[1];
                Gl.glGetIntegerv(Gl.GL_LIST_BASE, listBase);
                Assert.Equal(lists[doc.ActiveBitmapFont.Style + "/10"], listBase[0]);
                return 0;
            });
        }

        // A transparent control draws through a context with an alpha channel; its image is drawn off the screen all the same.
        [Fact]
        public void ATransparentControlSavesAnImageOnWhite()
        {
            using (Licence.Granted())
            {
                Ui.Run(() =>
                {
                    using (Form form = new Form())
                    {
                        // A bare control on a plain form, not a sample program; its document is
                        // set transparent before the form is shown.
                        QuataFenCtrl control = new QuataFenCtrl();
                        control.Document.isTransparent = true;
                        form.Controls.Add(control);
                        form.Show();
                        control.Document.Refresh();
                        // Pixel (50, 50), the middle of the 100 by 100 image, must read white.
                        using (Image image = control.Document.RenderGraphic.SaveImage(null, 100, 100))
                            Assert.Equal(Color.White.ToArgb(), ((Bitmap)image).GetPixel(50, 50).ToArgb());
                        form.Close();
                        return 0;
                    }
                });
            }
        }

        #endregion

        #region The rules they rest on

        // The square box between (-10, 0) and (10, 20) fills the narrower side of the image.
        [Theory]
        [InlineData(300, 200, 2.0 / 3, 1)]
        [InlineData(200, 300, 1, 2.0 / 3)]
        public void AnImageOfABoxShowsTheBoxAtTheImagesAspect(int width, int height, double x, double y)
        {
            // A 300 by 200 image lets the 20 by 20 box fill y from -1 to 1, leaving x 200 of 300
            // pixels, that is ±2/3; a 200 by 300 image swaps the two.
            OnForm(typeof(Solid.Form1), (form, doc) =>
            {
                List<Pass> passes = RecordPasses(doc);
                sdBox box = new sdBox();
                box.min = new Point3D(-10, 0, 0);
                box.max = new Point3D(10, 20, 0);
                using (Image image = doc.RenderGraphic.SaveImage(box, width, height))
                    Assert.Equal(new Size(width, height), image.Size);
                Pass pass = passes.Single();
                // The single pass takes the image's whole size as its viewport.
                Assert.Equal(new[] { 0, 0, width, height }, pass.Viewport);
                // The box corners map to (-x, -y) and (x, y) to nine decimals, so the box sits
                // centred in the image.
                AssertNear(-x, -y, pass.Ndc(box.min), 1e-9);
                AssertNear(x, y, pass.Ndc(box.max), 1e-9);
                return 0;
            });
        }

        #endregion
    }
}
