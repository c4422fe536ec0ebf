/*
 * Turns a hatch pattern into a 32 by 32 GL polygon stipple by testing the centre of each stipple
 * pixel, in pattern units, against every line family and its dashes. SetHatchPattern picks the
 * tile size, OnPatternLine finds the nearest copy of each family, and OnDash checks the dash
 * there. The stipple stays on until DrawAreaFill turns it off.
 */
using System;
using System.Runtime.CompilerServices;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        /// <summary>
        /// Makes DrawAreaFill fill with the pattern's lines: a 32 by 32 pixel stipple that holds
        /// four line spacings of the pattern's first line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHatchPattern(sdHatchPattern pattern)
        {
            double tile = 1;
            if (pattern.Lines.Count > 0 && pattern.Lines[0].OffsetY != 0)
            {
                double angle = pattern.Lines[0].Angle * Math.PI / 180.0;
                // For example, Angle 0 and OffsetY 2 give a tile of 4 * 2 / 1 = 8 units, so each
                // stipple pixel covers 0.25 units.
                tile = 4 * Math.Abs(pattern.Lines[0].OffsetY) / Math.Max(Math.Abs(Math.Sin(angle)), Math.Abs(Math.Cos(angle)));
            }
            double pixel = tile / 32;
            byte[] mask = new byte[128];
            for (int row = 0; row < 32; row++)
            {
                for (int column = 0; column < 32; column++)
                {
                    // Each row is four bytes, with the leftmost pixel in each byte's highest bit.
                    if (OnPatternLine(pattern, (column + 0.5) * pixel, (row + 0.5) * pixel, pixel))
                        mask[row * 4 + column / 8] |= (byte)(0x80 >> (column % 8));
                }
            }
            Gl.glPolygonStipple(mask);
            Gl.glEnable(Gl.GL_POLYGON_STIPPLE);
        }

        private static bool OnPatternLine(sdHatchPattern pattern, double x, double y, double pixel)
        {
            foreach (sdPatternLine line in pattern.Lines)
            {
                double angle = line.Angle * Math.PI / 180.0;
                double dx = x - line.BaseX, dy = y - line.BaseY;
                double along = dx * Math.Cos(angle) + dy * Math.Sin(angle);
                double across = -dx * Math.Sin(angle) + dy * Math.Cos(angle);
                // k is the nearest parallel copy of the line; an OffsetY of 0 leaves only the base
                // line.
                double k = line.OffsetY == 0 ? 0 : Math.Round(across / line.OffsetY);
                if (Math.Abs(across - k * line.OffsetY) > pixel * 0.75)
                    continue;
                // Copy k is shifted k * OffsetX along the line, so its dash sequence starts there.
                if (OnDash(line, along - k * line.OffsetX, pixel))
                    return true;
            }
            return false;
        }

        /// <summary>Whether distance along the line falls on a dash or dot of its dash sequence.</summary>
        private static bool OnDash(sdPatternLine line, double distance, double pixel)
        {
            double period = 0;
            foreach (double dash in line.Dashs)
                period += Math.Abs(dash);
            if (period == 0)
                return true;
            distance %= period;
            // C# % keeps the sign of the dividend, so -1 % 5 gives -1, which becomes 4 here.
            if (distance < 0)
                distance += period;
            double start = 0;
            foreach (double dash in line.Dashs)
            {
                double end = start + Math.Abs(dash);
                if (dash > 0 && distance >= start && distance < end)
                    return true;
                // A zero-length dash is a dot, hit within one pixel of its position.
                if (dash == 0 && Math.Abs(distance - start) < pixel)
                    return true;
                start = end;
            }
            return false;
        }
    }
}
