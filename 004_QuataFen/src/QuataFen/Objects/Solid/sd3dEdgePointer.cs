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
        public void aep(List<sd3dVertex> vertices)
        {
            if (!vertices.Contains(pSRS1vl8H()))
                vertices.Add(pSRS1vl8H());
            if (!vertices.Contains(I8VBW6Tw4()))
                vertices.Add(I8VBW6Tw4());
        }

        public bool comm_edge { get; set; }

        public sd3dVertex End_pt()
        {
            return I8VBW6Tw4();
        }

        public sd3dVertex End_Vertex()
        {
            return I8VBW6Tw4();
        }

        /// <summary>The vertex the pointer runs to.</summary>
        public sd3dVertex I8VBW6Tw4()
        {
            return Forward ? Edge.End : Edge.Start;
        }

        public bool iL6nscHrC { get; set; }
        public bool IsStraightEdge { get; set; }

        /// <summary>Adds the faces on either side of the edge to the list, each once.</summary>
        public void lwYeZ4N5C(List<sd3dFace> faces)
        {
            for (int i = 0; i < Edge.Users.Count; i++)
                if (!faces.Contains(Edge.Users[i].ParentFace))
                    faces.Add(Edge.Users[i].ParentFace);
        }

        /// <summary>
        /// Moves the pointer onto another edge from the same start vertex: it leaves the users of
        /// its old edge, which its vertices drop when no face uses it any more.
        /// </summary>
        public void MMjyLJaVA(sd3dEdge a0)
        {
            sd3dVertex start = pSRS1vl8H();
            sd3dEdge old = Edge;
            old.Users.Remove(this);
            if (old.Users.Count == 0)
            {
                old.Start.Edges.Remove(old);
                old.End.Edges.Remove(old);
            }
            Edge = a0;
            Forward = a0.Start == start;
            if (!a0.Users.Contains(this))
                a0.Users.Add(this);
            if (!a0.Start.Edges.Contains(a0))
                a0.Start.Edges.Add(a0);
            if (!a0.End.Edges.Contains(a0))
                a0.End.Edges.Add(a0);
        }

        /// <summary>Lists the pointer among the users of its edge, at the given place.</summary>
        public void plpuX3En3(int a0)
        {
            Edge.Users.Remove(this);
            Edge.Users.Insert(Math.Min(Math.Max(a0, 0), Edge.Users.Count), this);
        }

        /// <summary>The vertex the pointer runs from.</summary>
        public sd3dVertex pSRS1vl8H()
        {
            return Forward ? Edge.Start : Edge.End;
        }

        public bool Resolved_edge { get; set; }

        public Point3D Start_Pt()
        {
            return pSRS1vl8H().Point;
        }

        public sd3dVertex Start_Vertex()
        {
            return pSRS1vl8H();
        }

        /// <summary>Adds the faces across the edge from the given face to the list, each once.</summary>
        public void SXaCN9Fyn(List<sd3dFace> faces, sd3dFace from)
        {
            for (int i = 0; i < Edge.Users.Count; i++)
            {
                sd3dFace face = Edge.Users[i].ParentFace;
                if (face != from && !faces.Contains(face))
                    faces.Add(face);
            }
        }

        /// <summary>The edge the pointer uses.</summary>
        public sd3dEdge V4DL4QnAE()
        {
            return Edge;
        }

        public sd3dFace ParentFace { get; set; }
    }
}
