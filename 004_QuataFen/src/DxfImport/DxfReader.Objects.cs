using System.Collections;
using System.Collections.Generic;
using DimensionArrows2;
using DxfOutput;

namespace DxfImport
{
    internal partial class DxfReader
    {
        static DxfReader()
        {
            DeferredItems = new List<DeferredEntity>();
            Jg0tJOM9F9 = 0;
            FileVersion = 0;
            TableSectionName = StringTable.StringTable.aml(59462);
            EntitiesSectionName = StringTable.StringTable.aml(59478);
            BlocksSectionName = StringTable.StringTable.aml(59494);
            StyleCache = new Hashtable();
        }

        private static string ObjectText(int id)
        {
            return StringTable.StringTable.aml(id);
        }

        /// <summary>
        /// Writes the type under group 0, the handle under 5 and the subclass under 100, always in
        /// that order.
        /// </summary>
        private static void WriteObjectHeader(DxfWriteContext a, int typeId, int handle, int classId)
        {
            a.WriteString(0, ObjectText(typeId));
            a.WriteHexValue(5, handle);
            a.WriteString(100, ObjectText(classId));
        }

        private static void WriteDictionaryFlags(DxfWriteContext a, bool withOwnerFlag)
        {
            // Group 280 is written only when asked for; group 281 is always written as 1.
            if (withOwnerFlag)
            {
                a.WriteInt(280, 0);
            }
            a.WriteInt(281, 1);
        }

        private static void WriteDictionaryEntry(DxfWriteContext a, int nameId, int handle)
        {
            // Each entry is a name under group 3 followed by the handle it points to under group
            // 350.
            a.WriteString(3, ObjectText(nameId));
            a.WriteHexValue(350, handle);
        }

        /// <summary>
        /// Writes one layout as a plot-settings subclass followed by a layout subclass under a
        /// single handle, ending with its owner under group 330.
        /// </summary>
        private static void WriteLayoutObject(DxfWriteContext a, int typeId, int handle, int plotClassId, int deviceId,
            int plotFlags, int plotType, int scaleType, int layoutClassId, int layoutNameId, int tabOrder,
            double limitX, double limitY, double extentMin, double extentMax, int ownerHandle)
        {
            WriteObjectHeader(a, typeId, handle, plotClassId);
            a.WriteString(1, "");
            a.WriteString(2, ObjectText(deviceId));
            a.WriteString(4, "");
            a.WriteString(6, "");
            for (int code = 40; code <= 49; code++)
            {
                a.WriteDouble(code, 0d);
            }
            a.WriteDouble(140, 0d);
            a.WriteDouble(141, 0d);
            a.WriteDouble(142, 1d);
            a.WriteDouble(143, 1d);
            a.WriteInt(70, plotFlags);
            a.WriteInt(72, 0);
            a.WriteInt(73, 0);
            a.WriteInt(74, plotType);
            a.WriteString(7, "");
            a.WriteInt(75, scaleType);
            a.WriteDouble(147, 1d);
            a.WriteDouble(148, 0d);
            a.WriteDouble(149, 0d);

            a.WriteString(100, ObjectText(layoutClassId));
            a.WriteString(1, ObjectText(layoutNameId));
            a.WriteInt(70, 1);
            a.WriteInt(71, tabOrder);
            a.WriteDouble(10, 0d);
            a.WriteDouble(20, 0d);
            a.WriteDouble(11, limitX);
            a.WriteDouble(21, limitY);
            a.WriteCoordinates(12, 0d, 0d, 0d);
            // extentMin and extentMax fill all three coordinates. The first layout passes 1e+20
            // and -1e+20, so its minimum starts above its maximum.
            a.WriteCoordinates(14, extentMin, extentMin, extentMin);
            a.WriteCoordinates(15, extentMax, extentMax, extentMax);
            a.WriteDouble(146, 0d);
            a.WriteCoordinates(13, 0d, 0d, 0d);
            a.WriteCoordinates(16, 1d, 0d, 0d);
            a.WriteCoordinates(17, 0d, 1d, 0d);
            a.WriteInt(76, 0);
            a.WriteHexValue(330, ownerHandle);
        }

        /// <summary>
        /// Most handles here are fixed numbers: 12 to 15, 23 to 26, 30, 34 and 38. The last three
        /// objects take theirs from MaxHandle.
        /// </summary>
        internal void WriteObjects(DxfWriteContext a)
        {
            a.WriteString(0, ObjectText(57568));
            a.WriteString(2, ObjectText(57586));

            WriteObjectHeader(a, 57604, 12, 57628);
            WriteDictionaryFlags(a, true);
            WriteDictionaryEntry(a, 57660, 13);
            WriteDictionaryEntry(a, 57684, 26);
            WriteDictionaryEntry(a, 57710, 23);
            WriteDictionaryEntry(a, 57744, 25);
            WriteDictionaryEntry(a, 57782, 14);
            // CurrentHandle only reads MaxHandle. This entry names the handle that the first
            // NextHandle below will write, so no handle may be taken in between.
            WriteDictionaryEntry(a, 57822, a.CurrentHandle());

            WriteObjectHeader(a, 57870, 13, 57894);
            WriteDictionaryFlags(a, true);

            WriteObjectHeader(a, 57926, 14, 57968);
            WriteDictionaryFlags(a, false);
            WriteDictionaryEntry(a, 58000, 15);
            a.WriteString(100, ObjectText(58016));
            a.WriteHexValue(340, 15);

            a.WriteString(0, ObjectText(58070));
            a.WriteHexValue(5, 15);

            WriteObjectHeader(a, 58104, 23, 58128);
            WriteDictionaryFlags(a, true);
            WriteDictionaryEntry(a, 58160, 24);

            WriteObjectHeader(a, 58180, 24, 58204);
            a.WriteString(2, ObjectText(58236));
            a.WriteInt(70, 0);
            a.WriteString(3, "");
            a.WriteInt(62, 256);
            a.WriteDouble(51, 90d);
            a.WriteDouble(52, 90d);
            a.WriteInt(71, 2);
            a.WriteDouble(49, 0.5);
            a.WriteInt(62, 256);
            a.WriteString(6, ObjectText(58256));
            a.WriteDouble(49, -0.5);
            a.WriteInt(62, 256);
            a.WriteString(6, ObjectText(58274));

            WriteObjectHeader(a, 58292, 25, 58316);
            WriteDictionaryFlags(a, true);

            WriteObjectHeader(a, 58348, 26, 58372);
            WriteDictionaryFlags(a, false);
            WriteDictionaryEntry(a, 58404, 30);
            WriteDictionaryEntry(a, 58422, 38);
            WriteDictionaryEntry(a, 58440, 34);

            // Handle 30 has tab order 1 and limits of 420 by 297. Handles 34 and 38 have tab
            // orders 0 and 2 and limits of 12 by 9. Their owners are 27, 31 and 35.
            WriteLayoutObject(a, 58454, 30, 58470, 58506, 688, 5, 16, 58664, 58688, 1, 420d, 297d, 1e+20, -1e+20, 27);
            WriteLayoutObject(a, 58706, 34, 58722, 58758, 1712, 0, 0, 58916, 58940, 0, 12d, 9d, 0d, 0d, 31);
            WriteLayoutObject(a, 58954, 38, 58970, 59006, 688, 5, 16, 59164, 59188, 2, 12d, 9d, 0d, 0d, 35);

            a.WriteString(0, ObjectText(59206));
            a.NextHandle();
            a.WriteString(100, ObjectText(59230));
            WriteDictionaryFlags(a, false);
            // After the NextHandle above, CurrentHandle is one past this dictionary. If this
            // dictionary is 255, the first entry points to 257, written third below, and the
            // second to 256, written next.
            WriteDictionaryEntry(a, 59262, a.CurrentHandle() + 1);
            WriteDictionaryEntry(a, 59282, a.CurrentHandle());

            a.WriteString(0, ObjectText(59302));
            a.NextHandle();
            a.WriteString(100, ObjectText(59332));
            a.WriteInt(280, 0);
            a.WriteInt(1, 2);

            a.WriteString(0, ObjectText(59374));
            a.NextHandle();
            a.WriteString(100, ObjectText(59404));
            a.WriteInt(280, 0);
            a.WriteInt(1, 1);

            a.WriteString(0, ObjectText(59446));
        }
    }
}
