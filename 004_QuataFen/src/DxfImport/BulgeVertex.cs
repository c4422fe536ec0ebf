using QuataFen.Objects.Constants;
using QuataFen;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DxfImport
{
    /// <summary>
    /// Pairs the index of a polyline vertex with the bulge read for it.
    /// </summary>
    class BulgeVertex
    {
        public int VertexIndex;
        public double Bulge;
        internal BulgeVertex(int vertexIndex, double bulge)
        {
            VertexIndex = vertexIndex;
            Bulge = bulge;
        }
    }
}
