/*
 * Empty class whose construction only validates its license with LicenseManager.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;

namespace Placeholders
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal class Placeholder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Placeholder()
		{
			LicenseManager.Validate(typeof(Placeholder));
		}
	}
}
