/*
 * Plain data holder that pairs a distance value with a 3D position.
 */
using QuataFen.sdGeometry;

namespace Handles
{
   internal class DistanceMarker
   {
         internal double Distance;
         internal Point3D Position;
   }
}
