/*
 * Defines the exception the loader handles throw when a load leaves a nonzero error code. Each of
 * its three constructors checks the license and then calls Bootstrapper.Initialize before
 * finishing, so constructing one can itself throw.
 */
namespace Loaders.Errors
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class InitializationException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitializationException()
        {
            // Validate finds the provider through the LicenseProvider attribute and throws
            // LicenseException if no valid license is granted.
            LicenseManager.Validate(typeof(InitializationException));
            RuntimeSupport.Bootstrapper.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitializationException(string message) : base(message)
        {
            LicenseManager.Validate(typeof(InitializationException));
            RuntimeSupport.Bootstrapper.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitializationException(string message, Exception innerException) : base(message, innerException)
        {
            LicenseManager.Validate(typeof(InitializationException));
            RuntimeSupport.Bootstrapper.Initialize();
        }
    }
}
