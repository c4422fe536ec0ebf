/*
 * Pairs a 3D point with its snap type, checking the license before any field is set.
 */
using QuataFen.sdGeometry;
using System.ComponentModel;
namespace SnapPoints
{
  [LicenseProvider(typeof(Common.LicenseKeyProvider))]
  internal class SnapPoint
  {
    public Point3D Position;
    public QuataFen.Objects.Constants.OSnapType SnapType;
    public SnapPoint(Point3D position, QuataFen.Objects.Constants.OSnapType snapType)
    {
      // Validate throws a LicenseException when no license is granted, so construction fails.
      LicenseManager.Validate(typeof(SnapPoint));
      Position = new Point3D(0, 0, 0);
      SnapType = snapType;
      Position = position;
    }

    public SnapPoint()
    {
      LicenseManager.Validate(typeof(SnapPoint));
      // SnapType stays at its enum default here.
      Position = new Point3D(0, 0, 0);
    }
  }
}
