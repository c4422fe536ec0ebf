/*
 * Holds the settings of one dimension style, starting from metric defaults, and moves them between
 * styles, the DXF HEADER and a binary stream. Copy overwrites every property of one style with
 * another's, keeping this style's own colour objects. WriteHeaderVariables turns the settings into
 * DXF dimension variables, resolving colours through the owning drawing area. WriteBinary and
 * ReadBinary write and read the same fields in the same fixed order, behind a version number, so
 * the two must change together.
 */
using System;
using System.ComponentModel;
using System.IO;
using DxfOutput;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;

namespace QuataFen.Objects
{
    /// <summary>
    /// A dimension style. A new style is the metric "Standard" style: 2.5 high text and arrows,
    /// two decimals, text above the dimension line, and lines and text coloured by block.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdDimStyle
    {
        /// <summary>
        /// Name a new style gets before any Copy or ReadBinary replaces it.
        /// </summary>
        internal const string Standard = "Standard";

        /// <summary>
        /// The drawing the style belongs to; it is used only when colours are turned into colour
        /// numbers for the header.
        /// </summary>
        private sdDrawArea drawArea;

        public sdDimStyle(sdDrawArea drawArea)
        {
            // The licence check runs first, so a failing check throws before any setting is made.
            LicenseManager.Validate(typeof(sdDimStyle));
            this.drawArea = drawArea;
            Name = Standard;
            OverallScale = 1;
            ArrowSize = 2.5;
            ArrowBlock1 = "";
            ArrowBlock2 = "";
            TextHeight = 2.5;
            DimGap = 0.625;
            Precision = 2;
            Suffix = "";
            DimUnit = DimentionUnit.Decimal;
            DimFit = DimFitEnum.BestFit;
            TextMovement = TextMoveEnum.KeepDimLineWithText;
            TextVerJust = DimTextVerJust.Above;
            TextInsideAlign = true;
            TextOutsideAlign = true;
            DimLine1 = true;
            DimLine2 = true;
            DimLineForce = true;
            ExtLine1 = true;
            ExtLine2 = true;
            ExtLineExt = 1.25;
            ExtLineOffset = 0.625;
            // Each colour gets its own new object; Copy and ReadBinary later fill these objects in
            // place rather than replacing them.
            DimLineColor = NewByBlockColor();
            ExtLineColor = NewByBlockColor();
            TextColor = NewByBlockColor();
        }

        public string Name { get; set; }
        public double OverallScale { get; set; }
        public double ArrowSize { get; set; }
        /// <summary>
        /// Name of the block drawn as the first arrowhead; empty for the default arrow.
        /// </summary>
        public string ArrowBlock1 { get; set; }
        /// <summary>
        /// Name of the block drawn as the second arrowhead; empty for the default arrow.
        /// </summary>
        public string ArrowBlock2 { get; set; }
        /// <summary>
        /// SuppressArrows, TextInside and DimLineInside are not set by the constructor and so start
        /// as false.
        /// </summary>
        public bool SuppressArrows { get; set; }
        public double TextHeight { get; set; }
        public double DimGap { get; set; }
        public int Precision { get; set; }
        public string Suffix { get; set; }
        public DimentionUnit DimUnit { get; set; }
        public DimFitEnum DimFit { get; set; }
        public TextMoveEnum TextMovement { get; set; }
        public DimTextVerJust TextVerJust { get; set; }
        public bool TextInside { get; set; }
        public bool TextInsideAlign { get; set; }
        public bool TextOutsideAlign { get; set; }
        public bool DimLine1 { get; set; }
        public bool DimLine2 { get; set; }
        public bool DimLineForce { get; set; }
        public bool DimLineInside { get; set; }
        public bool ExtLine1 { get; set; }
        public bool ExtLine2 { get; set; }
        public double ExtLineExt { get; set; }
        public double ExtLineOffset { get; set; }
        public sdColor DimLineColor { get; set; }
        public sdColor ExtLineColor { get; set; }
        public sdColor TextColor { get; set; }

        /// <summary>
        /// Takes over every setting of source, its name included. The colours are copied into this
        /// style's own colour objects, so later changes to one style do not reach the other. A null
        /// source, a style that was not found, leaves this style as it is.
        /// </summary>
        public void Copy(sdDimStyle source)
        {
            if (source == null)
            {
                return;
            }
            Name = source.Name;
            OverallScale = source.OverallScale;
            ArrowSize = source.ArrowSize;
            ArrowBlock1 = source.ArrowBlock1;
            ArrowBlock2 = source.ArrowBlock2;
            SuppressArrows = source.SuppressArrows;
            TextHeight = source.TextHeight;
            DimGap = source.DimGap;
            Precision = source.Precision;
            Suffix = source.Suffix;
            DimUnit = source.DimUnit;
            DimFit = source.DimFit;
            TextMovement = source.TextMovement;
            TextVerJust = source.TextVerJust;
            TextInside = source.TextInside;
            TextInsideAlign = source.TextInsideAlign;
            TextOutsideAlign = source.TextOutsideAlign;
            DimLine1 = source.DimLine1;
            DimLine2 = source.DimLine2;
            DimLineForce = source.DimLineForce;
            DimLineInside = source.DimLineInside;
            ExtLine1 = source.ExtLine1;
            ExtLine2 = source.ExtLine2;
            ExtLineExt = source.ExtLineExt;
            ExtLineOffset = source.ExtLineOffset;
            // The colour objects of this style stay the same instances; only their index, RGB
            // value and by-type are overwritten from the source.
            CopyColor(source.DimLineColor, DimLineColor);
            CopyColor(source.ExtLineColor, ExtLineColor);
            CopyColor(source.TextColor, TextColor);
        }

        /// <summary>
        /// Writes the style's settings as the dimension variables of the HEADER section, with the
        /// group codes DXF gives them; colours as colour numbers, a suppressed line or arrow as 1.
        /// </summary>
        internal void WriteHeaderVariables(DxfWriteContext context)
        {
            // Each variable is a group 9 name followed by its value: group 40 for reals, 1 for the
            // suffix string, 70 for integers and flags.
            context.WriteString(9, "$DIMSCALE");
            context.WriteDouble(40, OverallScale);
            context.WriteString(9, "$DIMASZ");
            context.WriteDouble(40, ArrowSize);
            context.WriteString(9, "$DIMEXO");
            context.WriteDouble(40, ExtLineOffset);
            context.WriteString(9, "$DIMEXE");
            context.WriteDouble(40, ExtLineExt);
            context.WriteString(9, "$DIMTXT");
            context.WriteDouble(40, TextHeight);
            context.WriteString(9, "$DIMGAP");
            context.WriteDouble(40, DimGap);
            context.WriteString(9, "$DIMPOST");
            context.WriteString(1, Suffix);
            // The DXF flag means suppression, so it is the inverse of the setting: an extension
            // line that is drawn writes 0, one that is off writes 1.
            context.WriteString(9, "$DIMSE1");
            context.WriteInt(70, ExtLine1 ? 0 : 1);
            context.WriteString(9, "$DIMSE2");
            context.WriteInt(70, ExtLine2 ? 0 : 1);
            // Only Above writes 1; every other vertical justification writes 0.
            context.WriteString(9, "$DIMTAD");
            context.WriteInt(70, TextVerJust == DimTextVerJust.Above ? 1 : 0);
            context.WriteString(9, "$DIMTOFL");
            context.WriteInt(70, DimLineForce ? 1 : 0);
            context.WriteString(9, "$DIMTIX");
            context.WriteInt(70, TextInside ? 1 : 0);
            context.WriteString(9, "$DIMSOXD");
            context.WriteInt(70, SuppressArrows ? 1 : 0);
            // Text movement and fit are written as the underlying integer values of their enums,
            // unchanged.
            context.WriteString(9, "$DIMTMOVE");
            context.WriteInt(70, (int)TextMovement);
            context.WriteString(9, "$DIMATFIT");
            context.WriteInt(70, (int)DimFit);
            // GetColorIndex turns each colour into a colour number, given the drawing area this
            // style belongs to.
            context.WriteString(9, "$DIMCLRD");
            context.WriteInt(70, context.GetColorIndex(DimLineColor, drawArea));
            context.WriteString(9, "$DIMCLRE");
            context.WriteInt(70, context.GetColorIndex(ExtLineColor, drawArea));
            context.WriteString(9, "$DIMCLRT");
            context.WriteInt(70, context.GetColorIndex(TextColor, drawArea));
            context.WriteString(9, "$DIMDEC");
            context.WriteInt(70, Precision);
        }

        /// <summary>Every setting, its name first, after the version of this record.</summary>
        internal void WriteBinary(BinaryWriter writer)
        {
            // Version of the record; ReadBinary reads it back before the fields.
            writer.Write((short)1);
            writer.Write(Name);
            writer.Write(OverallScale);
            writer.Write(ArrowSize);
            // Null block names are stored as empty strings, so reading back gives "" rather than
            // null.
            writer.Write(ArrowBlock1 ?? "");
            writer.Write(ArrowBlock2 ?? "");
            writer.Write(SuppressArrows);
            writer.Write(TextHeight);
            writer.Write(DimGap);
            writer.Write(Precision);
            // A null suffix is stored as an empty string, like the arrow block names.
            writer.Write(Suffix ?? "");
            // Enums are stored as their Int32 values, in the order ReadBinary casts them back.
            writer.Write((int)DimUnit);
            writer.Write((int)DimFit);
            writer.Write((int)TextMovement);
            writer.Write((int)TextVerJust);
            writer.Write(TextInside);
            writer.Write(TextInsideAlign);
            writer.Write(TextOutsideAlign);
            writer.Write(DimLine1);
            writer.Write(DimLine2);
            writer.Write(DimLineForce);
            writer.Write(DimLineInside);
            writer.Write(ExtLine1);
            writer.Write(ExtLine2);
            writer.Write(ExtLineExt);
            writer.Write(ExtLineOffset);
            // The three colours come last, each written by its own object in the order dim line,
            // extension line, text.
            DimLineColor.WriteBinary(writer);
            ExtLineColor.WriteBinary(writer);
            TextColor.WriteBinary(writer);
        }

        internal void ReadBinary(BinaryReader reader)
        {
            // The version is read but not used here; the fields that follow are read in exactly
            // the order WriteBinary wrote them, so adding or moving a field means changing both
            // methods.
            DrawingFile.ReadVersion(reader);
            Name = reader.ReadString();
            OverallScale = reader.ReadDouble();
            ArrowSize = reader.ReadDouble();
            ArrowBlock1 = reader.ReadString();
            ArrowBlock2 = reader.ReadString();
            SuppressArrows = reader.ReadBoolean();
            TextHeight = reader.ReadDouble();
            DimGap = reader.ReadDouble();
            Precision = reader.ReadInt32();
            Suffix = reader.ReadString();
            // The cast does not check the range, so a stored integer outside an enum's defined
            // values is kept as it is.
            DimUnit = (DimentionUnit)reader.ReadInt32();
            DimFit = (DimFitEnum)reader.ReadInt32();
            TextMovement = (TextMoveEnum)reader.ReadInt32();
            TextVerJust = (DimTextVerJust)reader.ReadInt32();
            TextInside = reader.ReadBoolean();
            TextInsideAlign = reader.ReadBoolean();
            TextOutsideAlign = reader.ReadBoolean();
            DimLine1 = reader.ReadBoolean();
            DimLine2 = reader.ReadBoolean();
            DimLineForce = reader.ReadBoolean();
            DimLineInside = reader.ReadBoolean();
            ExtLine1 = reader.ReadBoolean();
            ExtLine2 = reader.ReadBoolean();
            ExtLineExt = reader.ReadDouble();
            ExtLineOffset = reader.ReadDouble();
            // Colours are read into the objects the constructor made, so those objects must exist
            // before ReadBinary is called.
            DimLineColor.ReadBinary(reader);
            ExtLineColor.ReadBinary(reader);
            TextColor.ReadBinary(reader);
        }

        /// <summary>
        /// A colour that takes its value from the block it is inserted into, with colour index 0.
        /// </summary>
        private static sdColor NewByBlockColor()
        {
            sdColor color = new sdColor();
            color.ByColor = ByType.ByBlock;
            color.ColorIndex = 0;
            return color;
        }

        /// <summary>
        /// Copies the three colour fields one by one, so target keeps its identity and any holder
        /// of it sees the new values.
        /// </summary>
        private static void CopyColor(sdColor source, sdColor target)
        {
            target.ColorIndex = source.ColorIndex;
            target.RGBColor = source.RGBColor;
            target.ByColor = source.ByColor;
        }
    }
}
