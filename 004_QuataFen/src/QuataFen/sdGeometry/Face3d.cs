using System;
using System.Collections;
using QuataFen.Objects;

namespace QuataFen.sdGeometry
{
    /// <summary>
    /// A polyface face: four indices into the owner's vertex list, as given by the caller. A
    /// negative index marks an invisible edge, so readers take its absolute value. The polyface
    /// that takes the face becomes its owner and turns the indices to count from zero.
    /// </summary>
    public class Face3d
    {
        internal sdPolyface Owner;

        public Face3d(int i0, int i1, int i2, int i3)
        {
            VertexIndices = new int[] { i0, i1, i2, i3 };
        }

        public int[] VertexIndices { get; set; }

        /// <summary>The corners of the face in the owner's vertex list.</summary>
        internal Point3D[] GetCorners()
        {
            Point3D[] corners = new Point3D[VertexIndices.Length];
            for (int i = 0; i < VertexIndices.Length; i++)
                corners[i] = Owner.VertexList[Math.Abs(VertexIndices[i])];
            return corners;
        }

        /// <summary>Draws the outline of the face.</summary>
        public void DrawOutline(sdRender render)
        {
            render.DrawPolygon(GetCorners());
        }

        /// <summary>
        /// The unit normal of the face from its corners as they are now (Newell's method, so a
        /// quad that is not quite flat still gets its mean normal): counter-clockwise corners seen
        /// from above give an upward normal.
        /// </summary>
        public Point3D GetNormal()
        {
            Point3D[] corners = GetCorners();
            Point3D normal = new Point3D(0, 0, 0);
            for (int i = 0; i < corners.Length; i++)
            {
                Point3D a = corners[i], b = corners[(i + 1) % corners.Length];
                normal.x += (a.y - b.y) * (a.z + b.z);
                normal.y += (a.z - b.z) * (a.x + b.x);
                normal.z += (a.x - b.x) * (a.y + b.y);
            }
            normal.Normalize();
            return normal;
        }

        /// <summary>Recomputes the normals of the face's corner vertices from their faces.</summary>
        public void RecalculateVertexNormals()
        {
            for (int i = 0; i < VertexIndices.Length; i++)
                Owner.Vertices[Math.Abs(VertexIndices[i])].RecalculateNormal();
        }

        /// <summary>Refills edges with the face's two edges that meet at the vertex of that index.</summary>
        public void GetVertexEdges(int vertexIndex, ArrayList edges)
        {
            edges.Clear();
            Point3D[] corners = GetCorners();
            int count = corners.Length;
            for (int i = 0; i < count; i++)
            {
                if (Math.Abs(VertexIndices[i]) != vertexIndex)
                    continue;
                edges.Add(new Line3D(corners[(i + count - 1) % count], corners[i]));
                edges.Add(new Line3D(corners[i], corners[(i + 1) % count]));
            }
        }
    }
}
