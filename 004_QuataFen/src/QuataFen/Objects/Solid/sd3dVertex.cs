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
        public void nKfQdjyi6(sd3dSolid a0) { throw new NotImplementedException(); }

        /// <summary>The normal at the vertex: the area-weighted mean of the facets around it.</summary>
        public Point3D lwYeZ4N5C { get; set; }

        public Point3D Point { get; set; }

        /// <summary>The position, as the mesh readers name it.</summary>
        public Point3D SXaCN9Fyn
        {
            get { return Point; }
            set { Point = value; }
        }

        public void sl65MUWNq(sd3dEdge a0) { throw new NotImplementedException(); }
        public void ComputeRelatedEdges() { throw new NotImplementedException(); }
    }
}
