/*
 * Declares an empty public class in the geometry namespace, holding no state and no behaviour.
 */
namespace QuataFen.sdGeometry
{
    public class Element
    {
    }
}
