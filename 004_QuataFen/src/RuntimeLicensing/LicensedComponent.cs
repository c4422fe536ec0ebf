/*
 * Gates construction behind .NET licensing through the provider named in the attribute; static
 * setup initializes runtime support, then fills three shared texts from a string table by numeric
 * key.
 */
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace RuntimeLicensing
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class LicensedComponent
    {
        public static string FirstText;
        public static  string SecondText;
        public static  string ThirdText;
        [MethodImpl(MethodImplOptions.NoInlining)] public LicensedComponent()
        {
            // Validate throws LicenseException when no license is granted, so unlicensed
            // construction never reaches Initialize.
            System.ComponentModel.LicenseManager.Validate(typeof(LicensedComponent));
            RuntimeSupport.Bootstrapper.Initialize();
        }
        [MethodImpl(MethodImplOptions.NoInlining)] static LicensedComponent()
        {
            RuntimeSupport.Bootstrapper.Initialize();
            FirstText = StringTable.StringTable.GetString(18374);
            SecondText = StringTable.StringTable.GetString(18380);
            ThirdText = StringTable.StringTable.GetString(18386);
        }
    }
}
