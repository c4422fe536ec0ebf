/*
 * Wraps one face's triangulation for intersection searches. The constructor reads the face's
 * corners three at a time as triangles, boxes each triangle and their union, records the face's
 * loop edges as ordered vertex pairs and works out the plane offset. Box and Boxes, with Overlaps,
 * give a cheap test ahead of the per-triangle work of Distances, Clip and FaceEdges, while the
 * static box helpers also serve whole solids.
 */
using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// The facets of one face with their bounding boxes and the face's plane, as a Boolean
    /// operation searches them for intersections.
    /// </summary>
    internal class FacetSet
    {
        internal readonly sd3dFace Face;
        /// <summary>
        /// The number of whole triangles; corners beyond a multiple of three are not used.
        /// </summary>
        internal readonly int Count;
        internal readonly sdBox Box;
        internal readonly sdBox[] Boxes;
        private readonly List<sd3dVertex> corners;
        /// <summary>
        /// Ordered pairs of consecutive loop vertices, the last joined back to the first.
        /// </summary>
        private readonly HashSet<KeyValuePair<sd3dVertex, sd3dVertex>> loopEdges = new HashSet<KeyValuePair<sd3dVertex, sd3dVertex>>();
        /// <summary>
        /// Chosen as -n·p0 so that n·x + offset is the signed distance of x from the plane when the
        /// normal is unit; e.g. n = (0,0,1) and p0 at z = 5 give -5, and a point at z = 7 gives 2.
        /// </summary>
        private readonly double offset;

        internal FacetSet(sd3dFace face)
        {
            Face = face;
            corners = face.Facets.Corners;
            Count = corners.Count / 3;
            Boxes = new sdBox[Count];
            for (int i = 0; i < Count; i++)
            {
                Boxes[i] = BoxOf(Triangle(i));
                Box = Box == null ? Boxes[i] : Union(Box, Boxes[i]);
            }
            // A face with no facets gets a zero-size box at its first vertex, so Box is never
            // null.
            if (Box == null)
                Box = BoxOf(new Point3D[] { face.Vertexes[0].Point });
            foreach (List<sd3dVertex> loop in face.GetLoops())
                for (int i = 0; i < loop.Count; i++)
                    loopEdges.Add(new KeyValuePair<sd3dVertex, sd3dVertex>(loop[i], loop[(i + 1) % loop.Count]));
            offset = -sdMath.Dot(face.OPNormal, face.Vertexes[0].Point);
        }

        internal Point3D[] Triangle(int i)
        {
            return new Point3D[] { corners[3 * i].Point, corners[3 * i + 1].Point, corners[3 * i + 2].Point };
        }

        /// <summary>The signed distances of the points from the face's plane; those within tol are 0.</summary>
        internal double[] Distances(Point3D[] points, double tol)
        {
            double[] d = new double[points.Length];
            for (int k = 0; k < points.Length; k++)
            {
                d[k] = sdMath.Dot(Face.OPNormal, points[k]) + offset;
                // Values within tol are snapped to exactly 0, so callers can compare signs without
                // their own tolerance.
                if (Math.Abs(d[k]) <= tol)
                    d[k] = 0;
            }
            return d;
        }

        /// <summary>The edges of facet i that are edges of the face's loops.</summary>
        internal List<Point3D[]> FaceEdges(int i)
        {
            List<Point3D[]> edges = new List<Point3D[]>();
            for (int k = 0; k < 3; k++)
            {
                sd3dVertex a = corners[3 * i + k], b = corners[3 * i + (k + 1) % 3];
                // Both directions are checked, as a facet's winding may run either way along a
                // loop edge.
                if (loopEdges.Contains(new KeyValuePair<sd3dVertex, sd3dVertex>(a, b)) || loopEdges.Contains(new KeyValuePair<sd3dVertex, sd3dVertex>(b, a)))
                    edges.Add(new Point3D[] { a.Point, b.Point });
            }
            return edges;
        }

        /// <summary>The part of the segment pq, in the face's plane, that lies in facet i; null when shorter than tol.</summary>
        internal Point3D[] Clip(int i, Point3D p, Point3D q, double tol)
        {
            Point3D[] t = Triangle(i);
            Point3D pq = sdMath.Vector(q, p);
            double low = 0, high = 1;
            for (int k = 0; k < 3; k++)
            {
                // inward is perpendicular to side k in the plane and points into a
                // counter-clockwise triangle, which makes start positive on the inner side of that
                // side.
                Point3D inward = sdMath.CrossProduct(Face.OPNormal, sdMath.Vector(t[(k + 1) % 3], t[k]));
                inward.Normalize();
                double start = sdMath.Dot(inward, sdMath.Vector(p, t[k])), change = sdMath.Dot(inward, pq);
                // A segment almost parallel to a side never crosses it, so it is cut away entirely
                // only when p is outside by more than tol.
                if (Math.Abs(change) <= 1E-12 * Math.Sqrt(sdMath.Dot(pq, pq)))
                {
                    if (start < -tol)
                        return null;
                }
                else if (change > 0)
                    low = Math.Max(low, -start / change);
                else
                    high = Math.Min(high, -start / change);
            }
            // This also covers high below low, where nothing is left.
            if ((high - low) * Math.Sqrt(sdMath.Dot(pq, pq)) <= tol)
                return null;
            return new Point3D[] { low == 0 ? p : p + pq * low, high == 1 ? q : p + pq * high };
        }

        internal static sdBox BoxOf(Point3D[] points)
        {
            sdBox box = new sdBox();
            // points must hold at least one point, as the box starts at the first.
            box.min = box.max = points[0];
            foreach (Point3D p in points)
            {
                box.min = new Point3D(Math.Min(box.min.x, p.x), Math.Min(box.min.y, p.y), Math.Min(box.min.z, p.z));
                box.max = new Point3D(Math.Max(box.max.x, p.x), Math.Max(box.max.y, p.y), Math.Max(box.max.z, p.z));
            }
            return box;
        }

        /// <summary>The box around the corners of all faces of the solid.</summary>
        internal static sdBox BoxOf(sd3dSolid solid)
        {
            List<Point3D> points = new List<Point3D>();
            foreach (sd3dFace face in solid.Faces)
                foreach (sd3dVertex vertex in face.Vertexes)
                    points.Add(vertex.Point);
            // A solid with no corners gets a zero-size box at the origin.
            return BoxOf(points.Count > 0 ? points.ToArray() : new Point3D[] { new Point3D(0, 0, 0) });
        }

        internal static sdBox Union(sdBox a, sdBox b)
        {
            return BoxOf(new Point3D[] { a.min, a.max, b.min, b.max });
        }

        internal static bool Overlaps(sdBox a, sdBox b, double tol)
        {
            // Boxes count as overlapping when they do so on every axis once grown by tol, touching
            // included.
            return a.min.x <= b.max.x + tol && b.min.x <= a.max.x + tol
                && a.min.y <= b.max.y + tol && b.min.y <= a.max.y + tol
                && a.min.z <= b.max.z + tol && b.min.z <= a.max.z + tol;
        }

        internal static bool Contains(sdBox box, Point3D p, double margin)
        {
            // True when p lies within margin of the box on every axis.
            return Overlaps(box, BoxOf(new Point3D[] { p }), margin);
        }
    }
}
