/*
 * Writes DXF group-code/value pairs to a StreamWriter, each helper putting the code on one line
 * and the value on the next. It keeps separate running handle counters, whose Next methods write
 * the current value as a handle and then increment, and it maps line colors to DXF color numbers.
 */
using System.Globalization;
using System.IO;
using QuataFen.Objects;
using QuataFen.Objects.Misc;
using DxfImport;
using Constants = QuataFen.Objects.Constants;

namespace DxfOutput
{
    internal class DxfWriteContext
    {
        StreamWriter sw;
        /// <summary>
        /// The counters are independent; MaxHandle also feeds CurrentHandle, which reads it without
        /// advancing.
        /// </summary>
        public int MaxHandle = 255;
        public int ObjectHandle = 39;
        public int OwnerHandle;
        public int LastHandle;
        public int SeedHandle = 256;

        public static int TextGroup = 1, NameGroup = 2, DescriptionGroup = 3, HandleGroup = 5, LinetypeGroup = 6, TextStyleGroup = 7,
            LayerGroup = 8, VariableGroup = 9, ExtraGroup = 18, ValueGroup = 20, AuxGroup = 21, PointGroup = 10, ColorGroup = 31,
            FlagGroup = 88, ByBlockGroup = 93;
        /// <summary>
        /// Static, so every context shares this table; each constructor re-adds the same nine
        /// codes, each mapped to itself.
        /// </summary>
        internal static System.Collections.Hashtable GroupCodeMap = new System.Collections.Hashtable();

        public DxfWriteContext(StreamWriter _sw)
        {
            sw = _sw; //起始文件指针
            GroupCodeMap[TextGroup] = TextGroup;
            GroupCodeMap[LayerGroup] = LayerGroup;
            GroupCodeMap[NameGroup] = NameGroup;
            GroupCodeMap[DescriptionGroup] = DescriptionGroup;
            GroupCodeMap[HandleGroup] = HandleGroup;
            GroupCodeMap[LinetypeGroup] = LinetypeGroup;
            GroupCodeMap[ValueGroup] = ValueGroup;
            GroupCodeMap[AuxGroup] = AuxGroup;
            GroupCodeMap[PointGroup] = PointGroup;
        }

        public void WriteDouble(int type, double d)
        {
            sw.WriteLine(type.ToString());
            // The invariant culture keeps a dot as the decimal separator whatever the machine
            // locale.
            sw.WriteLine(d.ToString(CultureInfo.InvariantCulture));
        }
        public void WriteInt(int type, int I)
        {
            sw.WriteLine(type.ToString());
            sw.WriteLine(I.ToString());
        }
        public void WriteHexValue(int type, int I)
        {
            sw.WriteLine(type.ToString());
            sw.WriteLine(I.ToString(StringTable.StringTable.aml(59632)));
        }
        public void WriteString(int type, string s)
        {
            sw.WriteLine(type.ToString());
            sw.WriteLine(s);
        }

        public int CurrentHandle()
        {
            return MaxHandle;
        }
        /// <summary>
        /// Returns the incremented value, not the one written: with ObjectHandle at 39 it writes 39
        /// under group 105 and returns 40.
        /// </summary>
        public int NextObjectHandle()
        {
            WriteHexValue(105, ObjectHandle);
            ObjectHandle++;
            return ObjectHandle;
        }

        public int SetLastHandle(int handle)
        {
            WriteHexValue(5, handle);
            LastHandle = handle;
            return LastHandle;
        }
        public void SetOwnerHandle(int handle)
        {
            WriteHexValue(5, handle);
            OwnerHandle = handle;
        }
        public int NextHandle() {
            WriteHexValue(5, MaxHandle);
            MaxHandle++;
            return MaxHandle;
        }
        public int NextSeedHandle()
        {
            WriteHexValue(5, SeedHandle);
            SeedHandle++;
            return SeedHandle;
        }
        /// <summary>
        /// Y and Z go to the codes 10 and 20 above the given one, so 10 yields 10, 20 and 30.
        /// </summary>
        internal void WriteCoordinates(int itemIndex, double x, double y, double z)
        {
            WriteDouble(itemIndex, x);
            WriteDouble(itemIndex +10, y);
            WriteDouble(itemIndex +20 , z);
        }

        /// <summary>
        /// color index of a line color
        /// </summary>
        internal int GetColorIndex(sdColor c, sdDrawArea da) {
            // By-layer maps to 256 and by-block to 0; any other setting is looked up by its RGB
            // value in the drawing area.
            if (c.ByColor == Constants.ByType.ByLayer) {
                return 256;
            } else if (c.ByColor == Constants.ByType.ByBlock) {
                return 0;
            }
            return DxfReader.FindRGB(c.RGBColor, da);
        }
    }
}
