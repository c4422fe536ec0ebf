/*
 * Saves and loads a solid as a list of shared vertices followed by its faces. WriteBinary numbers
 * each distinct vertex in the order the faces first reach it, writes the points, then writes each
 * face as its normal and its loops of vertex indices. ReadBinary rebuilds one vertex object per
 * index, so faces that shared a corner share it again. It then builds and triangulates each face
 * and links the edges once every face is present.
 */
using System.Collections.Generic;
using System.IO;

namespace QuataFen.Objects.Solid
{
    public partial class sd3dSolid
    {
        /// <summary>
        /// The vertices of the faces, each once, then each face as its normal and its loops (outer
        /// first) of vertex indices, after the version of this part.
        /// </summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            // The version number of this part follows the base data, and ReadBinary consumes it
            // through DrawingFile.ReadVersion.
            writer.Write((short)1);
            List<sd3dVertex> vertices = new List<sd3dVertex>();
            Dictionary<sd3dVertex, int> indices = new Dictionary<sd3dVertex, int>();
            foreach (sd3dFace face in Faces)
            {
                foreach (sd3dVertex vertex in face.Vertexes)
                {
                    // A corner shared by several faces is stored once. For example, a cube's 24
                    // loop corners come down to 8 written points, indexed 0 to 7.
                    if (!indices.ContainsKey(vertex))
                    {
                        indices.Add(vertex, vertices.Count);
                        vertices.Add(vertex);
                    }
                }
            }
            writer.Write(vertices.Count);
            foreach (sd3dVertex vertex in vertices)
                DrawingFile.WritePoint(writer, vertex.Point);
            writer.Write(Faces.Count);
            foreach (sd3dFace face in Faces)
            {
                DrawingFile.WritePoint(writer, face.OPNormal);
                List<List<sd3dVertex>> loops = face.GetLoops();
                writer.Write(loops.Count);
                foreach (List<sd3dVertex> loop in loops)
                {
                    writer.Write(loop.Count);
                    foreach (sd3dVertex vertex in loop)
                        writer.Write(indices[vertex]);
                }
            }
        }

        /// <summary>Reads the faces over the vertices they share, as WriteBinary wrote them, and links their edges.</summary>
        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            Vertices = new List<sd3dVertex>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                Vertices.Add(new sd3dVertex(DrawingFile.ReadPoint(reader)));
            Faces = new List<sd3dFace>();
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                QuataFen.sdGeometry.Point3D normal = DrawingFile.ReadPoint(reader);
                List<List<sd3dVertex>> loops = new List<List<sd3dVertex>>();
                int loopCount = reader.ReadInt32();
                for (int k = 0; k < loopCount; k++)
                {
                    List<sd3dVertex> loop = new List<sd3dVertex>();
                    int corners = reader.ReadInt32();
                    for (int c = 0; c < corners; c++)
                        loop.Add(Vertices[reader.ReadInt32()]);
                    loops.Add(loop);
                }
                sd3dFace face = new sd3dFace(loops, normal);
                face.OwnerSolid = this;
                face.Triangulate();
                Faces.Add(face);
            }
            // Edges are linked only after every face is read, because an edge pairs pointers from
            // two faces. The call also renumbers Vertices to the vertices actually used.
            BuildEdgeIndex();
            Regen();
        }
    }
}
