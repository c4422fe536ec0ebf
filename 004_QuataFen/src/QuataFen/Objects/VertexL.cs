/*
 * Keeps a surface's vertices in a private list, offering only their count, indexed reads and
 * replacements, and clearing.
 */
using System.Collections.Generic;

namespace QuataFen.Objects
{
    /// <summary>The vertices of a surface, in order.</summary>
    public class VertexL
    {
        private readonly List<sdVertex> vertices = new List<sdVertex>();

        public int Count
        {
            get { return vertices.Count; }
        }

        public sdVertex this[int index]
        {
            get { return vertices[index]; }
            // The setter only replaces an existing entry; an index equal to Count throws instead
            // of appending.
            set { vertices[index] = value; }
        }

        public void Clear()
        {
            vertices.Clear();
        }
    }
}
