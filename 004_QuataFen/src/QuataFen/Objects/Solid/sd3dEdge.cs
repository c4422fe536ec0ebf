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

        /// <summary>
        /// Brings the edge's users up to date with the face: the face's pointers that use the edge
        /// are listed, those of the face it no longer holds are dropped.
        /// </summary>
        public void UpdateUsers(sd3dFace face)
        {
            Users.RemoveAll(pointer => pointer.ParentFace == face && !face.Arrows.Contains(pointer));
            foreach (sd3dEdgePointer pointer in face.Arrows)
                if (pointer.Edge == this && !Users.Contains(pointer))
                    Users.Add(pointer);
        }
    }
}
