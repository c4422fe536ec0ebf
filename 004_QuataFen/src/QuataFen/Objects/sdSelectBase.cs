using System.Collections;
using System.Collections.Generic;
using O8lK1pOddvDVRq5Spx7;
using QuataFen.sdGeometry;
using SnapPoints;
using fd9FcmvIVgZ5tRg0YiD;

namespace QuataFen.Objects
{
    /// <summary>
    /// Something a pick pass draws: LXC9wjtHA is the centre of its bounding sphere, ECeTyTpKN the
    /// colour that identifies it in the pass (red, green and blue from 0 to 255, the low byte of
    /// its id in red), plqCvvHSg what the last view test found; Culled until one has run.
    /// </summary>
    public class sdSelectBase
    {
        private static int lastID;

        public Point3D BoundingCenter;
        public float[] ECeTyTpKN { get; set; }
        public Point3D LXC9wjtHA;
        public SelectState plqCvvHSg { get; set; }

        /// <summary>Gives the object the next pick id and the colour of that id.</summary>
        public void SetID()
        {
            int id = ++lastID & 0xFFFFFF;
            ECeTyTpKN = new float[] { id & 0xFF, (id >> 8) & 0xFF, (id >> 16) & 0xFF };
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
        internal virtual bool InFrustumEx(IRenderSurface matrix)
        {
            return matrix.gLbsJNCjT(LXC9wjtHA.x, LXC9wjtHA.y, LXC9wjtHA.z, 0);
        }

        /// <summary>
        /// Draws the object in its pick colour and adds it to the list of the pass; with no
        /// geometry of its own it is drawn as its centre.
        /// </summary>
        internal virtual void PickExtra(sdRender arx, ArrayList Selection)
        {
            SetID();
            arx.DMgePVsY74(new float[] { ECeTyTpKN[0] / 255f, ECeTyTpKN[1] / 255f, ECeTyTpKN[2] / 255f });
            arx.s0lsfNIDKv(LXC9wjtHA);
            Selection.Add(this);
        }
    }
}
