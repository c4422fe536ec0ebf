/*
 * Declares an empty public class with no fields or methods, so it holds no state.
 */
namespace QuataFen.sdGeometry
{
    public class Polygon
    {
    }
}
