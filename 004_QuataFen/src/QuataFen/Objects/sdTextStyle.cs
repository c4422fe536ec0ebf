using System.ComponentModel;
using System.IO;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    /// <summary>
    /// A text style: its name (Style), font file, big font file for Asian characters (BigFontName),
    /// code page, height, width factor and oblique angle.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdTextStyle
    {
        internal const string Standard = "Standard";

        internal string fontName;
        internal CodePageEnum codePage;
        internal double obliqueAngle;

        /// <summary>
        /// The standard style: font txt.shx, no big font, width factor 1, no fixed height and no
        /// slant.
        /// </summary>
        public sdTextStyle()
        {
            LicenseManager.Validate(typeof(sdTextStyle));
            Style = Standard;
            fontName = "txt.shx";
            BigFontName = "";
            codePage = CodePageEnum.SYSTEM;
            WidthFactor = 1;
        }

        public string Style { get; set; }
        public string BigFontName { get; set; }
        public double Height { get; set; }
        public double WidthFactor { get; set; }
        public double TextFactor { get; set; }

        /// <summary>
        /// Sets font, big font, code page, width factor and oblique angle. Texts already drawn
        /// with the style are not regenerated here.
        /// </summary>
        public void ChangeFont(string fontName, string bigFontName, CodePageEnum codePage, float widthFactor, float obliqueAngle)
        {
            this.fontName = fontName;
            BigFontName = bigFontName;
            this.codePage = codePage;
            WidthFactor = widthFactor;
            this.obliqueAngle = obliqueAngle;
        }

        /// <summary>
        /// Takes over every setting of source, its name included.
        /// </summary>
        public void CopyFrom(sdTextStyle source)
        {
            Style = source.Style;
            fontName = source.fontName;
            BigFontName = source.BigFontName;
            codePage = source.codePage;
            Height = source.Height;
            WidthFactor = source.WidthFactor;
            obliqueAngle = source.obliqueAngle;
            TextFactor = source.TextFactor;
        }

        /// <summary>Every setting, its name first, after the version of this record.</summary>
        internal void WriteBinary(BinaryWriter writer)
        {
            writer.Write((short)1);
            writer.Write(Style);
            writer.Write(fontName);
            writer.Write(BigFontName ?? "");
            writer.Write((int)codePage);
            writer.Write(Height);
            writer.Write(WidthFactor);
            writer.Write(obliqueAngle);
            writer.Write(TextFactor);
        }

        internal void ReadBinary(BinaryReader reader)
        {
            DrawingFile.ReadVersion(reader);
            Style = reader.ReadString();
            fontName = reader.ReadString();
            BigFontName = reader.ReadString();
            codePage = (CodePageEnum)reader.ReadInt32();
            Height = reader.ReadDouble();
            WidthFactor = reader.ReadDouble();
            obliqueAngle = reader.ReadDouble();
            TextFactor = reader.ReadDouble();
        }
    }
}
