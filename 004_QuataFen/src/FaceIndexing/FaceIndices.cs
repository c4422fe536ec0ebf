/*
 * Holds the three vertex indices of one triangular face, filled by the model reader from face
 * lines with exactly three indices, and formats them through a string-table pattern.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FaceIndexing
{
	internal struct FaceIndices
	{
		public int VertexA;

		public int VertexB;

		public int VertexC;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FaceIndices(int vertexA, int vertexB, int vertexC)
		{
			LicenseManager.Validate(typeof(FaceIndices));
			VertexA = vertexA;
			VertexB = vertexB;
			VertexC = vertexC;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return string.Format(StringTable.StringTable.aml(1196), VertexA, VertexB, VertexC);
		}
	}
}
