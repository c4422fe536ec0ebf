using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace QuataFen.Professional.Properties
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings()
        {
            LicenseManager.Validate(typeof(Settings));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Settings()
        {
            Settings.defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());
        }

        public static Settings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Settings.defaultInstance;
            }
        }
    }
}
