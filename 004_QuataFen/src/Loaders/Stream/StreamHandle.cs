/*
 * Opens a stream from a file name into the inherited handle, following the same license check,
 * bootstrap, load and error-code sequence as the other handle types.
 */
namespace Loaders.Stream
{
    using Common;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Security;
    using RuntimeSupport;
    using Loaders.Errors;

    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal class StreamHandle : Primitives.RenderEntity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StreamHandle(string fileName)
        {
            LicenseManager.Validate(typeof(StreamHandle));
            Bootstrapper.Initialize();
            this.fileName = fileName;
            this.handle = Interop.DelegateRegistry.LoadStream(this.fileName);
            // On a nonzero code the constructor throws and the caller receives no StreamHandle.
            if (this.GetErrorCode() != 0)
            {
                throw new Loaders.Errors.InitializationException(StringTable.StringTable.Get(0x11312));
            }
        }
    }
}
