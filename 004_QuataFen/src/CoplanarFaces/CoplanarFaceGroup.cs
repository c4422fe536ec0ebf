/*
 * The constructor fixes the group's normal from its first face; IsSameNormal then tests other
 * faces against that fixed normal, and AddFace appends them.
 */
using System.Collections.Generic;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;

namespace CoplanarFaces
{
    /// <summary>
    /// Faces with the same normal within 1E-7; opposite normals fall into different groups.
    /// </summary>
    internal class CoplanarFaceGroup
    {
        public List<sd3dFace> Faces;
        public Point3D Normal;

        public CoplanarFaceGroup(sd3dFace f)
        {
            Faces = new List<sd3dFace>();
            Normal = f.OPNormal;
            Faces.Add(f);
        }

        internal void AddFace(sd3dFace f)
        {
            // A face already in the group is skipped, so adding the same face twice leaves one
            // entry.
            if (!Faces.Contains(f))
                Faces.Add(f);
        }

        internal bool IsSameNormal(sd3dFace f)
        {
            if (Normal.Distance(f.OPNormal) < 1E-7)
                return true;
            return false;
        }
    }
}
