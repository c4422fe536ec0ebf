using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// A corner of a solid, shared by the edges and faces that meet there. Index and Edges are
    /// set by the owning solid's BuildEdgeIndex.
    /// </summary>
    public class sd3dVertex
    {
        internal int Index;
        internal List<sd3dEdge> Edges = new List<sd3dEdge>();

        internal sd3dVertex(Point3D point)
        {
            Point = point;
        }

        public bool adq { get; set; }
        public int iVijniGgq { get; set; }
        /// <summary>Makes the vertex one of the solid's vertices, at the end of its list, once.</summary>
        public void nKfQdjyi6(sd3dSolid a0)
        {
            if (a0.IB8thObtZ6.Contains(this))
                return;
            Index = a0.IB8thObtZ6.Count;
            a0.IB8thObtZ6.Add(this);
        }

        /// <summary>The normal at the vertex: the area-weighted mean of the facets around it.</summary>
        public Point3D lwYeZ4N5C { get; set; }

        public Point3D Point { get; set; }

        /// <summary>The position, as the mesh readers name it.</summary>
        public Point3D SXaCN9Fyn
        {
            get { return Point; }
            set { Point = value; }
        }

        /// <summary>Lists the edge among the vertex's edges when it ends at the vertex, and drops it otherwise.</summary>
        public void sl65MUWNq(sd3dEdge a0)
        {
            if (a0.Start == this || a0.End == this)
            {
                if (!Edges.Contains(a0))
                    Edges.Add(a0);
            }
            else
            {
                Edges.Remove(a0);
            }
        }

        /// <summary>Keeps of the vertex's edges those that still end at it and that a face still uses.</summary>
        public void ComputeRelatedEdges()
        {
            Edges.RemoveAll(edge => edge.Users.Count == 0 || edge.Start != this && edge.End != this);
        }
    }
}
