using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuataFen.Tests.Support
{
    /// <summary>
    /// A temporary application data folder (Mono reads XDG_CONFIG_HOME), optionally holding a
    /// licence file and with the licensing client stand-in switched to accept it.
    /// </summary>
    public sealed class Licence : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        public readonly string AppData;

        private Licence(string licenceText, bool accept)
        {
            AppData = Path.Combine(Path.GetTempPath(), "quatafen-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(AppData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            if (licenceText != null)
            {
                Directory.CreateDirectory(Path.Combine(AppData, "quataFen"));
                File.WriteAllText(Path.Combine(AppData, "quataFen", "quataFen.txt"), licenceText);
            }
            Client.LicenseClient.Accept = accept;
        }

        /// <summary>A licence file that the stand-in client accepts: what tests run behind.</summary>
        public static Licence Granted()
        {
            return new Licence("TEST-LICENCE", true);
        }

        public static Licence Folder(string licenceText, bool accept)
        {
            return new Licence(licenceText, accept);
        }

        public void Dispose()
        {
            Client.LicenseClient.Accept = false;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
            Directory.Delete(AppData, true);
        }
    }
}
