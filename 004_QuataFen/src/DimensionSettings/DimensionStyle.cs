/*
 * Holds the settings for a dimension: scale, offset, text and arrow sizes, gaps, origin and
 * normal, color, prefix, suffix, tolerance, format and style strings, precision and units, with
 * defaults set in the constructor.
 */
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DimensionSettings
{
    class DimensionStyle
    {
        public Point3D Scale;
        public double Offset;
        public double TextHeight;
        public double ArrowSize;
        public double TextGap;
        public double LineSpacing;
        public Point3D Origin;
        public Point3D Normal;
        public int ColorValue;
        public string Prefix;
        public string Suffix;
        public string Tolerance;
        public string Format;
        public string Style;
        public int Precision;
        public string Units;

        internal DimensionStyle()
        {
            Scale = new Point3D(1.0, 1.0, 1.0);
            TextHeight = 1.0;
            ArrowSize = 1.0;
            Origin = new Point3D(0.0, 0.0, 0.0);
            // The normal defaults to the unit Z vector.
            Normal = new Point3D(0.0, 0.0, 1.0);
            // 256 matches the value DxfWriteContext.GetColorIndex returns for a by-layer color.
            ColorValue = 256;
            Prefix = "";
            Suffix = "";
            Tolerance = "";
            Format = StringTable.StringTable.aml(59638);
            Style = StringTable.StringTable.aml(59656);
            Units = "";
        }
    }
}
