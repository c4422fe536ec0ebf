namespace ModelParsing
{
    /// <summary>A point of a model file.</summary>
    public class Vertex
    {
        public readonly double X, Y, Z;

        public Vertex(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
