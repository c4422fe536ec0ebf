/*
 * Loads an image file into the handle inherited from RenderEntity; after license validation and
 * bootstrapping, a nonzero error code from the load turns into InitializationException.
 */
namespace Loaders.Image
{
    using Common;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Security;
    using RuntimeSupport;
    using Loaders.Errors;

    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal class ImageHandle : Primitives.RenderEntity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageHandle(string fileName)
        {
            LicenseManager.Validate(typeof(ImageHandle));
            Bootstrapper.Initialize();
            this.fileName = fileName;
            this.handle = Interop.DelegateRegistry.LoadImage(this.fileName);
            // Any nonzero code aborts construction, so no ImageHandle is returned for a failed
            // load.
            if (this.GetErrorCode() != 0)
            {
                throw new Loaders.Errors.InitializationException(StringTable.StringTable.Get(0x11374));
            }
        }
    }
}
