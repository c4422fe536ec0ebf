namespace QuataFen.Objects
{
    /// <summary>
    /// The sides of a perspective view's frustum on its near plane, as glFrustum takes them.
    /// </summary>
    public class FrustumBounds
    {
        public double down { get; set; }
        public double left { get; set; }
        public double right { get; set; }
        public double up { get; set; }
    }
}
