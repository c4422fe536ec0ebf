using System.ComponentModel;
using System.IO;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    /// <summary>
    /// A text style: its name (Style), font file, big font file for Asian characters (Sf4YDXpfy),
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
            Sf4YDXpfy = "";
            codePage = CodePageEnum.SYSTEM;
            WidthFactor = 1;
        }

        public string Style { get; set; }
        public string Sf4YDXpfy { get; set; }
        public double Height { get; set; }
        public double WidthFactor { get; set; }
        public double w9O7elELs { get; set; }

        /// <summary>
        /// Sets font, big font, code page, width factor and oblique angle. Texts already drawn
        /// with the style are not regenerated here.
        /// </summary>
        public void ChangeFont(string fontName, string bigFontName, CodePageEnum codePage, float widthFactor, float obliqueAngle)
        {
            this.fontName = fontName;
            Sf4YDXpfy = bigFontName;
            this.codePage = codePage;
            WidthFactor = widthFactor;
            this.obliqueAngle = obliqueAngle;
        }

        /// <summary>
        /// Takes over every setting of source, its name included.
        /// </summary>
        public void Zp69yrjbP(sdTextStyle source)
        {
            Style = source.Style;
            fontName = source.fontName;
            Sf4YDXpfy = source.Sf4YDXpfy;
            codePage = source.codePage;
            Height = source.Height;
            WidthFactor = source.WidthFactor;
            obliqueAngle = source.obliqueAngle;
            w9O7elELs = source.w9O7elELs;
        }

        /// <summary>Every setting, its name first, after the version of this record.</summary>
        internal void WriteBinary(BinaryWriter writer)
        {
            writer.Write((short)1);
            writer.Write(Style);
            writer.Write(fontName);
            writer.Write(Sf4YDXpfy ?? "");
            writer.Write((int)codePage);
            writer.Write(Height);
            writer.Write(WidthFactor);
            writer.Write(obliqueAngle);
            writer.Write(w9O7elELs);
        }

        internal void ReadBinary(BinaryReader reader)
        {
            DrawingFile.ReadVersion(reader);
            Style = reader.ReadString();
            fontName = reader.ReadString();
            Sf4YDXpfy = reader.ReadString();
            codePage = (CodePageEnum)reader.ReadInt32();
            Height = reader.ReadDouble();
            WidthFactor = reader.ReadDouble();
            obliqueAngle = reader.ReadDouble();
            w9O7elELs = reader.ReadDouble();
        }
    }
}
