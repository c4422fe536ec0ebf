using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A line of text. VertexList[0] is the insertion point, the left end of the baseline; the
    /// frame Frame holds the ends of the unit X (reading direction), Y (up) and Z axes and the
    /// origin. Height is the height of the capitals. Regen lays the text out in runs and builds
    /// the glyph outlines, flattened into closed loops, from the fonts GDI+ gives for them.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdText : sdBase
    {
        private const float EmSize = 100f;

        /// <summary>Distance between the baselines of two lines, in text heights.</summary>
        internal const double LineSpacing = 5.0 / 3.0;

        internal List<List<sdTextRun>> lines = new List<List<sdTextRun>>();
        internal List<Point3D[]> loops = new List<Point3D[]>();
        private string text;
        private double height;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdText()
        {
            LicenseManager.Validate(typeof(sdText));
            Frame = new Point3D[] { Point3D.UnitX, new Point3D(0, 1, 0), new Point3D(0, 0, 1), Point3D.O };
        }

        /// <summary>A text at insertionPoint, turned counter-clockwise by rotation degrees.</summary>
        public sdText(string text, Point3D insertionPoint, double height, double rotation) : this()
        {
            Text = text;
            Height = height;
            vertexList.Add(insertionPoint);
            double angle = rotation * Math.PI / 180.0;
            Point3D xAxis = new Point3D(Math.Cos(angle), Math.Sin(angle), 0);
            Point3D yAxis = new Point3D(-Math.Sin(angle), Math.Cos(angle), 0);
            Frame = new Point3D[] { insertionPoint + xAxis, insertionPoint + yAxis, insertionPoint + new Point3D(0, 0, 1), insertionPoint };
        }

        /// <summary>The text; once the text is placed, setting it lays the text out again.</summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (vertexList.Count > 0)
                    Regen();
            }
        }

        /// <summary>Height of the capitals; once the text is placed, setting it lays the text out again.</summary>
        public double Height
        {
            get { return height; }
            set
            {
                height = value;
                if (vertexList.Count > 0)
                    Regen();
            }
        }

        [Editor(typeof(StyleDropDownEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyValueConverter))]
        public sdTextStyle FontType { get; set; }

        /// <summary>Rebuilds the text after its style was changed.</summary>
        public void RegenStyle()
        {
            RegenAll();
        }

        /// <summary>
        /// Draws the glyph outlines under the placement the caller has pushed: radius is the
        /// bounding radius there, localRadius the radius before that placement.
        /// </summary>
        public void DrawOutlines(sdRender render, double radius, double localRadius)
        {
            DrawWireObj(render);
        }

        /// <summary>Draws the glyph outlines under the placement the caller has pushed.</summary>
        public void DrawOutlines(sdRender render, double radius)
        {
            DrawWireObj(render);
        }

        /// <summary>The lines of runs the text is written in: one line in the font of its style.</summary>
        internal virtual List<List<sdTextRun>> Layout()
        {
            List<List<sdTextRun>> single = new List<List<sdTextRun>>();
            single.Add(new List<sdTextRun> { StyleRun(Text ?? "") });
            return single;
        }

        /// <summary>Where the baseline of the first line lies, above the insertion point.</summary>
        internal virtual double FirstBaseline
        {
            get { return 0; }
        }

        internal sdTextRun StyleRun(string text)
        {
            return new sdTextRun(text, FontType == null ? "" : FontType.fontName, false, false);
        }

        public override void Regen()
        {
            lines = Layout();
            List<Point2D[]> outlines = new List<Point2D[]>();
            for (int i = 0; i < lines.Count; i++)
            {
                double x = 0;
                double baseline = FirstBaseline - i * LineSpacing * Height;
                foreach (sdTextRun run in lines[i])
                    AddOutline(outlines, run, Height, ref x, baseline);
            }
            loops = new List<Point3D[]>();
            if (vertexList.Count > 0)
            {
                Point3D origin = vertexList[0];
                Point3D xAxis = sdMath.Vector(Frame[0], Frame[3]);
                Point3D yAxis = sdMath.Vector(Frame[1], Frame[3]);
                double widthFactor = FontType == null ? 1 : FontType.WidthFactor;
                double slant = FontType == null ? 0 : Math.Tan(FontType.obliqueAngle * Math.PI / 180.0);
                foreach (Point2D[] outline in outlines)
                {
                    Point3D[] loop = new Point3D[outline.Length];
                    for (int k = 0; k < outline.Length; k++)
                        loop[k] = origin + xAxis * (outline[k].x * widthFactor + outline[k].y * slant) + yAxis * outline[k].y;
                    loops.Add(loop);
                }
            }
            base.Regen();
        }

        /// <summary>
        /// Adds the flattened glyph outlines of run, its capitals height high, on the baseline
        /// from x on, and moves x past the run.
        /// </summary>
        private static void AddOutline(List<Point2D[]> outlines, sdTextRun run, double height, ref double x, double baseline)
        {
            using (FontFamily family = run.GetFamily())
            using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
            using (GraphicsPath capital = new GraphicsPath())
            using (GraphicsPath path = new GraphicsPath())
            {
                FontStyle style = family.IsStyleAvailable(run.Style) ? run.Style : FontStyle.Regular;
                capital.AddString("H", family, (int)style, EmSize, PointF.Empty, format);
                RectangleF cap = capital.GetBounds();
                double scale = height / cap.Height;
                path.AddString(run.Text, family, (int)style, EmSize, PointF.Empty, format);
                path.Flatten();
                if (path.PointCount > 0)
                {
                    PointF[] points = path.PathPoints;
                    byte[] types = path.PathTypes;
                    int start = 0;
                    for (int i = 1; i <= points.Length; i++)
                    {
                        if (i < points.Length && (types[i] & (byte)PathPointType.PathTypeMask) != (byte)PathPointType.Start)
                            continue;
                        Point2D[] outline = new Point2D[i - start];
                        for (int k = 0; k < outline.Length; k++)
                            outline[k] = new Point2D(x + points[start + k].X * scale, baseline + (cap.Bottom - points[start + k].Y) * scale);
                        outlines.Add(outline);
                        start = i;
                    }
                }
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                using (Font font = new Font(family, EmSize, style, GraphicsUnit.Pixel))
                using (Bitmap bitmap = new Bitmap(1, 1))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    x += graphics.MeasureString(run.Text, font, PointF.Empty, format).Width * scale;
            }
        }

        /// <summary>The points of every glyph loop, in world coordinates.</summary>
        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            List<Point3D> all = new List<Point3D>();
            foreach (Point3D[] loop in loops)
                all.AddRange(loop);
            points = all.ToArray();
        }

        /// <summary>
        /// Transforms the insertion point and the frame; a change of size along the up axis goes
        /// into Height, so the frame keeps unit axes in the directions they were turned to.
        /// </summary>
        public override void ApplyMatrix(sdMatrix matrix)
        {
            matrix.TransFormPts(vertexList._array, vertexList.Count);
            matrix.TransFormPts(Frame, Frame.Length);
            Point3D origin = Frame[3];
            double scale = origin.Distance(Frame[1]);
            Height *= scale;
            for (int i = 0; i < 3; i++)
                Frame[i] = origin + sdMath.Vector(Frame[i], origin) * (1 / scale);
            Regen();
        }

        /// <summary>Draws each glyph loop closed.</summary>
        internal override void DrawWireObj(sdRender render)
        {
            foreach (Point3D[] loop in loops)
                render.DrawLineLoop(new Point3DList(loop));
        }

        /// <summary>
        /// A TEXT record: the insertion point in the object coordinate system of the text's plane,
        /// height, text, the turn of its reading direction and its style with the style's width
        /// factor and slant.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Point3D normal = sdCircle.FrameAxis(Frame, 2);
            Point3D insertion = sdCircle.ToOcs(vertexList[0], normal);
            WriteDxfHead(context, "TEXT");
            context.WriteString(100, "AcDbText");
            context.WriteCoordinates(10, insertion.x, insertion.y, insertion.z);
            context.WriteDouble(40, Height);
            context.WriteString(1, Text ?? "");
            context.WriteDouble(50, sdCircle.OcsAngle(sdCircle.FrameAxis(Frame, 0), normal));
            if (FontType != null)
            {
                context.WriteDouble(41, FontType.WidthFactor);
                context.WriteDouble(51, FontType.obliqueAngle);
                context.WriteString(7, FontType.Style);
            }
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
            context.WriteString(100, "AcDbText");
        }

        /// <summary>The text, its height and the name of its style, which the file's text styles hold.</summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(Text ?? "");
            writer.Write(Height);
            writer.Write(FontType == null ? "" : FontType.Style);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            Text = reader.ReadString();
            Height = reader.ReadDouble();
            FontType = file.TextStyles.Find(reader.ReadString());
        }
    }
}
