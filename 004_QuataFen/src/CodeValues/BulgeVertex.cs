using QuataFen.Objects.Constants;
using QuataFen;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace CodeValues
{
    /// <summary>
    /// Pairs one group code with its numeric value.
    /// </summary>
    class BulgeVertex
    {
        public int Code;
        public double Value;
        internal BulgeVertex(int a, double b)
        {
            Code = a;
            Value = b;
        }
    }
}
