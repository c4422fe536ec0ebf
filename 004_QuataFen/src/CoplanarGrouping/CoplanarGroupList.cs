/*
 * Sorts faces into groups in arrival order. Each face joins the first existing group whose
 * IsSameNormal accepts it, and otherwise starts a new group of its own.
 */
using System.Collections.Generic;
using QuataFen.Objects.Solid;
using CoplanarFaces;

namespace CoplanarGrouping
{
    internal class CoplanarGroupList
    {
        public List<CoplanarFaceGroup> Groups;

        public CoplanarGroupList()
        {
            Groups = new List<CoplanarFaceGroup>();
        }

        public void AddFace(sd3dFace p)
        {
            bool isMatch = false;
            for (int i = 0; i < Groups.Count; i++)
            {
                if (Groups[i].IsSameNormal(p))
                {
                    isMatch = true;
                    Groups[i].AddFace(p);
                    // Stopping at the first match puts a face in exactly one group, even when
                    // several would accept it.
                    break;
                }
            }
            if (!isMatch)
            {
                CoplanarFaceGroup sf = new CoplanarFaceGroup(p);
                Groups.Add(sf);
            }
        }
    }
}
