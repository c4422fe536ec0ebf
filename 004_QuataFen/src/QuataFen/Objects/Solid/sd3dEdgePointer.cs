using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>
    /// One use of an edge in a face's loop: forward runs from the edge's start to its end.
    /// </summary>
    public class sd3dEdgePointer
    {
        internal sd3dEdge Edge;
        internal bool Forward;

        public sd3dEdgePointer(sd3dEdge edge, bool forward)
        {
            Edge = edge;
            Forward = forward;
        }

        /// <summary>Adds the pointer's two vertices to the list, each once.</summary>
        public void AddVertices(List<sd3dVertex> vertices)
        {
            if (!vertices.Contains(FromVertex()))
                vertices.Add(FromVertex());
            if (!vertices.Contains(ToVertex()))
                vertices.Add(ToVertex());
        }

        public bool comm_edge { get; set; }

        public sd3dVertex End_pt()
        {
            return ToVertex();
        }

        public sd3dVertex End_Vertex()
        {
            return ToVertex();
        }

        /// <summary>The vertex the pointer runs to.</summary>
        public sd3dVertex ToVertex()
        {
            return Forward ? Edge.End : Edge.Start;
        }

        public bool EdgeFlag { get; set; }
        public bool IsStraightEdge { get; set; }

        /// <summary>Adds the faces on either side of the edge to the list, each once.</summary>
        public void AddFaces(List<sd3dFace> faces)
        {
            for (int i = 0; i < Edge.Users.Count; i++)
                if (!faces.Contains(Edge.Users[i].ParentFace))
                    faces.Add(Edge.Users[i].ParentFace);
        }

        /// <summary>
        /// Moves the pointer onto another edge from the same start vertex: it leaves the users of
        /// its old edge, which its vertices drop when no face uses it any more.
        /// </summary>
        public void MoveToEdge(sd3dEdge edge)
        {
            sd3dVertex start = FromVertex();
            sd3dEdge old = Edge;
            old.Users.Remove(this);
            if (old.Users.Count == 0)
            {
                old.Start.Edges.Remove(old);
                old.End.Edges.Remove(old);
            }
            Edge = edge;
            Forward = edge.Start == start;
            if (!edge.Users.Contains(this))
                edge.Users.Add(this);
            if (!edge.Start.Edges.Contains(edge))
                edge.Start.Edges.Add(edge);
            if (!edge.End.Edges.Contains(edge))
                edge.End.Edges.Add(edge);
        }

        /// <summary>Lists the pointer among the users of its edge, at the given place.</summary>
        public void PlaceInEdgeUsers(int index)
        {
            Edge.Users.Remove(this);
            Edge.Users.Insert(Math.Min(Math.Max(index, 0), Edge.Users.Count), this);
        }

        /// <summary>The vertex the pointer runs from.</summary>
        public sd3dVertex FromVertex()
        {
            return Forward ? Edge.Start : Edge.End;
        }

        public bool Resolved_edge { get; set; }

        public Point3D Start_Pt()
        {
            return FromVertex().Point;
        }

        public sd3dVertex Start_Vertex()
        {
            return FromVertex();
        }

        /// <summary>Adds the faces across the edge from the given face to the list, each once.</summary>
        public void AddFacesAcross(List<sd3dFace> faces, sd3dFace from)
        {
            for (int i = 0; i < Edge.Users.Count; i++)
            {
                sd3dFace face = Edge.Users[i].ParentFace;
                if (face != from && !faces.Contains(face))
                    faces.Add(face);
            }
        }

        /// <summary>The edge the pointer uses.</summary>
        public sd3dEdge GetEdge()
        {
            return Edge;
        }

        public sd3dFace ParentFace { get; set; }
    }
}
