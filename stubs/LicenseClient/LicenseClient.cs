// Stand-in for the outside licensing client (Client.LicenseClient), which can't be had here.
// Only the members that 001_Activator and Common.LicenseKeyProvider call. It refuses every
// licence unless a test's own call has set Accept.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Client
{
    public class LicenseClient
    {
        /// <summary>Set only by a test's own call; nothing that ships sets it.</summary>
        public static bool Accept;

        public string GetHardwareID()
        {
            return Hash(Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion);
        }

        public string Invalidate()
        {
            return Hash("invalidate|" + GetHardwareID()).Substring(0, 16);
        }

        public bool LoadLicence(string licence)
        {
            return Accept && !string.IsNullOrEmpty(licence);
        }

        public bool ReactivateLicense(string code)
        {
            return Accept && !string.IsNullOrEmpty(code);
        }

        private static string Hash(string text)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] digest = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return BitConverter.ToString(digest).Replace("-", "");
            }
        }
    }
}
