using System;
using System.Drawing;
using System.IO;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects.Misc
{
    /// <summary>
    /// A colour given by palette index, by true colour, or taken from the layer or the block.
    /// RGBColor always holds the colour to draw with, and Components holds the same colour as
    /// red, green, blue and alpha floats from 0 to 1 for the renderer.
    /// </summary>
    public class sdColor
    {
        /// <summary>
        /// The AutoCAD colour index palette. Index 0 is unused: 0 and 256 mean by-block and
        /// by-layer and have no colour of their own.
        /// </summary>
        internal static readonly Color[] Palette = BuildPalette();

        private static readonly string[] StandardNames = { "Red", "Yellow", "Green", "Cyan", "Blue", "Magenta", "White" };

        private ByType byColor;
        private int colorIndex;
        private Color rgbColor;
        public float[] Components;

        public sdColor()
        {
            Components = new float[4];
            byColor = ByType.ByLayer;
            colorIndex = 256;
            RGBColor = Color.White;
        }

        public ByType ByColor
        {
            get { return byColor; }
            set { byColor = value; }
        }

        /// <summary>
        /// Setting an index from 1 to 255 also loads its palette colour; a negative index, as a
        /// DXF layer that is switched off gives, uses the colour of its absolute value. 0 and 256
        /// are kept as they are and leave the colour unchanged.
        /// </summary>
        public int ColorIndex
        {
            get { return colorIndex; }
            set
            {
                colorIndex = value;
                int index = Math.Abs(value);
                if (index >= 1 && index <= 255)
                {
                    RGBColor = Palette[index];
                }
            }
        }

        public Color RGBColor
        {
            get { return rgbColor; }
            set
            {
                rgbColor = value;
                ToComponents(value, Components);
            }
        }

        /// <summary>
        /// A true colour is always the object's own colour.
        /// </summary>
        public void FromSystemColor(Color color)
        {
            byColor = ByType.ByOwn;
            RGBColor = color;
        }

        public void FromRGB(byte r, byte g, byte b)
        {
            FromSystemColor(Color.FromArgb(r, g, b));
        }

        /// <summary>How the colour is given, its index and the colour drawn with.</summary>
        internal void WriteBinary(BinaryWriter writer)
        {
            writer.Write((short)byColor);
            writer.Write(colorIndex);
            writer.Write(rgbColor.ToArgb());
        }

        internal void ReadBinary(BinaryReader reader)
        {
            byColor = (ByType)reader.ReadInt16();
            colorIndex = reader.ReadInt32();
            RGBColor = Color.FromArgb(reader.ReadInt32());
        }

        /// <summary>
        /// Writes the colour into the first four slots of components as floats from 0 to 1.
        /// </summary>
        public static void ToComponents(Color color, float[] components)
        {
            components[0] = color.R / 255f;
            components[1] = color.G / 255f;
            components[2] = color.B / 255f;
            components[3] = color.A / 255f;
        }

        /// <summary>
        /// Fills components with the current colour, allocating the array if it is missing or too
        /// short.
        /// </summary>
        public void GetComponents(ref float[] components)
        {
            if (components == null || components.Length < 4)
            {
                components = new float[4];
            }
            ToComponents(rgbColor, components);
        }

        /// <summary>
        /// The text shown for the colour: ByLayer, ByBlock, the name or number of a palette colour,
        /// or "r,g,b" for a true colour.
        /// </summary>
        public object GetDisplayName()
        {
            if (byColor == ByType.ByLayer)
            {
                return "ByLayer";
            }
            if (byColor == ByType.ByBlock)
            {
                return "ByBlock";
            }
            if (colorIndex >= 1 && colorIndex <= 255 && Palette[colorIndex].ToArgb() == rgbColor.ToArgb())
            {
                if (colorIndex <= StandardNames.Length)
                {
                    return StandardNames[colorIndex - 1];
                }
                return colorIndex.ToString();
            }
            return rgbColor.R + "," + rgbColor.G + "," + rgbColor.B;
        }

        /// <summary>
        /// 1 to 9 are the fixed colours. 10 to 249 run through 24 hues 15 degrees apart, ten shades
        /// each: five brightness steps, each at full and at half saturation. 250 to 255 are greys
        /// from black to white.
        /// </summary>
        private static Color[] BuildPalette()
        {
            Color[] palette = new Color[256];
            palette[1] = Color.FromArgb(255, 0, 0);
            palette[2] = Color.FromArgb(255, 255, 0);
            palette[3] = Color.FromArgb(0, 255, 0);
            palette[4] = Color.FromArgb(0, 255, 255);
            palette[5] = Color.FromArgb(0, 0, 255);
            palette[6] = Color.FromArgb(255, 0, 255);
            palette[7] = Color.FromArgb(255, 255, 255);
            palette[8] = Color.FromArgb(128, 128, 128);
            palette[9] = Color.FromArgb(192, 192, 192);
            double[] values = { 255, 165, 127, 76, 38 };
            for (int index = 10; index < 250; index++)
            {
                double hue = (index - 10) / 10 * 15.0;
                int shade = index % 10;
                double max = values[shade / 2];
                double min = (shade % 2 == 0) ? 0 : max / 2;
                int sector = (int)(hue / 60);
                double fraction = (hue - sector * 60) / 60;
                double rising = min + (max - min) * fraction;
                double falling = max - (max - min) * fraction;
                double r, g, b;
                switch (sector)
                {
                    case 0: r = max; g = rising; b = min; break;
                    case 1: r = falling; g = max; b = min; break;
                    case 2: r = min; g = max; b = rising; break;
                    case 3: r = min; g = falling; b = max; break;
                    case 4: r = rising; g = min; b = max; break;
                    default: r = max; g = min; b = falling; break;
                }
                palette[index] = Color.FromArgb((int)r, (int)g, (int)b);
            }
            for (int index = 250; index < 256; index++)
            {
                int grey = (index - 250) * 51;
                palette[index] = Color.FromArgb(grey, grey, grey);
            }
            return palette;
        }
    }
}
