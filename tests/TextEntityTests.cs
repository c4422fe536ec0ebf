/*
 * Checks how text and multiline text become glyph geometry inside the sample program's Form1,
 * reached through its button handlers and its document. Each test runs the form through Forms.Run
 * on a UI thread behind a granted licence, and the lambda's 0 only fills the result type. Extents
 * boxes an entity's generated points, so glyph positions are checked after creation, formatting
 * codes, transforms and style changes, and in the drawing's extents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class TextEntityTests
    {
        [Fact]
        public void TextAndMTextButtonsWriteTheirLinesTenHigh()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    // Single shows that the click leaves exactly one entity in the document.
                    Forms.Click(form, "btText_Click");
                    sdDocument doc = Forms.Document(form);
                    sdText text = (sdText)doc.Entities.Single();
                    Assert.Equal("Simple Draw", text.Text);
                    Assert.Equal(new Point3D(0, 0, 0), text.VertexList[0]);
                    sdBox box = Extents(text);
                    // Capitals reach 10, the ascender of l a little more, the p goes below the baseline.
                    Assert.InRange(box.max.y, 10.0, 11.0);
                    Assert.InRange(box.min.y, -3.5, -1.0);
                    Assert.InRange(box.min.x, 0.0, 1.5);

                    Forms.Click(form, "btMText_Click");
                    // The text from the first button is still there, so the MText is picked out by
                    // type.
                    sdMText mtext = doc.Entities.OfType<sdMText>().Single();
                    Assert.Equal(10.0, mtext.Height);
                    // Each line is a sequence of runs; joining their texts gives the three lines,
                    // the second one empty.
                    Assert.Equal(new[] { "Simple Draw", "", "ASSOCIATES" }, mtext.Lines.Select(l => string.Concat(l.Select(r => r.Text))));
                    Assert.All(mtext.Lines.SelectMany(l => l), r => Assert.Equal("Times New Roman|False|False", r.FontName + "|" + r.Bold + "|" + r.Italic));
                    // Capitals hang from the insertion point at y 10; the third baseline is 10 + 2 * 50/3 lower.
                    box = Extents(mtext);
                    Assert.InRange(box.max.y, 10.0, 11.0);
                    // Worked: 10 - (10 + 33.33) = -33.33, inside -34..-33 because the capitals of
                    // ASSOCIATES have no descender.
                    Assert.InRange(box.min.y, -34.0, -33.0);
                    return 0;
                });
            }
        }

        [Fact]
        public void FormattingCodesSplitLinesAndGroupsKeepTheirFont()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    sdDocument doc = Forms.Document(form);
                    // Expected runs: \f opens Arial bold within its braces, \P breaks the line,
                    // the nested group switches x to Courier italic, D falls back to the style
                    // font txt.shx once both groups close, \P\P leaves an empty line, and \Q stays
                    // in the text.
                    sdMText mtext = doc.AddMText(@"A{\fArial|b1|i0|c0|p34;B\PC{\fCourier|b0|i1;x}}D\P\PE\Q", new Point3D(0, 0, 0), 1);
                    string[] lines = mtext.Lines.Select(l => string.Join(" ", l.Select(r => r.Text + ":" + r.FontName + (r.Bold ? "/b" : "") + (r.Italic ? "/i" : "")))).ToArray();
                    Assert.Equal(new[] { "A:txt.shx B:Arial/b", "C:Arial/b x:Courier/i D:txt.shx", "", @"E\Q:txt.shx" }, lines);
                    return 0;
                });
            }
        }

        [Fact]
        public void GlyphsFollowHeightStyleAndTransforms()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    sdDocument doc = Forms.Document(form);
                    sdText h = doc.AddText("H", new Point3D(5, 5, 0), 10);
                    sdBox box = Extents(h);
                    // The H of height 10 at y 5 fills 5..15 exactly, so a capital stands on the
                    // insertion point and reaches the full height.
                    Assert.Equal(5.0, box.min.y, 6);
                    Assert.Equal(15.0, box.max.y, 6);
                    double width = box.max.x - box.min.x;

                    h.Move(new Point3D(1, 0, 0));
                    sdMatrix scale = new sdMatrix();
                    scale.Scale(2, 2, 2, new Point3D(6, 5, 0));
                    // After the move by 1, the scale centre (6, 5, 0) sits on the baseline at y 5,
                    // so doubling keeps the base there and lifts the top to 5 + 20 = 25 while the
                    // width doubles.
                    h.ApplyMatrix(scale);
                    Assert.Equal(20.0, h.Height, 9);
                    box = Extents(h);
                    Assert.Equal(25.0, box.max.y, 6);
                    Assert.Equal(2 * width, box.max.x - box.min.x, 6);

                    h.Rotate(new Point3D(6, 5, 0), new Point3D(6, 5, 1), -90);
                    box = Extents(h);
                    // Turned a quarter about the axis through (6, 5), the 20-high H now reaches x
                    // = 6 - 20 = -14, and its doubled width lies along y.
                    Assert.Equal(-14.0, box.min.x, 6);
                    Assert.Equal(2 * width, box.max.y - box.min.y, 6);

                    // With the fourth argument 2, a new H of height 10 comes out twice as wide as
                    // the first one.
                    doc.ActiveTextStyle.ChangeFont("txt.shx", "", CodePageEnum.SYSTEM, 2f, 0f);
                    box = Extents(doc.AddText("H", new Point3D(0, 0, 0), 10));
                    Assert.Equal(2 * width, box.max.x - box.min.x, 6);

                    sdMText mtext = doc.AddMText("H", new Point3D(0, 0, 0), 1);
                    mtext.Height = 10;
                    // RegenAll rebuilds the glyphs after Height changes; MText capitals hang below
                    // the insertion point, so the lowest y is -10.
                    mtext.RegenAll();
                    Assert.Equal(-10.0, Extents(mtext).min.y, 6);
                    return 0;
                });
            }
        }

        [Fact]
        public void DrawingExtentsGrowWithTheText()
        {
            using (Licence.Granted())
            {
                Forms.Run(() => new Samples.Form1(), form =>
                {
                    sdDocument doc = Forms.Document(form);
                    doc.AddText("Simple", new Point3D(0, 0, 0), 10);
                    sdBox before = doc.GetBoundingBox();
                    doc.AddText("Simple Draw", new Point3D(0, 0, 0), 10);
                    sdBox after = doc.GetBoundingBox();
                    // The same height and insertion point keep the top, while the longer string
                    // pushes the right edge out by more than 20.
                    Assert.True(after.max.x > before.max.x + 20);
                    Assert.Equal(before.max.y, after.max.y, 6);
                    return 0;
                });
            }
        }

        private static sdBox Extents(sdBase entity)
        {
            Point3D[] points = null;
            // GetGeneratedPoints fills the array passed by ref; NotEmpty fails an entity that
            // generated nothing before Min and Max would throw on an empty sequence.
            entity.GetGeneratedPoints(ref points);
            Assert.NotEmpty(points);
            sdBox box = new sdBox();
            box.min = new Point3D(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
            box.max = new Point3D(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
            return box;
        }
    }
}
