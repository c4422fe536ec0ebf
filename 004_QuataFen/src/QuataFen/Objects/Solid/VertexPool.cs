using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// Welds points closer than the tolerance into one vertex, so that faces built from the same
    /// positions share their corners.
    /// </summary>
    internal class VertexPool
    {
        private readonly double tolerance;
        private readonly double cell;
        private readonly Dictionary<long, List<sd3dVertex>> cells = new Dictionary<long, List<sd3dVertex>>();

        internal VertexPool(double tolerance)
        {
            this.tolerance = tolerance;
            cell = 4 * tolerance;
        }

        /// <summary>Takes an existing vertex as the one for its position, unless one is there already.</summary>
        internal sd3dVertex Add(sd3dVertex vertex)
        {
            sd3dVertex found = Find(vertex.Point);
            if (found != null)
                return found;
            Cell(vertex.Point).Add(vertex);
            return vertex;
        }

        /// <summary>The vertex at the point, made when there is none within the tolerance.</summary>
        internal sd3dVertex Get(Point3D point)
        {
            sd3dVertex found = Find(point);
            if (found != null)
                return found;
            found = new sd3dVertex(point);
            Cell(point).Add(found);
            return found;
        }

        private sd3dVertex Find(Point3D point)
        {
            long x = (long)Math.Floor(point.x / cell), y = (long)Math.Floor(point.y / cell), z = (long)Math.Floor(point.z / cell);
            for (long i = x - 1; i <= x + 1; i++)
                for (long j = y - 1; j <= y + 1; j++)
                    for (long k = z - 1; k <= z + 1; k++)
                    {
                        List<sd3dVertex> list;
                        if (!cells.TryGetValue(Key(i, j, k), out list))
                            continue;
                        foreach (sd3dVertex vertex in list)
                            if (vertex.Point.Distance(point) <= tolerance)
                                return vertex;
                    }
            return null;
        }

        private List<sd3dVertex> Cell(Point3D point)
        {
            long key = Key((long)Math.Floor(point.x / cell), (long)Math.Floor(point.y / cell), (long)Math.Floor(point.z / cell));
            List<sd3dVertex> list;
            if (!cells.TryGetValue(key, out list))
            {
                list = new List<sd3dVertex>();
                cells.Add(key, list);
            }
            return list;
        }

        private static long Key(long x, long y, long z)
        {
            return (x * 73856093L) ^ (y * 19349663L) ^ (z * 83492791L);
        }
    }
}
