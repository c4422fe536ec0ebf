using System;
using System.Drawing;
using System.IO;
using ColorStyle;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;

namespace DxfImport
{
    internal partial class DxfReader
    {
        public static int Jg0tJOM9F9 { get; set; }

        /// <summary>
        /// The textures of the drawing being written; WriteSections writes their dictionary and
        /// definitions.
        /// </summary>
        public sdTextureManager TextureMng { get; set; }

        /// <summary>
        /// Reads one line without the blanks around it: a group code, or a value that is compared
        /// or parsed. Reading past the end of the file throws, so a loop waiting for a marker the
        /// file does not hold ends there.
        /// </summary>
        public string ReadValue(StreamReader reader)
        {
            string line = reader.ReadLine();
            if (line == null)
            {
                throw new EndOfStreamException();
            }
            return line.Trim();
        }

        public string ReadEntry(StreamReader reader)
        {
            return ReadValue(reader);
        }

        /// <summary>
        /// Reads one value line as the file holds it, so a text keeps its blanks. Reading past the
        /// end of the file throws, as ReadValue does.
        /// </summary>
        public string ReadRawValue(StreamReader reader)
        {
            string line = reader.ReadLine();
            if (line == null)
            {
                throw new EndOfStreamException();
            }
            return line;
        }

        /// <summary>
        /// Takes a group that any table record or entity may carry and whose value the caller does
        /// not need: the true colour (420, read as 0xRRGGBB into context), subclass markers (100),
        /// application groups (102), owner handles (330, 360) and extended data (1000 to 1071).
        /// Returns 1 when line is such a group code, its value then read; 0 otherwise, nothing read.
        /// </summary>
        internal int SkipCommonGroup(string line, StreamReader reader, EntityContext context)
        {
            int code;
            if (!int.TryParse(line, out code))
            {
                return 0;
            }
            if (code == 420)
            {
                context.ColorIndex = ParseInt(ReadValue(reader));
                return 1;
            }
            if (code == 100 || code == 102 || code == 330 || code == 360 || (code >= 1000 && code <= 1071))
            {
                ReadRawValue(reader);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// As SkipCommonGroup, and also takes the entity groups that the readers do not keep: handle (5),
        /// thickness (39), line type scale (48), visibility (60), space (67), shadow (284),
        /// material (347), plot style (390), layout (410), transparency (440) and line weight (370).
        /// </summary>
        internal int SkipEntityGroup(string code, StreamReader reader, EntityContext context)
        {
            if (SkipCommonGroup(code, reader, context) == 1)
            {
                return 1;
            }
            switch (code)
            {
                case "5":
                case "39":
                case "48":
                case "60":
                case "67":
                case "284":
                case "347":
                case "370":
                case "390":
                case "410":
                case "440":
                    ReadRawValue(reader);
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Sets color from a DXF colour number: 0 is by block, 256 by layer, any other number a
        /// palette colour of the object's own.
        /// </summary>
        public void ApplyColorIndex(sdColor color, int colorNumber)
        {
            if (colorNumber == 0)
            {
                color.ByColor = ByType.ByBlock;
            }
            else if (colorNumber == 256)
            {
                color.ByColor = ByType.ByLayer;
            }
            else
            {
                color.ByColor = ByType.ByOwn;
            }
            color.ColorIndex = colorNumber;
        }

        /// <summary>
        /// Sets the entity's colour from its colour group; the readers pass -1 when the entity has
        /// none, which DXF reads as by layer.
        /// </summary>
        public void ApplyEntityColor(sdBase entity, int colorNumber)
        {
            ApplyColorIndex(entity.LineColor, colorNumber < 0 ? 256 : colorNumber);
        }

        /// <summary>
        /// The palette colour number (1 to 255) nearest to rgb; of equal ones the lowest number.
        /// </summary>
        public static int FindRGB(Color rgb, sdDrawArea drawArea)
        {
            int found = 1;
            int nearest = int.MaxValue;
            for (int index = 1; index <= 255; index++)
            {
                Color color = sdColor.Palette[index];
                int r = color.R - rgb.R;
                int g = color.G - rgb.G;
                int b = color.B - rgb.B;
                int distance = r * r + g * g + b * b;
                if (distance < nearest)
                {
                    nearest = distance;
                    found = index;
                }
            }
            return found;
        }

        public sdBlock FindBlock(string name)
        {
            return DrawArea.Blocks.FindBlock(name);
        }
    }
}
