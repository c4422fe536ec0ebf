using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using DimensionArrowBlocks;
using DimensionArrows;
using DxfOutput;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Interface;
using QuataFen.Objects.Misc;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// The base of the dimensions. Regen measures and builds, with the dimension's own copy of its
    /// style, what is drawn: extension lines, the dimension line, an arrow at each end of it and
    /// the measured text. An arrow is an insert of the block ArrowBlock1 or ArrowBlock2 names when
    /// the drawing holds that block, otherwise a filled triangle. The frame Frame (ends of the
    /// X, Y and Z axes, then the origin) gives the dimension's direction and plane.
    /// </summary>
    public class sdDimBase : sdBase, IDimExtension, IDimension, IRegenAll
    {
        private Point3DList extStarts = new Point3DList();
        private Point3DList extEnds = new Point3DList();
        private Point3DList dimStarts = new Point3DList();
        private Point3DList dimEnds = new Point3DList();
        private List<ArrowGlyph> glyphs = new List<ArrowGlyph>();
        private List<ArrowInsert> arrowInserts = new List<ArrowInsert>();
        private double measurement;
        private string text = "";
        private Point3D textPosition;
        private sdText textEntity;

        public sdDimBase()
        {
            DimStyle = new sdDimStyle(null);
            TextStyle = new sdTextStyle();
            DimLineColor = CopyColor(DimStyle.DimLineColor);
            ExtLineColor = CopyColor(DimStyle.ExtLineColor);
            TextColor = CopyColor(DimStyle.TextColor);
            TextFillColor = CopyColor(DimStyle.TextColor);
            TextOverride = "";
            BlockName = "";
        }

        /// <summary>The name of the dimension's block in a DXF file.</summary>
        [Browsable(false)]
        public string BlockName { get; set; }
        public string ArrowBlock1 { get; set; }
        public string ArrowBlock2 { get; set; }
        [Browsable(false)]
        public sdDimStyle DimStyle { get; set; }

        /// <summary>The name of the dimension's style; naming a style of the drawing applies it.</summary>
        [TypeConverter(typeof(DimStyleNameConverter))]
        public string DimStyleName
        {
            get { return DimStyle.Name; }
            set
            {
                sdDimStyle style = drawArea.DimStyles.Find(value);
                if (style != null)
                    SetDimStyle(style);
            }
        }

        [Editor(typeof(ColorEditors.ColorPickerEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorNameConverter))]
        public sdColor DimLineColor { get; set; }
        [Editor(typeof(ColorEditors.ColorPickerEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorNameConverter))]
        public sdColor ExtLineColor { get; set; }
        [Editor(typeof(ColorEditors.ColorPickerEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorNameConverter))]
        public sdColor TextColor { get; set; }
        [Editor(typeof(ColorEditors.ColorPickerEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorNameConverter))]
        public sdColor TextFillColor { get; set; }
        public bool Imported { get; set; }

        /// <summary>The text style of the dimension's text.</summary>
        [Browsable(false)]
        public sdTextStyle TextStyle { get; set; }

        /// <summary>Shown instead of the measurement when set; "&lt;&gt;" in it stands for the measurement.</summary>
        public string TextOverride { get; set; }

        /// <summary>What the dimension measures: a length, or an angle in degrees.</summary>
        public double Measurement
        {
            get { return measurement; }
        }

        /// <summary>The text the dimension shows.</summary>
        public string Text
        {
            get { return text; }
        }

        /// <summary>The middle of the dimension's text.</summary>
        public Point3D TextPosition
        {
            get { return textPosition; }
        }

        /// <summary>The dimension takes a copy of ds, its colours included, and is rebuilt.</summary>
        public void SetDimStyle(sdDimStyle ds)
        {
            DimStyle = new sdDimStyle(drawArea);
            DimStyle.Copy(ds);
            DimLineColor = CopyColor(ds.DimLineColor);
            ExtLineColor = CopyColor(ds.ExtLineColor);
            TextColor = CopyColor(ds.TextColor);
            Regen();
        }

        public override void Regen()
        {
            extStarts = new Point3DList();
            extEnds = new Point3DList();
            dimStarts = new Point3DList();
            dimEnds = new Point3DList();
            ReleaseArrows();
            BuildDimension();
            base.Regen();
        }

        /// <summary>Measures and adds the lines, arrows and text of the dimension.</summary>
        internal virtual void BuildDimension()
        {
        }

        #region Parts

        /// <summary>A length of the style, times its overall scale.</summary>
        internal double Scaled(double value)
        {
            return value * DimStyle.OverallScale;
        }

        /// <summary>How far the middle of the text lies from the dimension line.</summary>
        internal double TextLift()
        {
            return DimStyle.TextVerJust == DimTextVerJust.Above ? Scaled(DimStyle.DimGap + DimStyle.TextHeight / 2) : 0;
        }

        /// <summary>
        /// An extension line from the measured point origin out to end on the dimension line:
        /// it starts the style's offset away from origin and runs on past end by its extension.
        /// </summary>
        internal void AddExtensionLine(Point3D origin, Point3D end)
        {
            Point3D direction = sdMath.Vector(end, origin);
            double length = origin.Distance(end);
            if (length < 1e-9)
                return;
            direction = direction * (1 / length);
            extStarts.Add(origin + direction * Scaled(DimStyle.ExtLineOffset));
            extEnds.Add(end + direction * Scaled(DimStyle.ExtLineExt));
        }

        internal void AddDimensionLine(Point3D start, Point3D end)
        {
            dimStarts.Add(start);
            dimEnds.Add(end);
        }

        /// <summary>
        /// The first (index 0) or second arrow, its tip at tip and its body along the unit vector
        /// body, in the plane of the dimension.
        /// </summary>
        internal void AddArrow(int index, Point3D tip, Point3D body)
        {
            if (DimStyle.SuppressArrows)
                return;
            double size = Scaled(DimStyle.ArrowSize);
            Color color = PartColor(DimLineColor).RGBColor;
            Point3D normal = FrameAxis(Frame, 2);
            string name = index == 0 ? ArrowBlock1 : ArrowBlock2;
            if (drawArea != null && !string.IsNullOrEmpty(name) && drawArea.Blocks.Find(name) != null)
            {
                ArrowInsert arrow = new ArrowInsert(this, drawArea);
                arrow.SetBlockName(name);
                arrow.Insert.LineColor.RGBColor = color;
                arrow.PlaceInsert(normal, body, tip, color, size);
                arrowInserts.Add(arrow);
            }
            else
            {
                ArrowGlyph glyph = new ArrowGlyph(this);
                glyph.SetPlacement(normal, body, tip, color, size);
                glyphs.Add(glyph);
            }
        }

        /// <summary>
        /// Sets the measurement and the text showing it, with the style's precision (trailing
        /// zeros left out), followed by unit, at position.
        /// </summary>
        internal void SetText(double value, string unit, Point3D position, Point3D reading)
        {
            measurement = value;
            string format = DimStyle.Precision > 0 ? "0." + new string('#', DimStyle.Precision) : "0";
            string measured = value.ToString(format, CultureInfo.InvariantCulture) + unit;
            text = string.IsNullOrEmpty(TextOverride) ? measured : TextOverride.Replace("<>", measured);
            textPosition = position;
            textEntity = new sdText(text, position, Scaled(DimStyle.TextHeight), Math.Atan2(reading.y, reading.x) * 180 / Math.PI);
            textEntity.FontType = TextStyle;
            textEntity.Regen();
            Point3D[] glyphs = null;
            textEntity.GetGeneratedPoints(ref glyphs);
            if (glyphs.Length > 0)
            {
                Point3D min = glyphs[0], max = glyphs[0];
                foreach (Point3D p in glyphs)
                {
                    min = new Point3D(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Point3D(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                textEntity.Move(sdMath.Vector(position, min.midPoint(max)));
            }
        }

        /// <summary>
        /// The direction, turned around where it points to the left or straight down, so that text
        /// along it reads from left to right.
        /// </summary>
        internal static Point3D Reading(Point3D direction)
        {
            return direction.x < -1e-9 || (Math.Abs(direction.x) <= 1e-9 && direction.y < 0) ? direction.InverseVec() : direction;
        }

        /// <summary>An axis of the frame as a unit vector; the world axis when there is no frame.</summary>
        internal static Point3D FrameAxis(Point3D[] frame, int axis)
        {
            Point3D direction;
            if (frame == null)
                direction = new Point3D(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
            else
                direction = sdMath.Vector(frame[axis], frame[3]);
            direction.Normalize();
            return direction;
        }

        /// <summary>A colour by block is the dimension's own colour.</summary>
        private sdColor PartColor(sdColor color)
        {
            return color.ByColor == ByType.ByBlock ? LineColor : color;
        }

        private void ReleaseArrows()
        {
            foreach (ArrowInsert arrow in arrowInserts)
                arrow.ReleaseResources();
            foreach (ArrowGlyph glyph in glyphs)
                glyph.ReleaseResources();
            arrowInserts = new List<ArrowInsert>();
            glyphs = new List<ArrowGlyph>();
        }

        private static sdColor CopyColor(sdColor source)
        {
            sdColor color = new sdColor();
            color.ByColor = source.ByColor;
            color.ColorIndex = source.ColorIndex;
            color.RGBColor = source.RGBColor;
            return color;
        }

        #endregion

        #region Drawing and extents

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            Point3DList all = new Point3DList();
            all.AddRange(extStarts);
            all.AddRange(extEnds);
            all.AddRange(dimStarts);
            all.AddRange(dimEnds);
            foreach (ArrowGlyph glyph in glyphs)
            {
                for (int i = 0; i < 3; i++)
                    all.Add(glyph.Vertices[i]);
            }
            foreach (ArrowInsert arrow in arrowInserts)
            {
                Point3D[] arrowPoints = null;
                arrow.Insert.GetGeneratedPoints(ref arrowPoints);
                all.AddRange(arrowPoints);
            }
            all.Add(textPosition);
            if (textEntity != null)
            {
                Point3D[] glyphs = null;
                textEntity.GetGeneratedPoints(ref glyphs);
                all.AddRange(glyphs);
            }
            points = all.ToArray();
        }

        /// <summary>
        /// Draws the extension lines, the dimension line and the arrows; with color, each in its
        /// colour (by block: the dimension's colour), otherwise in the current colour, the arrows
        /// as outlines.
        /// </summary>
        public void DrawDimension(sdRender render, bool color, double radius, double extent)
        {
            if (color)
                render.SetLineColor(PartColor(ExtLineColor).Components);
            if (extStarts.Count > 0)
                render.DrawLines(extStarts.ToArray(), extEnds.ToArray());
            sdColor lineColor = PartColor(DimLineColor);
            if (color)
                render.SetLineColor(lineColor.Components);
            if (dimStarts.Count > 0)
                render.DrawLines(dimStarts.ToArray(), dimEnds.ToArray());
            foreach (ArrowGlyph glyph in glyphs)
            {
                if (color)
                    glyph.SetColor(lineColor.RGBColor);
                glyph.DrawVertices(render, !color);
            }
            foreach (ArrowInsert arrow in arrowInserts)
                arrow.DrawInsert(render);
            if (textEntity != null)
            {
                if (color)
                    render.SetLineColor(PartColor(TextColor).Components);
                textEntity.DrawWireObj(render);
            }
        }

        internal override void DrawWireObj(sdRender render)
        {
            DrawDimension(render, true, boundingRadius, boundingRadius);
        }

        #endregion

        #region Files

        /// <summary>
        /// The groups a DIMENSION record starts with: the dimension's block name, the definition
        /// point, the middle of the text, the dimension type, the text override, the style's name
        /// and the plane's normal.
        /// </summary>
        internal void WriteDxfDimension(DxfWriteContext context, int type, Point3D definition)
        {
            Point3D normal = FrameAxis(Frame, 2);
            WriteDxfHead(context, "DIMENSION");
            context.WriteString(100, "AcDbDimension");
            context.WriteString(2, BlockName ?? "");
            context.WriteCoordinates(10, definition.x, definition.y, definition.z);
            context.WriteCoordinates(11, textPosition.x, textPosition.y, textPosition.z);
            context.WriteInt(70, type);
            context.WriteString(1, TextOverride ?? "");
            context.WriteString(3, DimStyle.Name);
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
        }

        /// <summary>
        /// The dimension's own style, arrow blocks, text override, block name, colours and text
        /// style, and whether it was imported.
        /// </summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            DimStyle.WriteBinary(writer);
            writer.Write(ArrowBlock1 ?? "");
            writer.Write(ArrowBlock2 ?? "");
            writer.Write(TextOverride ?? "");
            writer.Write(BlockName ?? "");
            DimLineColor.WriteBinary(writer);
            ExtLineColor.WriteBinary(writer);
            TextColor.WriteBinary(writer);
            TextFillColor.WriteBinary(writer);
            TextStyle.WriteBinary(writer);
            writer.Write(Imported);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            DimStyle = new sdDimStyle(null);
            DimStyle.ReadBinary(reader);
            ArrowBlock1 = reader.ReadString();
            ArrowBlock2 = reader.ReadString();
            TextOverride = reader.ReadString();
            BlockName = reader.ReadString();
            DimLineColor = new sdColor();
            DimLineColor.ReadBinary(reader);
            ExtLineColor = new sdColor();
            ExtLineColor.ReadBinary(reader);
            TextColor = new sdColor();
            TextColor.ReadBinary(reader);
            TextFillColor = new sdColor();
            TextFillColor.ReadBinary(reader);
            TextStyle = new sdTextStyle();
            TextStyle.ReadBinary(reader);
            Imported = reader.ReadBoolean();
        }

        #endregion

        /// <summary>A copy with its own style, colours, text style and parts.</summary>
        public override sdBase Clone()
        {
            sdDimBase copy = (sdDimBase)base.Clone();
            copy.DimStyle = new sdDimStyle(drawArea);
            copy.DimStyle.Copy(DimStyle);
            copy.TextStyle = new sdTextStyle();
            copy.TextStyle.CopyFrom(TextStyle);
            copy.DimLineColor = CopyColor(DimLineColor);
            copy.ExtLineColor = CopyColor(ExtLineColor);
            copy.TextColor = CopyColor(TextColor);
            copy.TextFillColor = CopyColor(TextFillColor);
            copy.glyphs = new List<ArrowGlyph>();
            copy.arrowInserts = new List<ArrowInsert>();
            copy.Regen();
            return copy;
        }
    }
}
