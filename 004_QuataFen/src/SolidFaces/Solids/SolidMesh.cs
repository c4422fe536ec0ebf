/*
 * Builds a face-based mesh from an sd3dSolid. The constructor copies each vertex position into a
 * row of Vertices and creates one three-sided Face per solid triangle. A second pass then links
 * each face to this mesh and derives its unit normal and plane offset from its first three vertex
 * indices. That pass must come after the first two, since it reads Vertices rows through the
 * indices the faces hold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;
using SolidFaces.Faces;
using QuataFen.Objects.Solid;

namespace SolidFaces.Solids
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class SolidMesh
    {
        internal sd3dSolid Solid;
        internal int VertexCount;
        internal int FaceCount;
        internal List<Face> Faces;
        /// <summary>
        /// One row per vertex in the order of Solid.Vertices, with columns 0, 1 and 2 holding x, y
        /// and z, so face indices address rows directly.
        /// </summary>
        internal double[,] Vertices;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SolidMesh(sd3dSolid solid)
            {
            global::System.ComponentModel.LicenseManager.Validate(typeof(SolidMesh));
            Faces = new List<Face>();
            this.Solid = solid;
            VertexCount = Solid.Vertices.Count;
            FaceCount = Solid.Triangles.Count;
            this.Vertices = new double[Solid.Vertices.Count, 3];
            for (int i = 0; i < Solid.Vertices.Count; i++)
                {
                this.Vertices[i, 0] = Solid.Vertices[i].Position.x;
                this.Vertices[i, 1] = Solid.Vertices[i].Position.y;
                this.Vertices[i, 2] = Solid.Vertices[i].Position.z;
                }
            for (int i = 0; i < Solid.Triangles.Count; i++)
                {
                Face newFace = new Face();
                this.Faces.Add(newFace);
                newFace.SideCount = 3;
                for (int j = 0; j < Solid.Triangles[i].VertexIndices.Length - 1; j++)
                    {
                    newFace.VertexIndices.Add(Solid.Triangles[i].VertexIndices[j]);
                    }
                }
            int xIndex = 0;
            int yIndex = 1;
            int zIndex = 2;
            for (int i = 0; i < Faces.Count; i++)
                {
                Face face = this.Faces[i];
                face.Owner = this;
                double edge1X = Vertices[face.VertexIndices[1], xIndex] - Vertices[face.VertexIndices[0], xIndex];
                double edge1Y = Vertices[face.VertexIndices[1], yIndex] - Vertices[face.VertexIndices[0], yIndex];
                double edge1Z = Vertices[face.VertexIndices[1], zIndex] - Vertices[face.VertexIndices[0], zIndex];
                double edge2X = Vertices[face.VertexIndices[2], xIndex] - Vertices[face.VertexIndices[1], xIndex];
                double edge2Y = Vertices[face.VertexIndices[2], yIndex] - Vertices[face.VertexIndices[1], yIndex];
                double edge2Z = Vertices[face.VertexIndices[2], zIndex] - Vertices[face.VertexIndices[1], zIndex];
                // Cross product of edge1 (v1 minus v0) and edge2 (v2 minus v1), whose direction
                // follows the winding of vertices 0, 1, 2; e.g. v0=(0,0,1), v1=(1,0,1), v2=(1,1,1)
                // gives edges (1,0,0) and (0,1,0) and normal (0,0,1).
                double normalX = edge1Y * edge2Z - edge2Y * edge1Z;
                double normalY = edge1Z * edge2X - edge2Z * edge1X;
                double normalZ = edge1X * edge2Y - edge2X * edge1Y;
                // Collinear or repeated vertices give length 0, and the divisions below then
                // produce NaN components.
                double length = Math.Sqrt(normalX * normalX + normalY * normalY + normalZ * normalZ);
                face.Normal[xIndex] = normalX / length;
                face.Normal[yIndex] = normalY / length;
                face.Normal[zIndex] = normalZ / length;
                // Offset d = -n·v0, so any point p on the face's plane satisfies n·p + d = 0; in
                // the example above d = -1, the plane z = 1.
                face.PlaneOffset = -face.Normal[xIndex] * Vertices[face.VertexIndices[0], xIndex] - face.Normal[yIndex] * Vertices[face.VertexIndices[0], yIndex] - face.Normal[zIndex] * Vertices[face.VertexIndices[0], zIndex];
                }
        }
    }
}
