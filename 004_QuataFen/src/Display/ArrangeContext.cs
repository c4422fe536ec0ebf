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
        public ArrayList McQg7ANij = new ArrayList();
        public List<sdBase> FY0YlyRC8 = new List<sdBase>();
        public List<sdBase> KrErTykGF = new List<sdBase>();
        public List<sdBase> Y39vykXqn = new List<sdBase>();
        public List<sdBase> qe = new List<sdBase>();
        public List<sdBase> pJPLs2g8G = new List<sdBase>();

        /// <summary>Releases the lists' contents.</summary>
        public void sgFtQbhrE()
        {
            McQg7ANij.Clear();
            FY0YlyRC8.Clear();
            KrErTykGF.Clear();
            Y39vykXqn.Clear();
            qe.Clear();
            pJPLs2g8G.Clear();
        }
    }
}
