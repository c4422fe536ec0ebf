/*
 * Loads a sound file into the inherited handle; construction validates the license, runs
 * Bootstrapper.Initialize, calls LoadSound, and then fails with InitializationException on a
 * nonzero error code.
 */
namespace Loaders.Sound
{
    using Common;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Security;
    using RuntimeSupport;
    using Loaders.Errors;

    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal class SoundHandle : Primitives.RenderEntity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SoundHandle(string fileName)
        {
            LicenseManager.Validate(typeof(SoundHandle));
            Bootstrapper.Initialize();
            this.fileName = fileName;
            this.handle = Interop.DelegateRegistry.LoadSound(this.fileName);
            // Zero is the only code accepted; any other value aborts construction.
            if (this.GetErrorCode() != 0)
            {
                throw new Loaders.Errors.InitializationException(StringTable.StringTable.Get(0x113A6));
            }
        }
    }
}
