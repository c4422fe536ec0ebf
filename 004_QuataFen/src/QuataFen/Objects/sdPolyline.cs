namespace QuataFen.Objects
{
    /// <summary>A 3D polyline through its vertices, closed back to the first when Closed is set.</summary>
    public class sdPolyline : sdBase
    {
    }
}
