using System.Collections;
using System.Collections.Generic;
using QuataFen.Objects;

namespace Display
{
    /// <summary>
    /// The lists that one frame draws, filled by each entity's AddArrangeObject: arrow glyphs,
    /// selectable wires, shaded, Gouraud, plain wires and the rest.
    /// </summary>
    public class ArrangeContext
    {
        public ArrayList ArrowInserts = new ArrayList();
        public List<sdBase> Selected = new List<sdBase>();
        public List<sdBase> Shaded = new List<sdBase>();
        public List<sdBase> Gouraud = new List<sdBase>();
        public List<sdBase> Wires = new List<sdBase>();
        public List<sdBase> Others = new List<sdBase>();

        /// <summary>Releases the lists' contents.</summary>
        public void Clear()
        {
            ArrowInserts.Clear();
            Selected.Clear();
            Shaded.Clear();
            Gouraud.Clear();
            Wires.Clear();
            Others.Clear();
        }
    }
}
