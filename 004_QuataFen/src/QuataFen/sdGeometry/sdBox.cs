/*
 * Pairs two public Point3D fields, min and max, with no methods or checks relating them.
 */
namespace QuataFen.sdGeometry
{
    public class sdBox
    {
        public Point3D max;
        public Point3D min;
    }
}
