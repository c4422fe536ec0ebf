using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The hatch patterns a drawing offers, in a fixed order that the pattern dialog lists by
    /// index. They are the common ANSI and simple patterns of the standard pattern file, in
    /// drawing units of an inch.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdHatchPatterns
    {
        private sdDrawArea drawArea;
        private List<sdHatchPattern> patterns;

        public sdHatchPatterns(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(sdHatchPatterns));
            this.drawArea = drawArea;
            patterns = new List<sdHatchPattern>();
            // Each line is angle, base x, base y, offset x, offset y, then the dash lengths.
            patterns.Add(NewPattern("ANSI31", new double[] { 45, 0, 0, 0, 0.125 }));
            patterns.Add(NewPattern("ANSI32", new double[] { 45, 0, 0, 0, 0.375 }, new double[] { 45, 0.176776695, 0, 0, 0.375 }));
            patterns.Add(NewPattern("ANSI33", new double[] { 45, 0, 0, 0, 0.25 }, new double[] { 45, 0.176776695, 0, 0, 0.25, 0.125, -0.0625 }));
            patterns.Add(NewPattern("ANSI37", new double[] { 45, 0, 0, 0, 0.125 }, new double[] { 135, 0, 0, 0, 0.125 }));
            patterns.Add(NewPattern("ANSI38", new double[] { 45, 0, 0, 0, 0.125 }, new double[] { 135, 0, 0, 0.25, 0.125, 0.125, -0.375 }));
            patterns.Add(NewPattern("LINE", new double[] { 0, 0, 0, 0, 0.125 }));
            patterns.Add(NewPattern("NET", new double[] { 0, 0, 0, 0, 0.125 }, new double[] { 90, 0, 0, 0, 0.125 }));
            patterns.Add(NewPattern("DASH", new double[] { 0, 0, 0, 0.125, 0.125, 0.125, -0.125 }));
        }

        public List<sdHatchPattern> Patterns
        {
            get { return patterns; }
            set { patterns = value; }
        }

        public sdHatchPattern this[int index]
        {
            get { return patterns[index]; }
            set { patterns[index] = value; }
        }

        private static sdHatchPattern NewPattern(string name, params double[][] lines)
        {
            sdHatchPattern pattern = new sdHatchPattern();
            pattern.PatternName = name;
            foreach (double[] values in lines)
            {
                sdPatternLine line = new sdPatternLine();
                line.Angle = (int)values[0];
                line.BaseX = values[1];
                line.BaseY = values[2];
                line.OffsetX = values[3];
                line.OffsetY = values[4];
                line.Dashs = new List<double>();
                for (int i = 5; i < values.Length; i++)
                {
                    line.Dashs.Add(values[i]);
                }
                pattern.Lines.Add(line);
            }
            return pattern;
        }
    }
}
