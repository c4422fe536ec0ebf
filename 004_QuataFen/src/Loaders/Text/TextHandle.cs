/*
 * Loads a text file into the handle inherited from RenderEntity; the constructor validates the
 * license, calls Bootstrapper.Initialize, loads through LoadText, and reports a nonzero error code
 * as InitializationException.
 */
namespace Loaders.Text
{
    using Common;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Security;
    using RuntimeSupport;
    using Loaders.Errors;

    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal class TextHandle : Primitives.RenderEntity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextHandle(string fileName)
        {
            // Validation comes first, so an unlicensed caller gets LicenseException before any
            // file is loaded.
            LicenseManager.Validate(typeof(TextHandle));
            Bootstrapper.Initialize();
            this.fileName = fileName;
            this.handle = Interop.DelegateRegistry.LoadText(this.fileName);
            if (this.GetErrorCode() != 0)
            {
                throw new Loaders.Errors.InitializationException(StringTable.StringTable.Get(0x11344));
            }
        }
    }
}
