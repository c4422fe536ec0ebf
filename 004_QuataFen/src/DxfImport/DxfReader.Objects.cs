/*
 * Writes a fixed run of DXF group-code/value pairs: a section header, then objects that each open
 * with a type string, a hex handle and a subclass marker, dictionary entries that map names to
 * handles, three larger records built by WriteLayoutObject, and a closing group 0 string. Most
 * handles are hard-coded, but a few come from the write context's running MaxHandle counter, so
 * the order of CurrentHandle and NextHandle calls decides which handles the last entries point to.
 * The static constructor sets the reader's shared static state.
 */
using System.Collections;
using System.Collections.Generic;
using DimensionArrows;
using DxfOutput;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>
        /// Runs once before the type is first used; the deferred list and the style cache start
        /// empty and, being static, are shared by all readers.
        /// </summary>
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
        /// Each object here opens with group 0 for its type, group 5 for its handle in hex and
        /// group 100 for its subclass marker.
        /// </summary>
        private static void WriteObjectHeader(DxfWriteContext context, int typeId, int handle, int classId)
        {
            context.WriteString(0, ObjectText(typeId));
            context.WriteHexValue(5, handle);
            context.WriteString(100, ObjectText(classId));
        }

        /// <summary>
        /// Group 280 is written only when asked for; group 281 is always written with 1.
        /// </summary>
        private static void WriteDictionaryFlags(DxfWriteContext context, bool withOwnerFlag)
        {
            if (withOwnerFlag)
            {
                context.WriteInt(280, 0);
            }
            context.WriteInt(281, 1);
        }

        /// <summary>
        /// Group 3 carries the entry name and group 350 the hex handle of the object it names.
        /// </summary>
        private static void WriteDictionaryEntry(DxfWriteContext context, int nameId, int handle)
        {
            context.WriteString(3, ObjectText(nameId));
            context.WriteHexValue(350, handle);
        }

        /// <summary>
        /// Writes two subclass parts back to back, each opened by a group 100 marker, and ends with
        /// the owner handle in group 330.
        /// </summary>
        private static void WriteLayoutObject(DxfWriteContext context, int typeId, int handle, int plotClassId, int deviceId,
            int plotFlags, int plotType, int scaleType, int layoutClassId, int layoutNameId, int tabOrder,
            double limitX, double limitY, double extentMin, double extentMax, int ownerHandle)
        {
            WriteObjectHeader(context, typeId, handle, plotClassId);
            context.WriteString(1, "");
            context.WriteString(2, ObjectText(deviceId));
            context.WriteString(4, "");
            context.WriteString(6, "");
            // Groups 40 through 49 are each written as zero, ten values in all.
            for (int code = 40; code <= 49; code++)
            {
                context.WriteDouble(code, 0d);
            }
            context.WriteDouble(140, 0d);
            context.WriteDouble(141, 0d);
            context.WriteDouble(142, 1d);
            context.WriteDouble(143, 1d);
            context.WriteInt(70, plotFlags);
            context.WriteInt(72, 0);
            context.WriteInt(73, 0);
            context.WriteInt(74, plotType);
            context.WriteString(7, "");
            context.WriteInt(75, scaleType);
            context.WriteDouble(147, 1d);
            context.WriteDouble(148, 0d);
            context.WriteDouble(149, 0d);

            context.WriteString(100, ObjectText(layoutClassId));
            context.WriteString(1, ObjectText(layoutNameId));
            context.WriteInt(70, 1);
            context.WriteInt(71, tabOrder);
            context.WriteDouble(10, 0d);
            context.WriteDouble(20, 0d);
            context.WriteDouble(11, limitX);
            context.WriteDouble(21, limitY);
            context.WriteCoordinates(12, 0d, 0d, 0d);
            // Each extent value fills x, y and z alike, so a caller's 1e+20 and -1e+20 become
            // (1e+20, 1e+20, 1e+20) and (-1e+20, -1e+20, -1e+20).
            context.WriteCoordinates(14, extentMin, extentMin, extentMin);
            context.WriteCoordinates(15, extentMax, extentMax, extentMax);
            context.WriteDouble(146, 0d);
            context.WriteCoordinates(13, 0d, 0d, 0d);
            context.WriteCoordinates(16, 1d, 0d, 0d);
            context.WriteCoordinates(17, 0d, 1d, 0d);
            context.WriteInt(76, 0);
            context.WriteHexValue(330, ownerHandle);
        }

        /// <summary>
        /// The dictionary at handle 12 lists entries for handles 13, 26, 23, 25, 14 and the
        /// context's current handle, and the objects with those handles follow in the output.
        /// </summary>
        internal void WriteObjects(DxfWriteContext context)
        {
            context.WriteString(0, ObjectText(57568));
            context.WriteString(2, ObjectText(57586));

            WriteObjectHeader(context, 57604, 12, 57628);
            WriteDictionaryFlags(context, true);
            WriteDictionaryEntry(context, 57660, 13);
            WriteDictionaryEntry(context, 57684, 26);
            WriteDictionaryEntry(context, 57710, 23);
            WriteDictionaryEntry(context, 57744, 25);
            WriteDictionaryEntry(context, 57782, 14);
            // This entry names whatever MaxHandle holds now; the later NextHandle call writes that
            // same value as its object's handle before incrementing, so the two match only while
            // no handle is consumed in between.
            WriteDictionaryEntry(context, 57822, context.CurrentHandle());

            WriteObjectHeader(context, 57870, 13, 57894);
            WriteDictionaryFlags(context, true);

            WriteObjectHeader(context, 57926, 14, 57968);
            WriteDictionaryFlags(context, false);
            WriteDictionaryEntry(context, 58000, 15);
            context.WriteString(100, ObjectText(58016));
            // Group 340 repeats handle 15, which the entry above names and the object written next
            // carries.
            context.WriteHexValue(340, 15);

            context.WriteString(0, ObjectText(58070));
            context.WriteHexValue(5, 15);

            WriteObjectHeader(context, 58104, 23, 58128);
            WriteDictionaryFlags(context, true);
            WriteDictionaryEntry(context, 58160, 24);

            // Group 62 is written three times with 256, the same by-layer value GetColorIndex
            // returns, and each group 49 value is followed by a 62 and a 6.
            WriteObjectHeader(context, 58180, 24, 58204);
            context.WriteString(2, ObjectText(58236));
            context.WriteInt(70, 0);
            context.WriteString(3, "");
            context.WriteInt(62, 256);
            context.WriteDouble(51, 90d);
            context.WriteDouble(52, 90d);
            context.WriteInt(71, 2);
            context.WriteDouble(49, 0.5);
            context.WriteInt(62, 256);
            context.WriteString(6, ObjectText(58256));
            context.WriteDouble(49, -0.5);
            context.WriteInt(62, 256);
            context.WriteString(6, ObjectText(58274));

            WriteObjectHeader(context, 58292, 25, 58316);
            WriteDictionaryFlags(context, true);

            WriteObjectHeader(context, 58348, 26, 58372);
            WriteDictionaryFlags(context, false);
            WriteDictionaryEntry(context, 58404, 30);
            WriteDictionaryEntry(context, 58422, 38);
            WriteDictionaryEntry(context, 58440, 34);

            // Handles and owners pair up: 30 is owned by 27, 34 by 31 and 38 by 35, and the
            // dictionary at 26 lists 30, 38 and 34.
            WriteLayoutObject(context, 58454, 30, 58470, 58506, 688, 5, 16, 58664, 58688, 1, 420d, 297d, 1e+20, -1e+20, 27);
            WriteLayoutObject(context, 58706, 34, 58722, 58758, 1712, 0, 0, 58916, 58940, 0, 12d, 9d, 0d, 0d, 31);
            WriteLayoutObject(context, 58954, 38, 58970, 59006, 688, 5, 16, 59164, 59188, 2, 12d, 9d, 0d, 0d, 35);

            context.WriteString(0, ObjectText(59206));
            context.NextHandle();
            context.WriteString(100, ObjectText(59230));
            WriteDictionaryFlags(context, false);
            // If MaxHandle is 255 here, NextHandle above wrote 255 and left 256, so the entries
            // name 257 and 256; the next two NextHandle calls write 256 and then 257, giving those
            // handles to the two objects below in the reverse of the entries' order.
            WriteDictionaryEntry(context, 59262, context.CurrentHandle() + 1);
            WriteDictionaryEntry(context, 59282, context.CurrentHandle());

            context.WriteString(0, ObjectText(59302));
            context.NextHandle();
            context.WriteString(100, ObjectText(59332));
            context.WriteInt(280, 0);
            context.WriteInt(1, 2);

            context.WriteString(0, ObjectText(59374));
            context.NextHandle();
            context.WriteString(100, ObjectText(59404));
            context.WriteInt(280, 0);
            context.WriteInt(1, 1);

            // A final group 0 string follows the last object and carries no handle.
            context.WriteString(0, ObjectText(59446));
        }
    }
}
