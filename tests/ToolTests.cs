/*
 * Drives the drawing tools with mouse and key events fed to a shown control, then checks the
 * document. Expected points come from doc.GetMapPoint of the clicked pixels, so they hold whatever
 * scale the view has. The tests cover the construction line, circle, three-point and cloud tools,
 * typed points and commands, object snap, polar tracking, grip dragging with undo and redo, zoom,
 * pan and orbit in sample forms, the block, insert and purge dialogs, and the cursor as drawn
 * through OpenGL feedback. Values leave the UI thread as a lambda result when they are asserted
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Professional;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class ToolTests
    {
        /// <summary>Runs check on a shown control 400 by 200 pixels, its document drawn once.</summary>
        private static T OnControl<T>(Func<QuataFenCtrl, sdDocument, T> check)
        {
            // The control is 400 by 200 on a form 100 pixels larger each way; Refresh draws the
            // document once before check runs.
            return Ui.OnControl(400, 200, (control, doc) =>
            {
                doc.Refresh();
                return check(control, doc);
            });
        }

        private static void AssertPoint(Point3D expected, Point3D actual)
        {
            // Each coordinate is compared to 6 decimal places.
            Assert.Equal(expected.x, actual.x, 6);
            Assert.Equal(expected.y, actual.y, 6);
            Assert.Equal(expected.z, actual.z, 6);
        }

        private static List<string> Prompts(sdDocument doc)
        {
            List<string> prompts = new List<string>();
            // The handler stays subscribed and adds every text it is sent, so the list must be
            // taken before the command starts, and its last entry is the latest prompt.
            doc.Inter.OnUpdateCommandTextEx += (sender, text, clear) => prompts.Add(text);
            return prompts;
        }

        [Fact]
        public void ConstructionLineToolAddsALineThroughTheClickedPixels()
        {
            OnControl((control, doc) =>
            {
                List<string> prompts = Prompts(doc);
                // xline takes a base point and a point the line runs through; Escape ends the
                // command, whose last prompt is " R> ".
                doc.SetCommandDrawEx("xline");
                Pointer.Click(control, 120, 80);
                Pointer.Click(control, 300, 40);
                Pointer.Key(control, Keys.Escape);
                sdConstructionLine line = Assert.IsType<sdConstructionLine>(Assert.Single(doc.Entities));
                AssertPoint(doc.GetMapPoint(new Point2D(120, 80)), line.VertexList[0]);
                AssertPoint(doc.GetMapPoint(new Point2D(300, 40)), line.VertexList[1]);
                Assert.Equal(" R> ", prompts.Last());
                return 0;
            });
        }

        [Fact]
        public void AfterAKeyEndsAPendingConstructionLineTheNextOneStartsAtItsOwnClick()
        {
            OnControl((control, doc) =>
            {
                doc.SetCommandDrawEx("xline");
                Pointer.Click(control, 120, 80);
                // Key D5 goes straight to the interpreter rather than through the control; the
                // restarted xline must then take (100, 100) as its base, not the pending (120,
                // 80).
                doc.Inter.KeyDown(new KeyEventArgs(Keys.D5));
                doc.SetCommandDrawEx("xline");
                Pointer.Click(control, 100, 100);
                Pointer.Click(control, 300, 40);
                Pointer.Key(control, Keys.Escape);
                sdConstructionLine line = Assert.IsType<sdConstructionLine>(Assert.Single(doc.Entities));
                AssertPoint(doc.GetMapPoint(new Point2D(100, 100)), line.VertexList[0]);
                AssertPoint(doc.GetMapPoint(new Point2D(300, 40)), line.VertexList[1]);
                return 0;
            });
        }

        [Fact]
        public void WithEndSnapTheConstructionLinesBasePointIsTheEndNearTheClick()
        {
            OnControl((control, doc) =>
            {
                sdLine line = doc.AddLine(new Point3D(0, 0, 0), new Point3D(10, 10, 0));
                doc.Refresh();
                doc.Osnap.SnapType = QuataFen.Objects.Constants.OSnapType.end;
                // The end's window point is rounded to a pixel and the click lands 5 pixels to its
                // right, so the base comes out as exactly (10, 10, 0); the line is Entities[0] and
                // the new xline Entities[1].
                Point3D end = doc.GetWindowPoint(line.VertexList[1]);
                doc.SetCommandDrawEx("xline");
                Pointer.Click(control, (int)Math.Round(end.x) + 5, (int)Math.Round(end.y));
                Pointer.Click(control, 300, 150);
                Pointer.Key(control, Keys.Escape);
                sdConstructionLine xline = Assert.IsType<sdConstructionLine>(doc.Entities[1]);
                AssertPoint(new Point3D(10, 10, 0), xline.VertexList[0]);
                return 0;
            });
        }

        [Fact]
        public void CircleToolTakesTheCentreThenAPointOnTheCircle()
        {
            OnControl((control, doc) =>
            {
                // The first click is the centre and the second fixes the radius as the distance
                // between the two clicked points in drawing units.
                doc.SetCommandDrawEx("circle");
                Pointer.Click(control, 200, 100);
                Pointer.Click(control, 230, 140);
                sdCircle circle = Assert.IsType<sdCircle>(Assert.Single(doc.Entities));
                Point3D centre = doc.GetMapPoint(new Point2D(200, 100));
                AssertPoint(centre, circle.VertexList[0]);
                Assert.Equal(centre.Distance(doc.GetMapPoint(new Point2D(230, 140))), circle.Radius, 6);
                return 0;
            });
        }

        /// <summary>
        /// With D5 the command keeps running: the click at (230, 140) finishes the first circle and
        /// the restarted command draws a second, 2 in all. With Escape that click draws nothing and
        /// only the last circle exists.
        /// </summary>
        [Theory]
        [InlineData(Keys.D5, 2)]
        [InlineData(Keys.Escape, 1)]
        public void OnlyEscapeEndsTheRunningCommand(Keys key, int circles)
        {
            OnControl((control, doc) =>
            {
                doc.SetCommandDrawEx("circle");
                Pointer.Click(control, 200, 100);
                Pointer.Key(control, key);
                Pointer.Click(control, 230, 140);
                doc.SetCommandDrawEx("circle");
                Pointer.Click(control, 100, 100);
                // The move between the clicks must not change the radius, which is the distance
                // from (100, 100) to (120, 100) in drawing units.
                Pointer.Move(control, 110, 100);
                Pointer.Click(control, 120, 100);
                Assert.Equal(circles, doc.Entities.Count);
                Assert.Equal(doc.GetMapPoint(new Point2D(100, 100)).Distance(doc.GetMapPoint(new Point2D(120, 100))), Assert.IsType<sdCircle>(doc.Entities.Last()).Radius, 6);
                return 0;
            });
        }

        [Fact]
        public void ARadiusTypedBeforeTheCentreIsIgnoredAndOneTypedAfterItMakesTheCircle()
        {
            OnControl((control, doc) =>
            {
                doc.SetCommandDrawEx("circle");
                // A number typed while the tool waits for a centre adds nothing; once the centre
                // is clicked, the same text is taken as the radius 5.
                doc.Inter.ProcessString("5");
                Assert.Empty(doc.Entities);
                Pointer.Click(control, 200, 100);
                doc.Inter.ProcessString("5");
                sdCircle circle = Assert.IsType<sdCircle>(Assert.Single(doc.Entities));
                AssertPoint(doc.GetMapPoint(new Point2D(200, 100)), circle.VertexList[0]);
                Assert.Equal(5, circle.Radius, 6);
                return 0;
            });
        }

        [Fact]
        public void ThreePointToolMakesTheCircleThroughTheClickedPixels()
        {
            OnControl((control, doc) =>
            {
                List<string> prompts = Prompts(doc);
                // The arc command draws a full sdCircle through its three clicks: each clicked
                // point lies at the radius from the centre. After Escape the prompt is " R> " and
                // no second entity appears.
                doc.SetCommandDrawEx("arc");
                Pointer.Click(control, 150, 100);
                Pointer.Click(control, 250, 100);
                Pointer.Click(control, 200, 50);
                sdCircle circle = Assert.IsType<sdCircle>(Assert.Single(doc.Entities));
                Point3D a = doc.GetMapPoint(new Point2D(150, 100));
                Point3D b = doc.GetMapPoint(new Point2D(250, 100));
                Point3D c = doc.GetMapPoint(new Point2D(200, 50));
                foreach (Point3D p in new[] { a, b, c })
                    Assert.Equal(circle.Radius, circle.VertexList[0].Distance(p), 6);
                Pointer.Key(control, Keys.Escape);
                Assert.Equal(" R> ", prompts.Last());
                Assert.Single(doc.Entities);
                return 0;
            });
        }

        [Fact]
        public void ThreePointToolMakesTheCircleThroughThreeTypedPoints()
        {
            OnControl((control, doc) =>
            {
                doc.Inter.ProcessString("arc");
                doc.Inter.ProcessString("0 0");
                doc.Inter.ProcessString("10 0");
                // Worked: the bisector of (0, 0) and (10, 0) is x = 5; equal distances to (0, 0)
                // and (2, 6) give 25 + y² = 9 + (y - 6)², so y = 20/12 = 5/3 and the radius is
                // sqrt(25 + 25/9).
                doc.Inter.ProcessString("2 6");
                sdCircle circle = Assert.IsType<sdCircle>(Assert.Single(doc.Entities));
                AssertPoint(new Point3D(5, 5.0 / 3, 0), circle.VertexList[0]);
                Assert.Equal(Math.Sqrt(25 + 25.0 / 9), circle.Radius, 6);
                return 0;
            });
        }

        [Fact]
        public void CloudToolRunsFromTheFirstClickToTheLastUntilEscape()
        {
            OnControl((control, doc) =>
            {
                // The clicks add nothing to the document; Escape turns them into one sdLwPolyline
                // that starts at the first click and ends at the last.
                doc.SetCommandDrawEx("revcloud");
                Pointer.Click(control, 100, 100);
                Pointer.Click(control, 300, 60);
                Assert.Empty(doc.Entities);
                Pointer.Key(control, Keys.Escape);
                sdLwPolyline cloud = Assert.IsType<sdLwPolyline>(Assert.Single(doc.Entities));
                AssertPoint(doc.GetMapPoint(new Point2D(100, 100)), cloud.VertexList[0]);
                AssertPoint(doc.GetMapPoint(new Point2D(300, 60)), cloud.VertexList[cloud.VertexList.Count - 1]);
                return 0;
            });
        }

        [Fact]
        public void TypedPointsGoToTheWaitingToolAndMalformedOnesAreRefused()
        {
            OnControl((control, doc) =>
            {
                doc.Inter.ProcessString("arc");
                doc.Inter.ProcessString("3 4");
                // Only "3 4" and "13 4 5" are taken as points; the double space and the letters
                // are refused and leave the tool waiting, so the click at (200, 50) becomes the
                // third point.
                doc.Inter.ProcessString("3  4");
                doc.Inter.ProcessString("a b");
                doc.Inter.ProcessString("13 4 5");
                Assert.Empty(doc.Entities);
                Pointer.Click(control, 200, 50);
                sdCircle circle = Assert.IsType<sdCircle>(Assert.Single(doc.Entities));
                Point3D[] through = { new Point3D(3, 4, 0), new Point3D(13, 4, 5), doc.GetMapPoint(new Point2D(200, 50)) };
                foreach (Point3D p in through)
                    Assert.Equal(circle.Radius, circle.VertexList[0].Distance(p), 6);
                return 0;
            });
        }

        /// <summary>
        /// Accepted text is two or three numbers split by single spaces, an exponent such as 2e1
        /// included; a leading space, a comma, one number or four are refused. Refused text leaves
        /// the point at its start value (0, 0, 0), which the rows' zeros check.
        /// </summary>
        [Theory]
        [InlineData("3 4", true, 3, 4, 0)]
        [InlineData("3 4 5", true, 3, 4, 5)]
        [InlineData("-1.5 2e1", true, -1.5, 20, 0)]
        [InlineData("3  4", false, 0, 0, 0)]
        [InlineData(" 3 4", false, 0, 0, 0)]
        [InlineData("a b", false, 0, 0, 0)]
        [InlineData("3", false, 0, 0, 0)]
        [InlineData("1 2 3 4", false, 0, 0, 0)]
        [InlineData("3,4", false, 0, 0, 0)]
        public void TypedTextIsAPointOfTwoOrThreeNumbersBetweenSingleSpaces(string text, bool accepted, double x, double y, double z)
        {
            using (Licence.Granted())
            {
                Point3D point = new Point3D(0, 0, 0);
                // IdleCommand is built directly, without a document or form, inside the licence
                // scope.
                Assert.Equal(accepted, new QuataFen.Commands.IdleCommand().GetPoint(ref point, text));
                AssertPoint(new Point3D(x, y, z), point);
            }
        }

        [Fact]
        public void AnUnknownCommandNameIsReportedAndAKnownOneIsNot()
        {
            OnControl((control, doc) =>
            {
                List<string> messages = new List<string>();
                doc.Inter.OnUpdateBigDisplayBox += (sender, text) => messages.Add(text);
                doc.Inter.ProcessString("circle");
                // A known command reports nothing; Escape ends the circle first, then the unknown
                // name yields exactly one message, starting with "Invalid command".
                Assert.Empty(messages);
                Pointer.Key(control, Keys.Escape);
                doc.Inter.ProcessString("nosuchcommand");
                Assert.StartsWith("Invalid command", Assert.Single(messages));
                return 0;
            });
        }

        [Fact]
        public void WithEndSnapAClickNearALinesEndTakesTheEndItself()
        {
            OnControl((control, doc) =>
            {
                sdLine line = doc.AddLine(new Point3D(-50.3, -30.2, 0), new Point3D(40.4, 20.1, 0));
                doc.Refresh();
                doc.Osnap.SnapType = QuataFen.Objects.Constants.OSnapType.end;
                Point3D end = doc.GetWindowPoint(line.VertexList[1]);
                doc.SetCommandDrawEx("circle");
                // The cast truncates the window point and the click lands 3 right and 2 up of it;
                // the centre still comes out as the line's end exactly, even with these uneven
                // coordinates.
                Pointer.Click(control, (int)end.x + 3, (int)end.y - 2);
                Pointer.Click(control, 300, 150);
                sdCircle circle = Assert.IsType<sdCircle>(doc.Entities[1]);
                AssertPoint(line.VertexList[1], circle.VertexList[0]);
                return 0;
            });
        }

        // The catch size is 10 pixels; the line runs from (100, 100) to (300, 50) on the control.
        [Theory]
        [InlineData(QuataFen.Objects.Constants.OSnapType.end, 104, 96, 100, 100)]
        [InlineData(QuataFen.Objects.Constants.OSnapType.end, 296, 58, 300, 50)]
        [InlineData(QuataFen.Objects.Constants.OSnapType.end, 115, 100, 115, 100)]
        [InlineData(QuataFen.Objects.Constants.OSnapType.mid, 203, 70, 200, 75)]
        [InlineData(QuataFen.Objects.Constants.OSnapType.mid, 104, 96, 104, 96)]
        [InlineData(QuataFen.Objects.Constants.OSnapType.none, 104, 96, 104, 96)]
        public void ObjectSnapTakesThePointOfItsKindWithinTheCatchSize(QuataFen.Objects.Constants.OSnapType kind, int x, int y, int snappedX, int snappedY)
        {
            // Worked from the rows: (104, 96) is 4 pixels each way from the end (100, 100) and
            // snaps to it, while (115, 100) is 15 away and stays; with mid, (203, 70) snaps to the
            // middle (200, 75) while (104, 96) stays; with none nothing snaps.
            Point3D[] points = OnControl((control, doc) =>
            {
                // The line is built from map points of control pixels, so the row pixels describe
                // it directly; the click's result is read from Osnap.WorldPoint.
                doc.AddLine(doc.GetMapPoint(new Point2D(100, 100)), doc.GetMapPoint(new Point2D(300, 50)));
                doc.Osnap.SnapType = kind;
                doc.SetCommandDrawEx("circle");
                Pointer.Click(control, x, y);
                Pointer.Key(control, Keys.Escape);
                return new[] { doc.GetMapPoint(new Point2D(snappedX, snappedY)), doc.Osnap.WorldPoint };
            });
            // Both points come back from the UI thread and are compared here.
            AssertPoint(points[0], points[1]);
        }

        [Fact]
        public void PolarTrackingPullsTheRadiusPointOntoTheHorizontal()
        {
            OnControl((control, doc) =>
            {
                doc.EnablePolar = true;
                doc.SetCommandDrawEx("circle");
                Pointer.Click(control, 100, 100);
                // The second click is 4 pixels below the horizontal through the centre, so the
                // radius point, VertexList[1], lands on (180, 100).
                Pointer.Click(control, 180, 104);
                sdCircle circle = Assert.IsType<sdCircle>(Assert.Single(doc.Entities));
                AssertPoint(doc.GetMapPoint(new Point2D(180, 100)), circle.VertexList[1]);
                return 0;
            });
        }

        // The step is 90 degrees and the pull reaches 10 pixels from a ray.
        [Theory]
        [InlineData(true, 80, 4, 80, 0)]
        [InlineData(true, -3, -70, 0, -70)]
        [InlineData(true, -90, 9, -90, 0)]
        [InlineData(true, 2, 60, 0, 60)]
        [InlineData(true, 60, 60, 60, 60)]
        [InlineData(true, 80, 12, 80, 12)]
        [InlineData(false, 80, 4, 80, 4)]
        public void PolarTrackingSnapsNearAMultipleOfItsStepOnly(bool enabled, int dx, int dy, int trackedX, int trackedY)
        {
            // Worked from the rows: (80, 4) moves to (80, 0) and (-90, 9) to (-90, 0), both within
            // 10 pixels of the horizontal; (-3, -70) and (2, 60) move onto the vertical; (60, 60)
            // lies between the rays and (80, 12) is 12 pixels off, so both stay; with tracking off
            // nothing moves.
            Point3D[] points = OnControl((control, doc) =>
            {
                doc.EnablePolar = enabled;
                doc.SetCommandDrawEx("circle");
                Pointer.Click(control, 200, 100);
                Pointer.Click(control, 200 + dx, 100 + dy);
                sdCircle circle = Assert.IsType<sdCircle>(Assert.Single(doc.Entities));
                return new[] { doc.GetMapPoint(new Point2D(200 + trackedX, 100 + trackedY)), circle.VertexList[1] };
            });
            AssertPoint(points[0], points[1]);
        }

        [Fact]
        public void DraggingASelectedLinesGripMovesThatEndAndUndoPutsItBack()
        {
            OnControl((control, doc) =>
            {
                List<string> messages = new List<string>();
                doc.Inter.OnUpdateBigDisplayBox += (sender, text) => messages.Add(text);
                Point3D start = doc.GetMapPoint(new Point2D(100, 100)), end = doc.GetMapPoint(new Point2D(300, 50));
                sdLine line = doc.AddLine(start, end);
                // Adding the line straight to SelectedObjs is enough for the drag below to take
                // its grip.
                doc.Selections.SelectedObjs.Add(line);
                // The press at (302, 52) is 2 pixels from the grip at (300, 50), so the drag
                // carries that end to (250, 150) and leaves the start where it was.
                Pointer.Drag(control, 302, 52, 250, 150);
                Point3D moved = doc.GetMapPoint(new Point2D(250, 150));
                AssertPoint(start, line.VertexList[0]);
                AssertPoint(moved, line.VertexList[1]);
                // undo and redo are typed commands; the first redo reapplies the drag silently,
                // and a second, with nothing left, gives exactly one message.
                doc.Inter.ProcessString("undo");
                AssertPoint(end, line.VertexList[1]);
                doc.Inter.ProcessString("redo");
                AssertPoint(moved, line.VertexList[1]);
                Assert.Empty(messages);
                doc.Inter.ProcessString("redo");
                Assert.Equal("Sorry, no more actions to refer back to!", Assert.Single(messages));
                return 0;
            });
        }

        [Fact]
        public void APressAwayFromTheGripsOrOnAnUnselectedLineMovesNothing()
        {
            OnControl((control, doc) =>
            {
                Point3D end = doc.GetMapPoint(new Point2D(300, 50));
                sdLine selected = doc.AddLine(doc.GetMapPoint(new Point2D(100, 100)), end);
                sdLine other = doc.AddLine(doc.GetMapPoint(new Point2D(50, 150)), doc.GetMapPoint(new Point2D(150, 150)));
                doc.Selections.SelectedObjs.Add(selected);
                // The press at (310, 50) is 10 pixels from the grip and moves nothing; the second
                // drag starts on the end of the line that is not selected.
                Pointer.Drag(control, 310, 50, 250, 120);
                Pointer.Drag(control, 150, 150, 250, 120);
                AssertPoint(end, selected.VertexList[1]);
                AssertPoint(doc.GetMapPoint(new Point2D(150, 150)), other.VertexList[1]);
                return 0;
            });
        }

        private static string Bin
        {
            // CodeBase is a URI, so it goes through Uri.LocalPath to become a file path before its
            // directory is taken.
            get { return System.IO.Path.GetDirectoryName(new Uri(typeof(ToolTests).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>Runs test on a shown Transformation form, started where its drawing lies.</summary>
        private static T OnTransformation<T>(Func<Form, QuataFenCtrl, sdDocument, T> test)
        {
            using (Licence.Granted())
            {
                // The Transformation form starts from the test binaries' folder, and the previous
                // directory returns in finally even when the test throws; Forms.Run waits for the
                // UI thread, so this happens after the form has closed.
                string previous = Environment.CurrentDirectory;
                Environment.CurrentDirectory = Bin;
                try
                {
                    return Forms.Run(() => new Transformation.Form1(), form => test(form, Forms.Control(form), Forms.Document(form)));
                }
                finally
                {
                    Environment.CurrentDirectory = previous;
                }
            }
        }

        private static T OnSolid<T>(Func<Form, QuataFenCtrl, sdDocument, T> test)
        {
            using (Licence.Granted())
            {
                return Forms.Run(() => new Solid.Form1(), form => test(form, Forms.Control(form), Forms.Document(form)));
            }
        }

        [Fact]
        public void ZoomWindowFitsTheClickedWindowAndZoomPreviousGoesBack()
        {
            OnTransformation((form, control, doc) =>
            {
                int w = control.ClientSize.Width, h = control.ClientSize.Height;
                Point3D a = doc.GetMapPoint(new Point2D(w / 5, h / 3)), b = doc.GetMapPoint(new Point2D(w / 2, h / 2));
                Point3D probe = doc.GetMapPoint(new Point2D(w / 7, h / 6));
                Point3D before = doc.GetWindowPoint(probe);
                Forms.Click(form, "button1_Click");
                // The first corner alone leaves the view as it was; the second fits the window,
                // centring it on the control and making its larger side span the control exactly.
                // Worked: the corners are 0.3w by h/6 apart, so the width ratio is the one that
                // reaches 1.
                Pointer.Click(control, w / 5, h / 3);
                Assert.Equal(before.x, doc.GetWindowPoint(probe).x, 6);
                Pointer.Click(control, w / 2, h / 2);
                Point3D wa = doc.GetWindowPoint(a), wb = doc.GetWindowPoint(b);
                Assert.Equal(w / 2.0, (wa.x + wb.x) / 2, 6);
                Assert.Equal(h / 2.0, (wa.y + wb.y) / 2, 6);
                Assert.Equal(1, Math.Max(Math.Abs(wb.x - wa.x) / w, Math.Abs(wb.y - wa.y) / h), 6);
                // Zoom previous must return the probe to the window point it had before the zoom.
                Forms.Click(form, "butZoomPrevious_Click");
                AssertPoint(before, doc.GetWindowPoint(probe));
                return 0;
            });
        }

        [Fact]
        public void PanMovesTheDrawingByTheDrag()
        {
            OnSolid((form, control, doc) =>
            {
                // The drag by (60, 30) pixels must carry the point under (100, 100) to exactly
                // (160, 130).
                Point3D grabbed = doc.GetMapPoint(new Point2D(100, 100));
                Forms.Click(form, "button4_Click");
                Pointer.Drag(control, 100, 100, 160, 130);
                Point3D now = doc.GetWindowPoint(grabbed);
                Assert.Equal(160, now.x, 6);
                Assert.Equal(130, now.y, 6);
                return 0;
            });
        }

        [Fact]
        public void OrbitTurnsTheViewAboutItsCentre()
        {
            OnSolid((form, control, doc) =>
            {
                doc.AddLine(new Point3D(10, 10, 0), new Point3D(30, 20, 5));
                doc.Refresh();
                // (20, 15, 2.5) is the middle of the line's ends and the orbit centre must equal
                // it; a horizontal drag of 40 pixels must keep that centre's window point and move
                // a point straight above it only sideways, to the right by more than a pixel.
                Point3D centre = new Point3D(20, 15, 2.5);
                Point3D fixedBefore = doc.GetWindowPoint(centre);
                Point3D aboveBefore = doc.GetWindowPoint(new Point3D(20, 15, 30));
                Forms.Click(form, "button3_Click");
                Pointer.Drag(control, 100, 100, 140, 100);
                AssertPoint(centre, doc.Rotate3DCtr);
                Point3D fixedAfter = doc.GetWindowPoint(centre);
                Point3D aboveAfter = doc.GetWindowPoint(new Point3D(20, 15, 30));
                Assert.Equal(fixedBefore.x, fixedAfter.x, 6);
                Assert.Equal(fixedBefore.y, fixedAfter.y, 6);
                Assert.Equal(aboveBefore.y, aboveAfter.y, 6);
                Assert.True(aboveAfter.x > aboveBefore.x + 1);
                return 0;
            });
        }

        [Theory]
        [InlineData(MouseButtons.Middle, true)]
        [InlineData(MouseButtons.Left, false)]
        public void AMiddleButtonDoubleClickZoomsAll(MouseButtons button, bool zooms)
        {
            bool fits = OnSolid((form, control, doc) =>
            {
                doc.AddLine(new Point3D(1000, 1000, 0), new Point3D(1400, 1100, 0));
                Pointer.DoubleClick(control, 50, 50, button);
                Point3D a = doc.GetWindowPoint(new Point3D(1000, 1000, 0)), b = doc.GetWindowPoint(new Point3D(1400, 1100, 0));
                // Zoom all is judged by the line's midpoint reaching the control's centre within
                // 1e-6 pixels; a left double click must leave it elsewhere.
                return Math.Abs((a.x + b.x) / 2 - control.ClientSize.Width / 2.0) < 1e-6
                    && Math.Abs((a.y + b.y) / 2 - control.ClientSize.Height / 2.0) < 1e-6;
            });
            Assert.Equal(zooms, fits);
        }

        [Fact]
        public void BlockDialogDefinesTheSelectionAsABlockAtThePickedBasePoint()
        {
            OnControl((control, doc) =>
            {
                sdLine first = doc.AddLine(new Point3D(10, 20, 0), new Point3D(30, 20, 0));
                sdLine second = doc.AddLine(new Point3D(10, 20, 0), new Point3D(10, 50, 0));
                doc.Selections.SelectedObjs.Add(first);
                doc.Selections.SelectedObjs.Add(second);
                Point3D picked = doc.GetMapPoint(new Point2D(210, 80));
                List<string> shown = new List<string>();
                // The dialog shows twice: first it is sent to pick, then, after the click at (210,
                // 80), it is read, named B1 and confirmed; shown records both visits and the
                // reopened coordinate boxes.
                DialogAnswers.Answering(form =>
                {
                    if (form.GetType().Name != "BlockInsertForm")
                        return false;
                    if (shown.Count == 0)
                    {
                        shown.Add("pick");
                        DialogAnswers.Press(form, "pickPointButton");
                        return true;
                    }
                    shown.Add(((Control)DialogAnswers.Field(form, "xCoordinateBox")).Text + " " + ((Control)DialogAnswers.Field(form, "yCoordinateBox")).Text);
                    DialogAnswers.SetText(form, "BlockNameBox", "B1");
                    DialogAnswers.Press(form, "okButton");
                    return true;
                }, () =>
                {
                    doc.SetCommandDrawEx("block");
                    Pointer.Click(control, 210, 80);
                });
                // The boxes must show the picked coordinates with the same digits as double's
                // default ToString.
                Assert.Equal(new[] { "pick", picked.x + " " + picked.y }, shown);
                sdBlock block = doc.Blocks.Find("B1");
                Assert.Equal(2, block.Entities.Count);
                // Worked: the first line starts at (10, 20), so in the block it starts at (10 -
                // picked.x, 20 - picked.y); the selection is replaced by one insert at the picked
                // point.
                AssertPoint(new Point3D(10 - picked.x, 20 - picked.y, 0), block.Entities[0].VertexList[0]);
                sdInsert insert = Assert.IsType<sdInsert>(Assert.Single(doc.Entities));
                AssertPoint(picked, insert.VertexList[0]);
                return 0;
            });
        }

        [Theory]
        [InlineData("pickPointButton")]
        [InlineData("selectObjectsButton")]
        public void TheBlockDialogStepsAsideForAPickLeavingTheProgramsFormEnabled(string button)
        {
            using (Licence.Granted())
            {
                // form.Enabled is read after the dialog has stepped aside; the program's form must
                // stay enabled while the pick waits.
                bool enabled = Forms.Run(() => new Samples.Form1(), form =>
                {
                    DialogAnswers.Answering(dialog =>
                    {
                        if (dialog.GetType().Name != "BlockInsertForm")
                            return false;
                        DialogAnswers.Press(dialog, button);
                        return true;
                    }, () => Forms.Document(form).SetCommandDrawEx("block"));
                    return form.Enabled;
                });
                Assert.True(enabled);
            }
        }

        [Fact]
        public void SelectObjectsPicksByClickAndWindowUntilARightClickBringsTheBlockDialogBack()
        {
            OnControl((control, doc) =>
            {
                sdLine first = doc.AddLine(doc.GetMapPoint(new Point2D(100, 100)), doc.GetMapPoint(new Point2D(200, 100)));
                doc.AddLine(doc.GetMapPoint(new Point2D(100, 150)), doc.GetMapPoint(new Point2D(200, 150)));
                doc.Refresh();
                List<string> counts = new List<string>();
                List<sdBase> clicked = null;
                DialogAnswers.Answering(form =>
                {
                    if (form.GetType().Name != "BlockInsertForm")
                        return false;
                    if (clicked == null)
                    {
                        DialogAnswers.Press(form, "selectObjectsButton");
                        return true;
                    }
                    counts.Add(((Control)DialogAnswers.Field(form, "selectionCountLabel")).Text);
                    DialogAnswers.SetText(form, "BlockNameBox", "B1");
                    DialogAnswers.Press(form, "okButton");
                    return true;
                }, () =>
                {
                    doc.SetCommandDrawEx("block");
                    // clicked is set only after SetCommandDrawEx returns, so the dialog's first
                    // showing, during that call, still sees null and is sent to select objects;
                    // later showings see the list.
                    clicked = new List<sdBase>();
                    Pointer.Click(control, 150, 100);
                    // A left click on the first line selects it alone, a window from (80, 80) to
                    // (220, 170) takes both lines, and a right-button press ends the selection so
                    // the dialog returns with a count starting with 2.
                    clicked.AddRange(doc.Selections.SelectedObjs);
                    Pointer.Drag(control, 80, 80, 220, 170);
                    Pointer.Down(control, 300, 50, MouseButtons.Right);
                });
                Assert.Same(first, Assert.Single(clicked));
                Assert.StartsWith("2", Assert.Single(counts));
                Assert.Equal(2, doc.Blocks.Find("B1").Entities.Count);
                Assert.IsType<sdInsert>(Assert.Single(doc.Entities));
                return 0;
            });
        }

        [Theory]
        [InlineData("", "pickPointButton")]
        [InlineData("B1", "pickPointButton")]
        [InlineData("", "selectObjectsButton")]
        [InlineData("B1", "selectObjectsButton")]
        public void OkWithAnEmptyNameOrATakenOneAnsweredNoKeepsTheBlockDialogOpenAndItStillStepsAside(string name, string button)
        {
            OnControl((control, doc) =>
            {
                List<sdBase> shape = new List<sdBase>();
                shape.Add(doc.AddLine(new Point3D(0, 0, 0), new Point3D(10, 0, 0)));
                // With the line kept and selected and B1 already defined, both an empty name and
                // B1 must make the first OK show one message box.
                doc.AddBlock(shape, "B1", new Point3D(0, 0, 0), QuataFen.Objects.Constants.AddBlockType.retain);
                doc.Selections.SelectedObjs.Add(shape[0]);
                int offered = 0;
                // The message box is answered with OK, which is not Yes: the name is refused. The
                // dialog is offered again while it stays open, steps aside for the button, and the
                // click or right click that ends it brings it back to define B2.
                List<string> boxes = Ui.AnsweringMessageBoxes(() => DialogAnswers.Answering(form =>
                {
                    if (form.GetType().Name != "BlockInsertForm")
                        return false;
                    if (++offered == 1)
                    {
                        DialogAnswers.SetText(form, "BlockNameBox", name);
                        DialogAnswers.Press(form, "okButton");
                        return false;
                    }
                    if (offered == 2)
                    {
                        DialogAnswers.Press(form, button);
                        return true;
                    }
                    DialogAnswers.SetText(form, "BlockNameBox", "B2");
                    DialogAnswers.Press(form, "okButton");
                    return true;
                }, () =>
                {
                    doc.SetCommandDrawEx("block");
                    // The left button answers a pick and the right ends the selecting step; either
                    // way the dialog comes back a third time to define B2 from the one selected
                    // line.
                    Pointer.Down(control, 210, 80, button == "pickPointButton" ? MouseButtons.Left : MouseButtons.Right);
                }));
                Assert.Single(boxes);
                // offered reaching 3 shows that the refused OK, the step aside and the return each
                // came as a separate offer.
                Assert.Equal(3, offered);
                Assert.Single(doc.Blocks.Find("B2").Entities);
                return 0;
            });
        }

        [Fact]
        public void InsertDialogPlacesTheChosenBlockAtItsPointAndAngle()
        {
            OnControl((control, doc) =>
            {
                List<sdBase> shape = new List<sdBase>();
                shape.Add(doc.AddLine(new Point3D(0, 0, 0), new Point3D(10, 0, 0)));
                // Single below shows that the shape line does not stay in Entities once B1 is
                // defined with delete.
                doc.AddBlock(shape, "B1", new Point3D(0, 0, 0), QuataFen.Objects.Constants.AddBlockType.delete);
                DialogAnswers.Answering(form =>
                {
                    if (form.GetType().Name != "PointEditorForm")
                        return false;
                    DialogAnswers.SetText(form, "XTextBox", "5");
                    DialogAnswers.SetText(form, "YTextBox", "6");
                    DialogAnswers.SetText(form, "ZTextBox", "0");
                    DialogAnswers.SetText(form, "ValueTextBox", "90");
                    DialogAnswers.Press(form, "okButton");
                    return true;
                }, () => doc.SetCommandDrawEx("insert"));
                sdInsert insert = Assert.IsType<sdInsert>(Assert.Single(doc.Entities));
                Assert.Equal("B1", insert.Block.Name);
                Point3D end = new Point3D(10, 0, 0);
                // Worked: the block's end (10, 0, 0) turned 90 degrees becomes (0, 10, 0) and,
                // moved to (5, 6, 0), lands at (5, 16, 0).
                insert.GetMatrix().TransFormPts(ref end);
                AssertPoint(new Point3D(5, 6, 0), insert.VertexList[0]);
                AssertPoint(new Point3D(5, 16, 0), end);
                return 0;
            });
        }

        [Fact]
        public void InsertDialogsPickTakesTheSnappedClickIntoItsPointAndShowsItAgainAsItWas()
        {
            OnControl((control, doc) =>
            {
                List<sdBase> shape = new List<sdBase>();
                shape.Add(doc.AddLine(new Point3D(0, 0, 0), new Point3D(10, 0, 0)));
                doc.AddBlock(shape, "B1", new Point3D(0, 0, 0), QuataFen.Objects.Constants.AddBlockType.delete);
                sdLine line = doc.AddLine(new Point3D(20, 30, 0), new Point3D(40, 30, 0));
                doc.Refresh();
                doc.Osnap.SnapType = QuataFen.Objects.Constants.OSnapType.end;
                Point3D end = doc.GetWindowPoint(line.VertexList[1]);
                // The first answer sets the angle and presses pick, so the dialog steps aside; the
                // second scope covers the click that ends the pick, 3 right and 2 up of the line's
                // end, which end snap takes to (40, 30, 0).
                DialogAnswers.Answering(form =>
                {
                    if (form.GetType().Name != "PointEditorForm")
                        return false;
                    DialogAnswers.SetText(form, "ValueTextBox", "90");
                    DialogAnswers.Press(form, "pickButton");
                    return true;
                }, () => doc.SetCommandDrawEx("insert"));
                List<string> shown = new List<string>();
                DialogAnswers.Answering(form =>
                {
                    if (form.GetType().Name != "PointEditorForm")
                        return false;
                    shown.Add(string.Join(" ", new[] { "XTextBox", "YTextBox", "ZTextBox", "ValueTextBox" }.Select(box => ((Control)DialogAnswers.Field(form, box)).Text)));
                    DialogAnswers.Press(form, "okButton");
                    return true;
                }, () => Pointer.Click(control, (int)Math.Round(end.x) + 3, (int)Math.Round(end.y) - 2));
                // The reopened dialog shows the snapped point, with the angle 90 typed before the
                // pick kept.
                Assert.Equal(new[] { "40 30 0 90" }, shown);
                // The line from (20, 30) is Entities[0], so the insert is Entities[1].
                sdInsert insert = Assert.IsType<sdInsert>(doc.Entities[1]);
                AssertPoint(new Point3D(40, 30, 0), insert.VertexList[0]);
                return 0;
            });
        }

        [Fact]
        public void PurgeDialogShowsWhatNothingUsesAndPurgeRemovesIt()
        {
            OnControl((control, doc) =>
            {
                doc.Layers.Add("used");
                doc.Layers.Add("spare");
                doc.LineTypes.Add("HIDDEN", new double[] { 5, -2 });
                doc.LineTypes.Add("DASHED", new double[] { 8, -3 });
                sdLine line = doc.AddLine(new Point3D(0, 0, 0), new Point3D(10, 0, 0));
                // Only what nothing refers to is listed: the line holds layer used and line type
                // HIDDEN, and B1 counts as in use while B2 does not.
                line.LayerName = "used";
                line.LineType = doc.LineTypes.Find("HIDDEN");
                List<sdBase> shape = new List<sdBase>();
                shape.Add(doc.AddLine(new Point3D(0, 0, 0), new Point3D(0, 10, 0)));
                doc.AddBlock(shape, "B1", new Point3D(0, 0, 0), QuataFen.Objects.Constants.AddBlockType.convert);
                doc.AddBlock(shape, "B2", new Point3D(0, 0, 0), QuataFen.Objects.Constants.AddBlockType.retain);
                List<string> purgeable = new List<string>();
                DialogAnswers.Answering(form =>
                {
                    if (form.GetType().Name != "PurgeForm")
                        return false;
                    foreach (TreeNode category in ((TreeView)DialogAnswers.Field(form, "purgeableTreeView")).Nodes)
                        foreach (TreeNode item in category.Nodes)
                            purgeable.Add(item.Text);
                    DialogAnswers.Press(form, "purgeButton");
                    DialogAnswers.Press(form, "okButton");
                    return true;
                }, () => doc.SetCommandDrawEx("purge"));
                // The names are sorted ordinally, upper case before lower, so spare comes last;
                // after purge only the listed names are gone.
                Assert.Equal(new[] { "B2", "DASHED", "spare" }, purgeable.OrderBy(name => name, StringComparer.Ordinal));
                Assert.Null(doc.Layers.Find("spare"));
                Assert.Null(doc.LineTypes.Find("DASHED"));
                Assert.Null(doc.Blocks.Find("B2"));
                Assert.NotNull(doc.Layers.Find("used"));
                Assert.NotNull(doc.LineTypes.Find("HIDDEN"));
                Assert.NotNull(doc.Blocks.Find("B1"));
                return 0;
            });
        }

        /// <summary>
        /// The lines drawn while the cursor moves to a pixel, from GL's feedback: each is its two
        /// ends in window coordinates (y up) and its colour.
        /// </summary>
        private static List<float[]> LinesDrawnOnMove(QuataFenCtrl control, int x, int y)
        {
            // Feedback mode records primitives into buffer instead of drawing them; switching back
            // to GL_RENDER returns the number of floats written, or a negative number if 4096 were
            // too few, which leaves the list empty.
            float[] buffer = new float[4096];
            Tao.OpenGl.Gl.glFeedbackBuffer(buffer.Length, Tao.OpenGl.Gl.GL_3D_COLOR, buffer);
            Tao.OpenGl.Gl.glRenderMode(Tao.OpenGl.Gl.GL_FEEDBACK);
            Pointer.Move(control, x, y);
            int count = Tao.OpenGl.Gl.glRenderMode(Tao.OpenGl.Gl.GL_RENDER);
            List<float[]> lines = new List<float[]>();
            for (int i = 0; i < count;)
            {
                int token = (int)buffer[i++];
                // With GL_3D_COLOR each vertex is 7 floats, x, y, z and RGBA; a polygon token is
                // followed by its vertex count, a point has one vertex and any other token is read
                // as two.
                int vertices = token == Tao.OpenGl.Gl.GL_POINT_TOKEN ? 1 : token == Tao.OpenGl.Gl.GL_POLYGON_TOKEN ? (int)buffer[i++] : 2;
                if (token == Tao.OpenGl.Gl.GL_LINE_TOKEN || token == Tao.OpenGl.Gl.GL_LINE_RESET_TOKEN)
                    lines.Add(new[] { buffer[i], buffer[i + 1], buffer[i + 7], buffer[i + 8], buffer[i + 3], buffer[i + 4], buffer[i + 5] });
                i += vertices * 7;
            }
            return lines;
        }

        private static string Describe(float[] line)
        {
            // The 0.## format drops trailing zeros, so an end at 144.0 prints as 144 and colour
            // components print as 0 or 1.
            return string.Format("{0:0.##} {1:0.##} {2:0.##} {3:0.##} {4:0.##} {5:0.##} {6:0.##}", line[0], line[1], line[2], line[3], line[4], line[5], line[6]);
        }

        [Fact]
        public void TheCursorIsDrawnWithTheCrossAndPickBoxSetOnIt()
        {
            OnControl((control, doc) =>
            {
                doc.MainCursor.SetCrossColor(Color.Red);
                doc.MainCursor.SetCrossSize(25);
                doc.MainCursor.SetPickBoxColor(Color.Blue);
                // Worked: cross size 25 draws arms from 125 to 175 and from 95 to 145, 25 each
                // side of (150, 120), and pick box size 6 gives a square from 144 to 156; red
                // prints as 1 0 0, blue as 0 0 1.
                doc.MainCursor.SetPickBoxSize(6);
                doc.SetCommandDrawEx("circle");
                doc.Refresh();
                // At pixel (150, 80) of a control 200 high: window point (150, 120).
                string[] box = { "144 114 156 114 0 0 1", "156 114 156 126 0 0 1", "156 126 144 126 0 0 1", "144 126 144 114 0 0 1" };
                string[] cross = { "150 95 150 145 1 0 0", "125 120 175 120 1 0 0" };
                Assert.Equal(cross.Concat(box), LinesDrawnOnMove(control, 150, 80).Select(Describe));
                // After Escape ends the circle command, the same move draws only the pick box.
                Pointer.Key(control, Keys.Escape);
                Assert.Equal(box, LinesDrawnOnMove(control, 150, 80).Select(Describe));
                return 0;
            });
        }
    }
}
