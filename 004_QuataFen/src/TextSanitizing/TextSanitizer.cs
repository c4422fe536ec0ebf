/*
 * Applies fixed string replacements to text, taking each search and replacement string from a
 * string table by numeric id.
 */
using System;

namespace TextSanitizing
{
    internal class TextSanitizer
    {
        /// <summary>
        /// Returns the result, while the other two methods overwrite the caller's variable through
        /// ref.
        /// </summary>
        internal static string UnescapeText(string text)
        {
            text = text.Replace(StringTable.StringTable.aml(59510), StringTable.StringTable.aml(59516));
            text = text.Replace(StringTable.StringTable.aml(59526), StringTable.StringTable.aml(59532));
            return text;
        }

        internal static void CleanBreaks(ref string text)
        {
            text = text.Replace(StringTable.StringTable.aml(59542), StringTable.StringTable.aml(59552));
            text = text.Replace(StringTable.StringTable.aml(59558), StringTable.StringTable.aml(59568));
        }

        internal static void StripMarkup(ref string text)
        {
            // The replacements run in order, so later ones act on the output of earlier ones; the
            // last three remove their matches entirely.
            text = text.Replace(StringTable.StringTable.aml(59574), StringTable.StringTable.aml(59584));
            text = text.Replace(StringTable.StringTable.aml(59594), StringTable.StringTable.aml(59604));
            text = text.Replace(StringTable.StringTable.aml(59614), "");
            text = text.Replace(StringTable.StringTable.aml(59620), "");
            text = text.Replace(StringTable.StringTable.aml(59626), "");
        }
    }
}
