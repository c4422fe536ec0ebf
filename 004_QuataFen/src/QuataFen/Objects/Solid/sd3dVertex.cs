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

        public bool IsAdded { get; set; }
        public int Status { get; set; }
        /// <summary>Makes the vertex one of the solid's vertices, at the end of its list, once.</summary>
        public void AddToSolid(sd3dSolid solid)
        {
            if (solid.Vertices.Contains(this))
                return;
            Index = solid.Vertices.Count;
            solid.Vertices.Add(this);
        }

        /// <summary>The normal at the vertex: the area-weighted mean of the facets around it.</summary>
        public Point3D Normal { get; set; }

        public Point3D Point { get; set; }

        /// <summary>The position, as the mesh readers name it.</summary>
        public Point3D Position
        {
            get { return Point; }
            set { Point = value; }
        }

        /// <summary>Lists the edge among the vertex's edges when it ends at the vertex, and drops it otherwise.</summary>
        public void UpdateEdge(sd3dEdge edge)
        {
            if (edge.Start == this || edge.End == this)
            {
                if (!Edges.Contains(edge))
                    Edges.Add(edge);
            }
            else
            {
                Edges.Remove(edge);
            }
        }

        /// <summary>Keeps of the vertex's edges those that still end at it and that a face still uses.</summary>
        public void ComputeRelatedEdges()
        {
            Edges.RemoveAll(edge => edge.Users.Count == 0 || edge.Start != this && edge.End != this);
        }
    }
}
