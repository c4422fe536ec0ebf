/*
 * Mutable holder for three double coordinates X, Y and Z.
 */
namespace CoordinateValues
{
    internal class CoordinateTriple
    {
        public double X;
        public double Y;
        public double Z;
    }
}
