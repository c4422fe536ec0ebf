using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A text of several lines with formatting codes: \P ends a line, { } keep a font change to
    /// the group, \f&lt;family&gt;|b&lt;0/1&gt;|i&lt;0/1&gt;|c&lt;charset&gt;|p&lt;pitch&gt;; changes the font.
    /// The insertion point is the top left corner: the capitals of the first line hang from it.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdMText : sdText
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdMText()
        {
            LicenseManager.Validate(typeof(sdMText));
        }

        public sdMText(string text, Point3D insertionPoint, double height) : base(text, insertionPoint, height, 0)
        {
            LicenseManager.Validate(typeof(sdMText));
        }

        /// <summary>The lines of runs as laid out at the last Regen.</summary>
        public List<List<sdTextRun>> Lines
        {
            get { return lines; }
        }

        internal override double FirstBaseline
        {
            get { return -Height; }
        }

        /// <summary>
        /// Reads the formatting codes into lines of runs. Line breaks before the first line that
        /// has text make no lines; other codes are kept as text.
        /// </summary>
        internal override List<List<sdTextRun>> Layout()
        {
            List<List<sdTextRun>> result = new List<List<sdTextRun>>();
            List<sdTextRun> line = new List<sdTextRun>();
            StringBuilder run = new StringBuilder();
            Stack<sdTextRun> groups = new Stack<sdTextRun>();
            sdTextRun font = StyleRun("");
            string text = Text ?? "";
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char code = i + 1 < text.Length && c == '\\' ? text[i + 1] : '\0';
                if (c != '{' && c != '}' && code != 'P' && code != 'f')
                {
                    run.Append(c);
                    continue;
                }
                if (run.Length > 0)
                    line.Add(new sdTextRun(run.ToString(), font.FontName, font.Bold, font.Italic));
                run.Length = 0;
                if (c == '{')
                    groups.Push(font);
                else if (c == '}')
                    font = groups.Count > 0 ? groups.Pop() : font;
                else if (code == 'P')
                {
                    if (line.Count > 0 || result.Count > 0)
                        result.Add(line);
                    line = new List<sdTextRun>();
                    i++;
                }
                else
                {
                    int end = text.IndexOf(';', i);
                    if (end < 0)
                        end = text.Length;
                    font = Font(text.Substring(i + 2, end - i - 2));
                    i = end;
                }
            }
            if (run.Length > 0)
                line.Add(new sdTextRun(run.ToString(), font.FontName, font.Bold, font.Italic));
            if (line.Count > 0 || result.Count > 0)
                result.Add(line);
            return result;
        }

        /// <summary>
        /// An MTEXT record: the top left corner, height, text (its first parts under group 3, at
        /// most 250 characters each, the rest under group 1), style, plane and reading direction.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Point3D normal = sdCircle.FrameAxis(Frame, 2);
            Point3D direction = sdCircle.FrameAxis(Frame, 0);
            string text = Text ?? "";
            WriteDxfHead(context, "MTEXT");
            context.WriteString(100, "AcDbMText");
            context.WriteCoordinates(10, vertexList[0].x, vertexList[0].y, vertexList[0].z);
            context.WriteDouble(40, Height);
            context.WriteDouble(41, 0);
            context.WriteInt(71, 1);
            context.WriteInt(72, 1);
            for (; text.Length > 250; text = text.Substring(250))
                context.WriteString(3, text.Substring(0, 250));
            context.WriteString(1, text);
            if (FontType != null)
                context.WriteString(7, FontType.Style);
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
            context.WriteCoordinates(11, direction.x, direction.y, direction.z);
        }

        /// <summary>The font of a \f code: family|b1 for bold|i1 for italic|charset|pitch and family.</summary>
        private static sdTextRun Font(string code)
        {
            string[] parts = code.Split('|');
            bool bold = false, italic = false;
            for (int i = 1; i < parts.Length; i++)
            {
                if (parts[i].StartsWith("b"))
                    bold = parts[i] == "b1";
                else if (parts[i].StartsWith("i"))
                    italic = parts[i] == "i1";
            }
            return new sdTextRun("", parts[0], bold, italic);
        }
    }
}
