/*
 * Checks sdColor and the drawing tables directly, without a form: palette indices, indices that
 * must leave a colour alone, true colours and their display names, then default table entries,
 * lookup regardless of case, line type copies, in-place text style updates and dim style copies.
 * Tests that build tables run inside Licence.Granted for their whole duration.
 */
using System.Drawing;
using QuataFen.Objects;
using QuataFen.Objects.Collections;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class TablesTests
    {
        /// <summary>
        /// Each row gives an index and the red, green and blue the palette must yield; Components
        /// must hold the same values over 255 with alpha 1, so index 11 gives {1, 127/255, 127/255,
        /// 1}. The row for -3 checks a negative index too.
        /// </summary>
        [Theory]
        [InlineData(1, 255, 0, 0)]
        [InlineData(5, 0, 0, 255)]
        [InlineData(7, 255, 255, 255)]
        [InlineData(11, 255, 127, 127)]
        [InlineData(20, 255, 63, 0)]
        [InlineData(60, 191, 255, 0)]
        [InlineData(172, 0, 0, 165)]
        [InlineData(250, 0, 0, 0)]
        [InlineData(-3, 0, 255, 0)]
        public void ColourIndexLoadsPaletteColourAndGlComponents(int index, int r, int g, int b)
        {
            sdColor color = new sdColor();
            color.ColorIndex = index;
            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), color.RGBColor.ToArgb());
            // The float arrays are compared exactly, so each component must equal its byte divided
            // by 255f.
            Assert.Equal(new float[] { r / 255f, g / 255f, b / 255f, 1f }, color.Components);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(256)]
        public void ByBlockAndByLayerIndicesKeepTheColour(int index)
        {
            // Index 3 is set first so the check shows that 0 and 256 leave its colour, 0,255,0, in
            // place.
            sdColor color = new sdColor();
            color.ColorIndex = 3;
            color.ColorIndex = index;
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), color.RGBColor.ToArgb());
        }

        [Fact]
        public void TrueColourIsOwnAndShownAsRgb()
        {
            sdColor color = new sdColor();
            // A new sdColor is by layer; FromRGB makes it its own colour, named by its three bytes
            // joined with commas, and a palette index afterwards brings back the palette name.
            Assert.Equal("ByLayer", color.GetDisplayName());
            color.FromRGB(10, 20, 30);
            Assert.Equal(ByType.ByOwn, color.ByColor);
            Assert.Equal("10,20,30", color.GetDisplayName());
            Assert.Equal(20 / 255f, color.Components[1]);
            color.ColorIndex = 1;
            Assert.Equal("Red", color.GetDisplayName());
        }

        [Fact]
        public void TablesStartWithTheirDefaultEntriesAndFindNamesInAnyCase()
        {
            using (Licence.Granted())
            {
                sdLayers layers = new sdLayers(null);
                // Find runs before Add here, so Same shows that layer "0" exists from construction
                // and that adding an existing name returns that entry; the count of 2 confirms no
                // duplicate.
                Assert.Same(layers.Find("0"), layers.Add("0"));
                Assert.Same(layers.Add("Walls"), layers.Find("WALLS"));
                Assert.Equal(2, layers.Layers.Count);

                Assert.Equal("Continuous", new sdLineTypes(null).Find("CONTINUOUS").Name);
                Assert.NotNull(new sdTextStyles(null).Find("STANDARD"));
                Assert.NotNull(new sdDimStyles(null).Find("standard"));
                Assert.NotNull(new sdMLineStyles(null).Find("STANDARD"));

                sdBlocks blocks = new sdBlocks(null);
                sdBlock block = new sdBlock();
                block.Name = "Door";
                blocks.Add(block);
                Assert.Same(block, blocks.Find("DOOR"));
                // BlockTable is keyed without regard to case as well.
                Assert.Same(block, blocks.BlockTable["door"]);
            }
        }

        [Fact]
        public void LineTypesAreFoundAsCopiesAndByNamesGiveTheirMode()
        {
            using (Licence.Granted())
            {
                sdLineTypes lineTypes = new sdLineTypes(null);
                double[] dashes = { 0.5, -0.25 };
                lineTypes.Add("DASHED", dashes);
                sdLineType found = lineTypes.Find("dashed");
                // The dash array is shared, yet each Find returns a fresh entry: changing
                // ByLineType on one leaves the next Find at ByOwn.
                Assert.Same(dashes, found.DashPattern);
                found.ByLineType = ByType.ByBlock;
                Assert.Equal(ByType.ByOwn, lineTypes.Find("DASHED").ByLineType);
                // The names BYLAYER and ByBlock give entries in those modes, while a name never
                // added gives null.
                Assert.Equal(ByType.ByLayer, lineTypes.Find("BYLAYER").ByLineType);
                Assert.Equal(ByType.ByBlock, lineTypes.Find("ByBlock").ByLineType);
                Assert.Null(lineTypes.Find("HIDDEN"));
            }
        }

        [Fact]
        public void AddingAnExistingTextStyleUpdatesItInPlace()
        {
            using (Licence.Granted())
            {
                sdTextStyles styles = new sdTextStyles(null);
                styles.ResetStyles();
                styles.AddStandardStyle();
                // Adding under an existing name updates that style: one entry stays, and it takes
                // the new big font, width factor and height.
                sdTextStyle style = styles.Add("gbenor.shx", "gbcbig.shx", "STANDARD", CodePageEnum.GB2312, 0.7, 3.5);
                Assert.Single(styles.FontStyles);
                Assert.Same(styles.FontStyles[0], style);
                Assert.Equal("gbcbig.shx", style.BigFontName);
                Assert.Equal(0.7, style.WidthFactor);
                Assert.Equal(3.5, style.Height);
            }
        }

        [Fact]
        public void CopiedDimStyleOwnsItsColours()
        {
            using (Licence.Granted())
            {
                sdDimStyle named = new sdDimStyle(null);
                named.DimLineColor.ColorIndex = 1;
                named.DimLineColor.ByColor = ByType.ByOwn;
                sdDimStyle copy = new sdDimStyle(null);
                // Copy gives the copy colour objects of its own, so setting its index to 5 leaves
                // the source at 1; Copy(null) then changes nothing.
                copy.Copy(named);
                copy.DimLineColor.ColorIndex = 5;
                Assert.Equal(ByType.ByOwn, copy.DimLineColor.ByColor);
                Assert.Equal(1, named.DimLineColor.ColorIndex);
                copy.Copy(null);
                Assert.Equal(5, copy.DimLineColor.ColorIndex);
            }
        }
    }
}
