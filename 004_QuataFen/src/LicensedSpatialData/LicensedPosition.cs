/*
 * Holds scale, position and layer fields, and allows construction only when the class's license
 * provider grants a license.
 */
namespace LicensedSpatialData {
    using System.ComponentModel;
    using System.Windows.Forms;

    using System.Runtime.CompilerServices;

    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class LicensedPosition {
        public double Scale;
        public QuataFen.sdGeometry.Point3D Position;
        public QuataFen.SolidEditing.FaceWrapper Layer;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicensedPosition() {
            // Throws LicenseException without a valid license, so the lines below run only for
            // licensed instances.
            LicenseManager.Validate(typeof(LicensedPosition));
            RuntimeSupport.Bootstrapper.Initialize();
            // Scale stays 0 and Layer stays null until callers set them.
            this.Position = new QuataFen.sdGeometry.Point3D();
        }
    }
}
