/*
 * Holds a triangle as an origin set to (0,0,0) on construction, three corner slots the constructor
 * leaves unset, and a Count left at zero.
 */
using QuataFen;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using System.ComponentModel;

namespace FrameGeometry
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class TriangleFrame{
        internal int Count;
        internal Point3D Origin;
        internal Point3D[] Corners;

        internal TriangleFrame(){
            LicenseManager.Validate(typeof(TriangleFrame));
            this.Origin = new Point3D(0,0,0);
            this.Corners = new Point3D[3];
        }
    }
}
