using System;
using System.Collections.Generic;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// A straight edge between two vertices. In a closed solid two edge pointers use it, one from
    /// each face beside it, running in opposite directions.
    /// </summary>
    public class sd3dEdge
    {
        internal sd3dVertex Start;
        internal sd3dVertex End;
        internal List<sd3dEdgePointer> Users = new List<sd3dEdgePointer>();

        public sd3dEdge(sd3dVertex start, sd3dVertex end)
        {
            Start = start;
            End = end;
        }

        public void nIc195EZX(sd3dFace a0) { throw new NotImplementedException(); }
    }
}
