/*
 * Holds one layer's settings: name, owning collection, colour, line type, frozen and locked flags,
 * and pen width. The constructor sets the defaults, and WriteBinary and ReadBinary pass the fields
 * in the same order after a version number. ReadBinary reads into the colour and line type already
 * there, so it relies on the constructor having created them.
 */
using System.ComponentModel;
using System.IO;
using QuataFen.Objects.Collections;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;

namespace QuataFen.Objects
{
    /// <summary>
    /// A layer of the drawing. A new layer is white (colour index 7) and continuous.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdLayer
    {
        internal sdLayer(string name, sdLayers owner)
        {
            // Validate throws a LicenseException when no valid license is granted, so no layer is
            // ever built unlicensed.
            LicenseManager.Validate(typeof(sdLayer));
            Name = name;
            Owner = owner;
            LineColor = new sdColor();
            LineColor.ByColor = ByType.ByOwn;
            LineColor.ColorIndex = 7;
            LineType = new sdLineType();
        }

        public string Name { get; set; }
        public sdLayers Owner { get; set; }
        public sdColor LineColor { get; set; }
        public sdLineType LineType { get; set; }
        public bool Frozen { get; set; }
        public bool Locked { get; set; }
        public float PenWidth { get; set; }

        /// <summary>Name, colour, line type, frozen, locked and pen width, after the version of this record.</summary>
        internal void WriteBinary(BinaryWriter writer)
        {
            // The version is written first because ReadBinary consumes it through
            // DrawingFile.ReadVersion before reading any field.
            writer.Write((short)1);
            writer.Write(Name);
            LineColor.WriteBinary(writer);
            LineType.WriteBinary(writer);
            writer.Write(Frozen);
            writer.Write(Locked);
            writer.Write(PenWidth);
        }

        internal void ReadBinary(BinaryReader reader)
        {
            DrawingFile.ReadVersion(reader);
            Name = reader.ReadString();
            // This reads into the existing colour object rather than replacing it, so the order
            // must match WriteBinary.
            LineColor.ReadBinary(reader);
            LineType.ReadBinary(reader);
            Frozen = reader.ReadBoolean();
            Locked = reader.ReadBoolean();
            PenWidth = reader.ReadSingle();
        }
    }
}
