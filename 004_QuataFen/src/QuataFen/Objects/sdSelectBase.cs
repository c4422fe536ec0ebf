using System.Collections;
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using SnapPoints;
using Culling;

namespace QuataFen.Objects
{
    /// <summary>
    /// Something a pick pass draws: SphereCenter is the centre of its bounding sphere, PickColor the
    /// colour that identifies it in the pass (red, green and blue from 0 to 255, the low byte of
    /// its id in red), ViewState what the last view test found; Culled until one has run.
    /// </summary>
    public class sdSelectBase
    {
        private static int lastID;

        public Point3D BoundingCenter;
        public float[] PickColor { get; set; }
        public Point3D SphereCenter;
        public SelectState ViewState { get; set; }

        /// <summary>Gives the object the next pick id and the colour of that id.</summary>
        public void SetID()
        {
            int id = ++lastID & 0xFFFFFF;
            PickColor = new float[] { id & 0xFF, (id >> 8) & 0xFF, (id >> 16) & 0xFF };
        }

        /// <summary>Adds the object's centre snap points; one with no centre adds none.</summary>
        internal virtual void CollectSnapCenter(Point3DList ArrayPoint)
        {
        }

        /// <summary>Adds the object's end snap points; one with no ends adds none.</summary>
        internal virtual void CollectSnapEnd(Point3DList ArrayPoint)
        {
        }

        /// <summary>Draws the object; one with no geometry of its own draws nothing.</summary>
        internal virtual void DrawSelectBaseObject(sdRender arx)
        {
        }

        /// <summary>Adds the points where the object meets the other; none by default.</summary>
        internal virtual void GetIntersectPoints(sdSelectBase other, List<SnapPoint> pList)
        {
        }

        /// <summary>Whether the bounding centre lies inside the surface's view.</summary>
        internal virtual bool InFrustumEx(IRenderSurface surface)
        {
            return surface.IntersectsSphere(SphereCenter.x, SphereCenter.y, SphereCenter.z, 0);
        }

        /// <summary>
        /// Draws the object in its pick colour and adds it to the list of the pass; with no
        /// geometry of its own it is drawn as its centre.
        /// </summary>
        internal virtual void PickExtra(sdRender arx, ArrayList Selection)
        {
            SetID();
            arx.SetLineColor(new float[] { PickColor[0] / 255f, PickColor[1] / 255f, PickColor[2] / 255f });
            arx.DrawAsPoint(SphereCenter);
            Selection.Add(this);
        }
    }
}
