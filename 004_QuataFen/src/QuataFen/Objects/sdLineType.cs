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
        public object X3NKiPkvV { get; set; }

        /// <summary>
        /// Takes over name, comments, pattern and mode of source. A null source, a line type that
        /// was not found, leaves this one as it is.
        /// </summary>
        public void ahe(sdLineType source)
        {
            if (source == null)
            {
                return;
            }
            Name = source.Name;
            Comments = source.Comments;
            X3NKiPkvV = source.X3NKiPkvV;
            ByLineType = source.ByLineType;
        }
    }
}
