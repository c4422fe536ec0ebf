/*
 * Holds one polygon of a SolidMesh: indices into the owner's Vertices rows, a unit normal and a
 * plane offset, all set by the SolidMesh constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;
using SolidFaces.Solids;

namespace SolidFaces.Faces
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class Face
    {
        internal int SideCount;
        internal double[] Normal;
        internal double PlaneOffset;
        internal List<int> VertexIndices;
        internal SolidMesh Owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Face()
        {
            // LicenseManager.Validate throws if the license provider denies this type, so no Face
            // is built without a license.
            global::System.ComponentModel.LicenseManager.Validate(typeof(Face));

            VertexIndices = new List<int>();
            this.Normal = new double[3];
        }
    }
}
