/*
 * Checks that a licensed class from the library refuses to be built without an accepted licence
 * and is built once one is available. Licence.Folder and Licence.Granted set up the licence state
 * for each using block, and the component is created through reflection every time.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class LicenceTests
    {
        private static object CreateLicensedComponent()
        {
            // The type is looked up by name in the assembly holding LicenseKeyProvider and built
            // with a non-public constructor allowed.
            Type type = typeof(Common.LicenseKeyProvider).Assembly.GetType("Licensing.LicensedComponent");
            try
            {
                return System.Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                // Constructor exceptions arrive wrapped in TargetInvocationException; rethrowing
                // the inner one lets Assert.Throws see the LicenseException itself.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// The rows are: no licence though the client would accept, a licence the client refuses,
        /// and an empty licence the client would accept; each must fail.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("SOME-LICENCE", false)]
        [InlineData("", true)]
        public void LibraryClassRefusesWithoutAValidLicence(string licence, bool clientAccepts)
        {
            using (Licence.Folder(licence, clientAccepts))
            {
                Assert.Throws<LicenseException>(() => CreateLicensedComponent());
            }
        }

        [Fact]
        public void LibraryClassIsCreatedWhenTheClientAcceptsTheSavedLicence()
        {
            using (Licence.Granted())
            {
                Assert.NotNull(CreateLicensedComponent());
            }
        }

        [Fact]
        public void TheInstallersLicenceFileIsReadToo()
        {
            using (Licence folder = Licence.Folder(null, true))
            {
                // This is the path where the installer puts its copy, and with an accepting client
                // that file alone is enough.
                Directory.CreateDirectory(Path.Combine(folder.AppData, "quataFen"));
                File.WriteAllText(Path.Combine(folder.AppData, "quataFen", "quatafen.license"), "INSTALLED");
                Assert.NotNull(CreateLicensedComponent());
            }
        }
    }
}
