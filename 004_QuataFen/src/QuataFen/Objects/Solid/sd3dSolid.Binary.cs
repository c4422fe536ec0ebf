using System.Collections.Generic;
using System.IO;

namespace QuataFen.Objects.Solid
{
    public partial class sd3dSolid
    {
        /// <summary>
        /// The vertices of the faces, each once, then each face as its normal and the indices of
        /// its vertices, after the version of this part.
        /// </summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            List<sd3dVertex> vertices = new List<sd3dVertex>();
            Dictionary<sd3dVertex, int> indices = new Dictionary<sd3dVertex, int>();
            foreach (sd3dFace face in Faces)
            {
                foreach (sd3dVertex vertex in face.Vertexes)
                {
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
                writer.Write(face.Vertexes.Count);
                foreach (sd3dVertex vertex in face.Vertexes)
                    writer.Write(indices[vertex]);
            }
        }

        /// <summary>Reads the faces over vertices they share, as WriteBinary wrote them.</summary>
        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            IB8thObtZ6 = new List<sd3dVertex>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                sd3dVertex vertex = new sd3dVertex();
                vertex.Point = DrawingFile.ReadPoint(reader);
                IB8thObtZ6.Add(vertex);
            }
            Faces = new List<sd3dFace>();
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                sd3dFace face = new sd3dFace();
                face.OPNormal = DrawingFile.ReadPoint(reader);
                face.Vertexes = new List<sd3dVertex>();
                int corners = reader.ReadInt32();
                for (int k = 0; k < corners; k++)
                    face.Vertexes.Add(IB8thObtZ6[reader.ReadInt32()]);
                face.ontology = this;
                Faces.Add(face);
            }
        }
    }
}
