// Stand-in for the obfuscator's hidden string table (StringTable.StringTable), which is not available.
// Every key answers a placeholder of its own, "#" followed by the key, so tables keyed by these strings
// still fill and a placeholder used as a number format stays valid. The real texts are not decoded here.
namespace StringTable
{
    public static class StringTable
    {
        public static string Get(int key) { return "#" + key; }

        public static string GetString(int key) { return "#" + key; }

        public static string aml(int key) { return "#" + key; }
    }
}
