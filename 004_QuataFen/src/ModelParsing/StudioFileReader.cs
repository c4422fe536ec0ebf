using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Common;
using QuataFen.sdGeometry;

namespace ModelParsing
{
	/// <summary>
	/// Reads the triangle meshes of a 3D Studio (.3ds) file. The file is a tree of chunks, each a
	/// 16-bit id and a 32-bit length that counts its own six header bytes; chunks it does not know
	/// are stepped over by their length. For each mesh it keeps the vertices and the faces, whose
	/// indices count from one and repeat the third corner as the fourth.
	/// </summary>
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal class StudioFileReader
	{
		private const ushort MainChunk = 0x4D4D;
		private const ushort EditorChunk = 0x3D3D;
		private const ushort ObjectChunk = 0x4000;
		private const ushort MeshChunk = 0x4100;
		private const ushort VertexChunk = 0x4110;
		private const ushort FaceChunk = 0x4120;

		internal List<Point3DList> Vertices = new List<Point3DList>();
		internal List<List<Face3d>> Faces = new List<List<Face3d>>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StudioFileReader(string fileName)
		{
			LicenseManager.Validate(typeof(StudioFileReader));
			using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
			{
				ReadChunks(reader, reader.BaseStream.Length);
			}
		}

		/// <summary>
		/// Reads the chunks from the reader's position up to end.
		/// </summary>
		private void ReadChunks(BinaryReader reader, long end)
		{
			while (reader.BaseStream.Position + 6 <= end)
			{
				long start = reader.BaseStream.Position;
				ushort id = reader.ReadUInt16();
				long chunkEnd = start + reader.ReadUInt32();
				if (chunkEnd < start + 6 || chunkEnd > end)
				{
					throw new InvalidDataException();
				}
				switch (id)
				{
					case MainChunk:
					case EditorChunk:
						ReadChunks(reader, chunkEnd);
						break;
					case ObjectChunk:
						// the object's name, ended by a zero byte
						while (reader.ReadByte() != 0)
						{
						}
						ReadChunks(reader, chunkEnd);
						break;
					case MeshChunk:
						Vertices.Add(new Point3DList());
						Faces.Add(new List<Face3d>());
						ReadChunks(reader, chunkEnd);
						break;
					case VertexChunk:
						Point3DList vertices = Vertices[Vertices.Count - 1];
						int vertexCount = reader.ReadUInt16();
						for (int i = 0; i < vertexCount; i++)
						{
							float x = reader.ReadSingle();
							float y = reader.ReadSingle();
							float z = reader.ReadSingle();
							vertices.Add(new Point3D(x, y, z));
						}
						break;
					case FaceChunk:
						List<Face3d> faces = Faces[Faces.Count - 1];
						int faceCount = reader.ReadUInt16();
						for (int i = 0; i < faceCount; i++)
						{
							int a = reader.ReadUInt16() + 1;
							int b = reader.ReadUInt16() + 1;
							int c = reader.ReadUInt16() + 1;
							// the edge visibility flags
							reader.ReadUInt16();
							faces.Add(new Face3d(a, b, c, c));
						}
						// material and smoothing groups follow inside the face chunk
						break;
				}
				reader.BaseStream.Position = chunkEnd;
			}
		}
	}
}
