using System.Collections.Generic;

namespace QuataFen.Objects
{
    /// <summary>
    /// The library's own resource strings, by their plain names. A name the library does not
    /// have gives null, as a resource manager does.
    /// </summary>
    public class ResString
    {
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>
        {
            { "ExceptionDeserialize", "The drawing data cannot be read: it is damaged, cut short or of an unknown version." },
        };

        public static string GetResString(string name)
        {
            string text;
            return Strings.TryGetValue(name, out text) ? text : null;
        }
    }
}
