/*
 * Opens a resource file as a RenderEntity handle, validating the license and running
 * Bootstrapper.Initialize before LoadResource, and throws InitializationException when the error
 * code afterwards is nonzero.
 */
namespace Loaders.Resource
{
    using Common;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Security;
    using RuntimeSupport;
    using Loaders.Stream;
    using Loaders.Errors;

    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal class ResourceHandle : Primitives.RenderEntity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResourceHandle(string fileName)
        {
            LicenseManager.Validate(typeof(ResourceHandle));
            Bootstrapper.Initialize();
            // The load reads the name back from this field, so it has to be stored first.
            this.fileName = fileName;
            this.handle = Interop.DelegateRegistry.LoadResource(this.fileName);
            if (this.GetErrorCode() != 0)
            {
                throw new Loaders.Errors.InitializationException(StringTable.StringTable.Get(0x112E2));
            }
        }
    }
}
