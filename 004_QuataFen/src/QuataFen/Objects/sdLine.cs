namespace QuataFen.Objects
{
    /// <summary>A line segment between VertexList[0] and VertexList[1].</summary>
    public class sdLine : sdBase
    {
    }
}
