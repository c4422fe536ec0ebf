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
        public string ReadValue(StreamReader a0)
        {
            string line = a0.ReadLine();
            if (line == null)
            {
                throw new EndOfStreamException();
            }
            return line.Trim();
        }

        public string ReadEntry(StreamReader a0)
        {
            return ReadValue(a0);
        }

        /// <summary>
        /// Reads one value line as the file holds it, so a text keeps its blanks. Reading past the
        /// end of the file throws, as ReadValue does.
        /// </summary>
        public string ReadRawValue(StreamReader a0)
        {
            string line = a0.ReadLine();
            if (line == null)
            {
                throw new EndOfStreamException();
            }
            return line;
        }

        /// <summary>
        /// Takes a group that any table record or entity may carry and whose value the caller does
        /// not need: the true colour (420, read as 0xRRGGBB into a2), subclass markers (100),
        /// application groups (102), owner handles (330, 360) and extended data (1000 to 1071).
        /// Returns 1 when a0 is such a group code, its value then read; 0 otherwise, nothing read.
        /// </summary>
        internal int SkipCommonGroup(string a0, StreamReader a1, EntityContext a2)
        {
            int code;
            if (!int.TryParse(a0, out code))
            {
                return 0;
            }
            if (code == 420)
            {
                a2.ColorIndex = ParseInt(ReadValue(a1));
                return 1;
            }
            if (code == 100 || code == 102 || code == 330 || code == 360 || (code >= 1000 && code <= 1071))
            {
                ReadRawValue(a1);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// As SkipCommonGroup, and also takes the entity groups that the readers do not keep: handle (5),
        /// thickness (39), line type scale (48), visibility (60), space (67), shadow (284),
        /// material (347), plot style (390), layout (410), transparency (440) and line weight (370).
        /// </summary>
        internal int SkipEntityGroup(string a0, StreamReader a1, EntityContext a2)
        {
            if (SkipCommonGroup(a0, a1, a2) == 1)
            {
                return 1;
            }
            switch (a0)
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
                    ReadRawValue(a1);
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Sets a0 from a DXF colour number: 0 is by block, 256 by layer, any other number a
        /// palette colour of the object's own.
        /// </summary>
        public void ApplyColorIndex(sdColor a0, int a1)
        {
            if (a1 == 0)
            {
                a0.ByColor = ByType.ByBlock;
            }
            else if (a1 == 256)
            {
                a0.ByColor = ByType.ByLayer;
            }
            else
            {
                a0.ByColor = ByType.ByOwn;
            }
            a0.ColorIndex = a1;
        }

        /// <summary>
        /// Sets the entity's colour from its colour group; the readers pass -1 when the entity has
        /// none, which DXF reads as by layer.
        /// </summary>
        public void ApplyEntityColor(sdBase a0, int a1)
        {
            ApplyColorIndex(a0.LineColor, a1 < 0 ? 256 : a1);
        }

        /// <summary>
        /// The palette colour number (1 to 255) nearest to a0; of equal ones the lowest number.
        /// </summary>
        public static int FindRGB(Color a0, sdDrawArea a1)
        {
            int found = 1;
            int nearest = int.MaxValue;
            for (int index = 1; index <= 255; index++)
            {
                Color color = sdColor.Palette[index];
                int r = color.R - a0.R;
                int g = color.G - a0.G;
                int b = color.B - a0.B;
                int distance = r * r + g * g + b * b;
                if (distance < nearest)
                {
                    nearest = distance;
                    found = index;
                }
            }
            return found;
        }

        public sdBlock FindBlock(string a0)
        {
            return DrawArea.Blocks.FindBlock(a0);
        }
    }
}
