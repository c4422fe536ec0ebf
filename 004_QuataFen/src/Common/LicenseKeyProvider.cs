using System;
using System.ComponentModel;
using System.IO;

namespace Common
{
    /// <summary>
    /// Grants a licence to the library's classes only when the licence saved in the user's
    /// application data folder (quataFen.txt from the activation tool, or quatafen.license from
    /// the installer) is validated by the licensing client.
    /// </summary>
    public class LicenseKeyProvider : LicenseProvider
    {
        private static readonly string[] LicenseFiles = { "quataFen.txt", "quatafen.license" };

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "quataFen");
            Client.LicenseClient client = new Client.LicenseClient();
            foreach (string name in LicenseFiles)
            {
                string file = Path.Combine(folder, name);
                if (File.Exists(file) && client.LoadLicence(File.ReadAllText(file)))
                {
                    return new KeyLicense(file);
                }
            }
            if (allowExceptions)
            {
                throw new LicenseException(type, instance, "No valid QuataFen licence was found in " + folder + ".");
            }
            return null;
        }

        private class KeyLicense : License
        {
            private readonly string key;

            public KeyLicense(string key)
            {
                this.key = key;
            }

            public override string LicenseKey
            {
                get { return key; }
            }

            public override void Dispose()
            {
            }
        }
    }
}
