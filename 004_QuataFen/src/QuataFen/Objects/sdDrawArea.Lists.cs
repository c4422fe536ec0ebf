using System.Collections;
using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Leaves each entry of an arrange list once, in the order it was first added, and drops
        /// empty entries, so that a frame draws every object once.
        /// </summary>
        public static void RemoveDuplicateEntries(ArrayList list)
        {
            HashSet<object> seen = new HashSet<object>();
            int kept = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && seen.Add(list[i]))
                    list[kept++] = list[i];
            }
            list.RemoveRange(kept, list.Count - kept);
        }

        public static void RemoveDuplicateObjects(List<sdBase> list)
        {
            HashSet<sdBase> seen = new HashSet<sdBase>();
            list.RemoveAll(entry => entry == null || !seen.Add(entry));
        }
    }
}
