using System.Collections.Generic;
using System.IO;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects
{
    /// <summary>
    /// A line type: its name, its dash pattern, and whether the owner draws with it or with the
    /// line type of its layer or block. Every owner keeps its own instance, because ByLineType is
    /// set on the instance the owner holds.
    /// </summary>
    public class sdLineType
    {
        internal const string Continuous = "Continuous";
        internal const string ByLayerName = "ByLayer";
        internal const string ByBlockName = "ByBlock";

        /// <summary>
        /// A continuous line type, the object's own.
        /// </summary>
        public sdLineType()
        {
            Name = Continuous;
            Comments = "";
            ByLineType = ByType.ByOwn;
        }

        public string Name { get; set; }
        public string Comments { get; set; }
        public ByType ByLineType { get; set; }

        /// <summary>
        /// The dash pattern as a double[] of segment lengths, dashes positive, gaps negative and
        /// dots 0; null for a continuous line.
        /// </summary>
        public object DashPattern { get; set; }

        /// <summary>
        /// Takes over name, comments, pattern and mode of source. A null source, a line type that
        /// was not found, leaves this one as it is.
        /// </summary>
        public void CopyFrom(sdLineType source)
        {
            if (source == null)
            {
                return;
            }
            Name = source.Name;
            Comments = source.Comments;
            DashPattern = source.DashPattern;
            ByLineType = source.ByLineType;
        }

        /// <summary>Name, comments, mode and dash pattern, after the version of this record.</summary>
        internal void WriteBinary(BinaryWriter writer)
        {
            writer.Write((short)1);
            writer.Write(Name);
            writer.Write(Comments ?? "");
            writer.Write((short)ByLineType);
            double[] pattern = DashPattern as double[];
            writer.Write(pattern == null ? -1 : pattern.Length);
            if (pattern != null)
            {
                foreach (double length in pattern)
                {
                    writer.Write(length);
                }
            }
        }

        internal void ReadBinary(BinaryReader reader)
        {
            DrawingFile.ReadVersion(reader);
            Name = reader.ReadString();
            Comments = reader.ReadString();
            ByLineType = (ByType)reader.ReadInt16();
            int count = reader.ReadInt32();
            DashPattern = null;
            if (count >= 0)
            {
                List<double> pattern = new List<double>();
                for (int i = 0; i < count; i++)
                {
                    pattern.Add(reader.ReadDouble());
                }
                DashPattern = pattern.ToArray();
            }
        }
    }
}
