using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// The triangles a face is drawn and measured from, three corners each, turning the way the
    /// face's normal points.
    /// </summary>
    public class sd3dFacetList
    {
        internal List<sd3dVertex> Corners = new List<sd3dVertex>();

        /// <summary>The corners of every triangle, three points per triangle.</summary>
        public Point3DList GetFacetPoints()
        {
            Point3DList points = new Point3DList();
            for (int i = 0; i < Corners.Count; i++)
                points.Add(Corners[i].Point);
            return points;
        }

        internal void Reverse()
        {
            for (int i = 0; i + 2 < Corners.Count; i += 3)
            {
                sd3dVertex b = Corners[i + 1];
                Corners[i + 1] = Corners[i + 2];
                Corners[i + 2] = b;
            }
        }

        internal sd3dFacetList Copy(Dictionary<sd3dVertex, sd3dVertex> map)
        {
            sd3dFacetList copy = new sd3dFacetList();
            for (int i = 0; i < Corners.Count; i++)
                copy.Corners.Add(map == null ? Corners[i] : map[Corners[i]]);
            return copy;
        }
    }
}
