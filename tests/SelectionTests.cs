/*
 * Checks how entities get selected, by windows, clicks, drags and type filters, on the Selection
 * sample's form and on bare controls. Selection() grants the licence, runs form 005 and sets its
 * private settings' mode and filter before the test clicks its buttons. Results are read as sorted
 * type names of the entities coloured red or white by the form, from the document's selection
 * list, or from what the renderer drew as selected. Mouse.FeedWhile plays mouse actions while a
 * button handler waits for input. The picking rules call sdSelect.SelectRect directly or click a
 * plain control whose pixels match world units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.Professional;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;
using SelectionMode = QuataFen.Objects.Constants.SelectionMode;

namespace QuataFen.Tests
{
    public class SelectionTests
    {
        private static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name; a missing field makes GetField return null
            // and the call throw.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Runs test on 005's form after its Load, with its grid's settings set.</summary>
        private static void Selection(SelectionMode mode, bool filter, Action<Form, QuataFenCtrl, sdDocument> test)
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Selection.Form1(), form =>
                {
                    // The global:: prefix is needed because inside this class the name Selection
                    // means the helper method, which hides the Selection namespace.
                    global::Selection.SelectionSettings settings = Field<global::Selection.SelectionSettings>(form, "settings");
                    // The settings are set before the test so the next selection the form makes
                    // uses them.
                    settings.CurSelMode = mode;
                    settings.Filter = filter;
                    test(form, Forms.Control(form), Forms.Document(form));
                    return 0;
                });
            }
        }

        private static Point3D Pixel(sdDrawArea doc, double x, double y)
        {
            // Converts a world point on the z = 0 plane to the control's pixel coordinates through
            // the current view.
            return doc.GetWindowPoint(new Point3D(x, y, 0));
        }

        private static string[] Names(IEnumerable<sdBase> entities)
        {
            // Type names are sorted, so comparisons ignore entity order; duplicates stay.
            return entities.Select(e => e.GetType().Name).OrderBy(n => n).ToArray();
        }

        private static string[] Red(sdDrawArea doc)
        {
            // Colours are compared with ToArgb, so alpha must match as well as red, green and
            // blue.
            return Names(doc.Entities.Where(e => e.LineColor.RGBColor.ToArgb() == Color.Red.ToArgb()));
        }

        private static string[] White(sdDrawArea doc)
        {
            return Names(doc.Entities.Where(e => e.LineColor.RGBColor.ToArgb() == Color.White.ToArgb()));
        }

        /// <summary>What the last frame drew through the selected path.</summary>
        private static List<sdBase> DrawnSelected(sdDrawArea doc)
        {
            // Reads the private renderer, then the Selected list of its arrange context, filled by
            // the last frame.
            object renderer = typeof(sdDrawArea).GetField("sceneRenderer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(doc);
            return Field<Display.ArrangeContext>(renderer, "arrangeContext").Selected;
        }

        // The window (-10,0)-(10,10) holds the whole line; the circle and the text cross it.
        [Theory]
        [InlineData(SelectionMode.AllInWindow, new[] { "sdLine" })]
        [InlineData(SelectionMode.CrossWindow, new[] { "sdCircle", "sdLine", "sdText" })]
        public void AutoSelectTurnsWhatItsWindowSelectsRedAndOutlinesTheWindow(SelectionMode mode, string[] selected)
        {
            Selection(mode, false, (form, control, doc) =>
            {
                int frames = 0;
                doc.OnDrawAfter += (sender, render) => frames++;
                // The auto-select handler reports the count in a message box;
                // AnsweringMessageBoxes closes it and returns the texts shown.
                List<string> shown = Ui.AnsweringMessageBoxes(() => Forms.Click(form, "butAutoSelect_Click"));
                Assert.Equal(new[] { "selected object count " + selected.Length }, shown);
                Assert.Equal(selected, Red(doc));
                // The form's private selectAuto flag records that auto-select ran.
                Assert.True(Field<bool>(form, "selectAuto"));
                Assert.True(frames > 0);
            });
        }

        [Theory]
        [InlineData(SelectionMode.AllInWindow, false, new[] { "sdCircle", "sdLine", "sdText" })]
        [InlineData(SelectionMode.AllInWindow, true, new[] { "sdCircle" })]
        public void SelectTakesAWindowDraggedOnTheControlAndTheFilterKeepsTheCircle(SelectionMode mode, bool filter, string[] selected)
        {
            Selection(mode, filter, (form, control, doc) =>
            {
                // The window lies one unit outside the bounding box on every side, dragged from
                // top left to bottom right.
                sdBox box = doc.GetBoundingBox();
                Point3D from = Pixel(doc, box.min.x - 1, box.max.y + 1), to = Pixel(doc, box.max.x + 1, box.min.y - 1);
                // The select handler waits for mouse input, so the down, a move to the midpoint,
                // the final move and the up are fed while it runs.
                Mouse.FeedWhile(() => Forms.Click(form, "butSelect_Click"),
                    () => Mouse.Down(control, from), () => Mouse.Move(control, from.midPoint(to)),
                    () => Mouse.Move(control, to), () => Mouse.Up(control, to));
                Assert.Equal(selected, Red(doc));
                // The sample holds three entities, so each one not selected has to stay white.
                Assert.Equal(3 - selected.Length, White(doc).Length);
                // The document's selection list ends empty after the window has coloured what it
                // selected.
                Assert.Empty(doc.Selections.SelectedObjs);
            });
        }

        // Two clicks give the window as well: one across the circle's left edge only. Select
        // clicked again while the window is awaited waits for the same window.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SelectTakesAWindowOfTwoClicksAlsoWhenClickedAgainWhileItWaits(bool again)
        {
            Selection(SelectionMode.CrossWindow, false, (form, control, doc) =>
            {
                // The two corners (-12,-2) and (-8,2) make a window that straddles the circle's
                // left edge only.
                Point3D first = Pixel(doc, -12, -2), second = Pixel(doc, -8, 2);
                Action[] window = { () => Mouse.Click(control, first), () => Mouse.Move(control, second), () => Mouse.Click(control, second) };
                Action select = () => Forms.Click(form, "butSelect_Click");
                // With again, a second select click runs inside the first one's feeding, and the
                // window's clicks are fed to that inner call.
                Mouse.FeedWhile(select, again ? new Action[] { () => Mouse.FeedWhile(select, window) } : window);
                Assert.Equal(new[] { "sdCircle" }, Red(doc));
            });
        }

        [Fact]
        public void ClearTurnsAllWhiteAndBuiltInPicksTheLineClickedOn()
        {
            Selection(SelectionMode.CrossWindow, false, (form, control, doc) =>
            {
                Ui.AnsweringMessageBoxes(() => Forms.Click(form, "butAutoSelect_Click"));
                // button1 turns every entity white again, so all three count as white.
                Forms.Click(form, "button1_Click");
                Assert.Equal(3, White(doc).Length);

                // Before BuiltIn is clicked, a click on the line selects nothing.
                Mouse.Click(control, Pixel(doc, -2.4, 2.4));
                Assert.Empty(doc.Selections.SelectedObjs);

                Forms.Click(form, "butBuildIn_Click");
                Mouse.Click(control, Pixel(doc, -2.4, 2.4));
                // After BuiltIn the same click picks the line alone, marks only it as selected,
                // and the renderer draws only it through the selected path.
                sdBase line = Assert.IsType<sdLine>(Assert.Single(doc.Selections.SelectedObjs));
                Assert.Equal(new[] { line }, doc.Entities.Where(e => e.IsSelect));
                Assert.Equal(new[] { line }, DrawnSelected(doc));
            });
        }

        [Fact]
        public void SamplesShowsTheCircleClickedOnInItsGridAndNothingAfterAClickOnEmptySpace()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    Forms.Click(form, "btCircle_Click");
                    Forms.Click(form, "btLine_Click");
                    QuataFenCtrl control = Forms.Control(form);
                    sdDocument doc = control.Document;
                    PropertyGrid grid = Field<PropertyGrid>(form, "propertyGrid1");

                    // A click at (-10,0) picks the circle, and the grid shows exactly that circle.
                    Mouse.Click(control, Pixel(doc, -10, 0));
                    sdBase circle = Assert.IsType<sdCircle>(Assert.Single(doc.Selections.SelectedObjs));
                    Assert.Equal(new object[] { circle }, grid.SelectedObjects);

                    // A click at (5,-5) empties both the selection and the grid and clears the
                    // circle's selected flag.
                    Mouse.Click(control, Pixel(doc, 5, -5));
                    Assert.Empty(doc.Selections.SelectedObjs);
                    Assert.Empty(grid.SelectedObjects);
                    Assert.False(circle.IsSelect);
                    return 0;
                });
            }
        }

        [Fact]
        public void AWindowPointOfSelectionsViewMapsBackToItsWorldPoint()
        {
            Selection(SelectionMode.All, false, (form, control, doc) =>
            {
                Point3D[] points = { new Point3D(-10, 0, 0), new Point3D(10, 10, 0), new Point3D(25, -7, 0) };
                foreach (bool zoomAll in new[] { false, true })
                {
                    if (zoomAll)
                    {
                        // The zoom window and zoom all change the view before the second round, so
                        // the mapping is checked after a view change too.
                        doc.ActiveView.ZoomWindow(new Point2D(10, 10), new Point2D(100, 60));
                        doc.ZoomAll();
                    }
                    foreach (Point3D p in points)
                        Assert.True(doc.GetMapPoint(new Point2D(doc.GetWindowPoint(p))).Distance(p) < 1e-6);
                }
            });
        }

        #region Picking rules

        /// <summary>Runs test on a shown control 400 by 200 pixels: one world unit a pixel, the origin in its middle.</summary>
        private static void OnControl(Action<QuataFenCtrl, sdDocument> test)
        {
            Ui.OnControl(400, 200, (control, doc) =>
            {
                test(control, doc);
                return 0;
            });
        }

        private static bool SelectsIn(sdDocument doc, SelectionMode mode, sdBase entity)
        {
            // A fresh sdSelect each call keeps results from building up between modes.
            sdSelect select = new sdSelect(doc);
            // The world corners (0,20) and (20,0) are passed as pixels, giving the window
            // (0,0)-(20,20).
            select.SelectRect(mode, new Point2D(Pixel(doc, 0, 20)), new Point2D(Pixel(doc, 20, 0)));
            return select.SelectedObjs.Contains(entity);
        }

        // The window is (0,0)-(20,20); its edges belong to it.
        [Theory]
        [InlineData(0, 0, 20, 20, true, true)]
        [InlineData(0, 20, 20, 20, true, true)]
        [InlineData(5, 5, 21, 5, false, true)]
        [InlineData(-5, 25, 25, -5, false, true)]
        [InlineData(-5, 46, 46, -5, false, false)]
        [InlineData(21, 0, 30, 30, false, false)]
        public void AllInWindowTakesLinesInsideItAndCrossWindowAlsoThoseCrossingIt(double x1, double y1, double x2, double y2, bool inside, bool crossing)
        {
            OnControl((control, doc) =>
            {
                sdLine line = doc.AddLine(new Point3D(x1, y1, 0), new Point3D(x2, y2, 0));
                Assert.Equal(inside, SelectsIn(doc, SelectionMode.AllInWindow, line));
                Assert.Equal(crossing, SelectsIn(doc, SelectionMode.CrossWindow, line));
            });
        }

        // A circle around the window is drawn outside it; a filled solid over it covers it.
        [Fact]
        public void CrossWindowTakesWhatIsDrawnAcrossTheWindowNotWhatEnclosesIt()
        {
            OnControl((control, doc) =>
            {
                // Every window corner lies about 14.1 from (10,10), inside the radius of 20, so
                // the outline never crosses the window.
                sdCircle circle = doc.AddCircle(new Point3D(10, 10, 0), 20);
                Assert.False(SelectsIn(doc, SelectionMode.CrossWindow, circle));
                Point3DList corners = new Point3DList();
                corners.Add(new Point3D(-30, -30, 0));
                corners.Add(new Point3D(50, -30, 0));
                corners.Add(new Point3D(50, 50, 0));
                corners.Add(new Point3D(-30, 50, 0));
                // The solid's corners reach past the window on every side, so it counts as
                // crossing but not as inside.
                sdSolid solid = doc.AddSolid(corners);
                Assert.True(SelectsIn(doc, SelectionMode.CrossWindow, solid));
                Assert.False(SelectsIn(doc, SelectionMode.AllInWindow, solid));
            });
        }

        [Theory]
        [InlineData(5, 5, true)]
        [InlineData(6, 5, false)]
        [InlineData(8, 10, true)]
        [InlineData(11, 10, false)]
        public void AClickPicksALineWithinThePickBox(double away, double pickBox, bool picked)
        {
            OnControl((control, doc) =>
            {
                // Per the data the pick box size is a distance in pixels, here world units, with
                // its edge included: 5 away with size 5 is picked, 6 is not.
                doc.GlobalVisualProperty.PickBoxSize = pickBox;
                sdLine line = doc.AddLine(new Point3D(0, -50, 0), new Point3D(0, 50, 0));
                // Redraws with the new line and pick box size before the click.
                doc.Refresh();
                Mouse.Click(control, Pixel(doc, away, 10));
                Assert.Equal(picked, doc.Selections.SelectedObjs.Contains(line));
                Assert.Equal(picked, line.IsSelect);
            });
        }

        [Fact]
        public void AClickPicksOnlyTheNearestOfTheEntitiesInThePickBox()
        {
            OnControl((control, doc) =>
            {
                doc.AddLine(new Point3D(0, -50, 0), new Point3D(0, 50, 0));
                sdLine near = doc.AddLine(new Point3D(3, -50, 0), new Point3D(3, 50, 0));
                doc.Refresh();
                // The click at x = 2 is 2 from the line at x = 0 and 1 from the one at x = 3, so
                // only the nearer line is picked.
                Mouse.Click(control, Pixel(doc, 2, 0));
                Assert.Same(near, Assert.Single(doc.Selections.SelectedObjs));
            });
        }

        // The line runs from (0,0) to (20,0); the drag's window holds its right half only.
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void ADragToTheRightTakesWhatIsInsideItAndToTheLeftWhatCrossesIt(bool leftwards, bool picked)
        {
            OnControl((control, doc) =>
            {
                sdLine line = doc.AddLine(new Point3D(0, 0, 0), new Point3D(20, 0, 0));
                doc.Refresh();
                // Corners (10,10) and (30,-10) enclose x from 10 to 30, the line's right half
                // only.
                Point3D left = Pixel(doc, 10, 10), right = Pixel(doc, 30, -10);
                // Dragged leftwards the window takes what crosses it and picks the line; dragged
                // rightwards it takes only what is inside and leaves the line.
                if (leftwards)
                    Mouse.Drag(control, right, left);
                else
                    Mouse.Drag(control, left, right);
                Assert.Equal(picked, doc.Selections.SelectedObjs.Contains(line));
            });
        }

        [Theory]
        [InlineData(new[] { "sdCircle" }, new[] { "sdCircle" })]
        [InlineData(new[] { "sdLine", "sdArc" }, new[] { "sdArc", "sdLine" })]
        [InlineData(new[] { "sdBase" }, new string[0])]
        public void AFilterKeepsTheEntitiesOfTheClassesNamed(string[] types, string[] kept)
        {
            OnControl((control, doc) =>
            {
                doc.AddCircle(new Point3D(0, 0, 0), 10);
                doc.AddLine(new Point3D(0, 0, 0), new Point3D(10, 0, 0));
                doc.AddArc(new Point3D(0, 0, 0), 0, 90, 5);
                doc.AddText("QuataFen", new Point3D(0, 0, 0), 5);
                sdSelect select = new sdSelect(doc);
                // Mode All with an empty rectangle still takes all four entities, so the filter
                // alone decides what stays.
                select.SelectRect(SelectionMode.All, new Point2D(0, 0), new Point2D(0, 0));
                Assert.Equal(4, select.SelectedObjs.Count);
                sdFilterObject filter = new sdFilterObject();
                filter.Types.AddRange(types);
                // Types are matched by exact class name: naming sdBase keeps nothing, although
                // every entity derives from it.
                select.ApplyFilter(filter);
                Assert.Equal(kept, Names(select.SelectedObjs));
            });
        }

        #endregion
    }
}
