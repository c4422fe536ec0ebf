/*
 * Wraps one solid face together with a Reversed flag and edits the face's list of edge pointers.
 * Methods add, insert, find and remove pointers, read per-pointer flags, and return an offset from
 * the face plane whose sign depends on the flag. Every member except the constructors, ClearFace,
 * IsReversed and GetFace reads Face, so those calls throw NullReferenceException once ClearFace
 * has run.
 */
namespace QuataFen.SolidEditing
{
    using Common;
    using QuataFen.Objects;
    using QuataFen.sdGeometry;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    [Serializable, LicenseProvider(typeof(LicenseKeyProvider))]
    internal class FaceWrapper
    {
        internal QuataFen.Objects.Solid.sd3dFace Face;
        internal bool Reversed;
        public FaceWrapper()
        {
            // Throws LicenseException when no license for FaceWrapper is validated. Face starts as
            // a new empty face.
            LicenseManager.Validate(typeof(FaceWrapper));
            this.Face = new QuataFen.Objects.Solid.sd3dFace();
        }

        internal void ClearFace()
        {
            this.Face = null;
        }

        internal bool IsReversed()
        {
            return this.Reversed;
        }

        internal FaceWrapper(QuataFen.Objects.Solid.sd3dFace face, bool reversed)
        {
            LicenseManager.Validate(typeof(FaceWrapper));
            this.Face = face;
            this.Reversed = reversed;
        }

        internal int CountEdges()
        {
            return this.Face.PointerCount();
        }

        internal Point3D GetOrigin()
        {
            return this.Face.Origin();
        }

        internal Point3D GetEdgeOrigin(QuataFen.Objects.Solid.sd3dEdge edge)
        {
            return this.Face.Origin();
        }

        internal QuataFen.Objects.Solid.sd3dFace GetFace()
        {
            return this.Face;
        }

        internal void AddEdgePointer(QuataFen.Objects.Solid.sd3dEdge edge, bool forward, bool flag)
        {
            // Creates the pointer, appends it to the face, registers it with the edge's users, and
            // only then sets its flag.
            QuataFen.Objects.Solid.sd3dEdgePointer item = new QuataFen.Objects.Solid.sd3dEdgePointer(edge, forward);
            this.Face.EdgePointers.Add(item);
            item.PlaceInEdgeUsers(0);
            item.EdgeFlag = flag;
        }

        internal void RemoveEdgePointer(QuataFen.Objects.Solid.sd3dEdge edge)
        {
            // Removes every pointer to the edge, not just the first. Stepping i back rechecks the
            // element that moved into the freed slot: [A, A, B] with A removed ends as [B].
            for (int i = 0; i < this.Face.EdgePointers.Count; i++)
            {
                if (this.Face.EdgePointers[i].GetEdge() == edge)
                {
                    this.Face.EdgePointers.RemoveAt(i);
                    i--;
                }
            }
        }

        internal void DeleteEdge(QuataFen.Objects.Solid.sd3dEdge edge)
        {
            this.Face.RemoveEdge(edge);
        }

        /// <summary>
        /// Returns the flag of the first pointer to the edge, or false when the face has no pointer
        /// to it.
        /// </summary>
        internal bool GetEdgeFlag(QuataFen.Objects.Solid.sd3dEdge edge)
        {
            int num = 0;
            while (num < this.Face.EdgePointers.Count)
            {
                if (this.Face.EdgePointers[num].GetEdge() == edge)
                {
                    return this.Face.EdgePointers[num].EdgeFlag;
                }
                num++;
            }
            return false;
        }

        internal int IndexOfEdge(QuataFen.Objects.Solid.sd3dEdge edge)
        {
            return this.Face.IndexOfEdge(edge);
        }

        internal void InsertEdgePointer(QuataFen.Objects.Solid.sd3dEdge edge, bool forward, bool flag, int index)
        {
            QuataFen.Objects.Solid.sd3dEdgePointer item = new QuataFen.Objects.Solid.sd3dEdgePointer(edge, forward);
            this.Face.EdgePointers.Insert(index, item);
            item.PlaceInEdgeUsers(0);
            item.EdgeFlag = flag;
        }

        /// <summary>
        /// With Reversed set, returns the face-plane offset unchanged. Otherwise each component is
        /// negated, so (1, -2, 3) becomes (-1, 2, -3).
        /// </summary>
        internal Point3D GetOrientedPoint(Point3D point)
        {
            Point3D result = this.Face.OffsetFromPlane(point);
            if (this.Reversed)
            {
                return result;
            }
            result.x = -result.x;
            result.y = -result.y;
            result.z = -result.z;
            return result;
        }
    }
}
