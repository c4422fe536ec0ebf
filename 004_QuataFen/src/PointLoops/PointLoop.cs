/*
 * Stores a polygon as a point array with a separate used-point count, and classifies points
 * against it through sdMath.PointInPolygon.
 */
using QuataFen;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using System.ComponentModel;

namespace PointLoops
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class PointLoop
    {
        internal Point3D[] Points;
        internal int PointCount;

        internal PointLoop()
        {
            LicenseManager.Validate(typeof(PointLoop));
        }

        internal void Reset()
        {
            this.Points = null;
            this.PointCount = 0;
        }

        internal void Allocate(int count)
        {
            this.PointCount = count;
            // The array gets 10 spare slots, so Allocate(4) yields length 14 with PointCount 4.
            this.Points = new Point3D[count + 10];
        }

        internal int Classify(Point3D point, bool includeBoundary)
        {
            return sdMath.PointInPolygon(point, Points, this.PointCount);
        }
    }
}
