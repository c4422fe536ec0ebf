/*
 * Constructing this component succeeds only when the provider named in its attribute grants a
 * license.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;

namespace Licensing
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal class LicensedComponent
	{
		internal string statusText;

		internal bool isEnabled;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LicensedComponent()
		{
			// Throws LicenseException when no license is granted, so construction stops before
			// statusText is set.
			LicenseManager.Validate(typeof(LicensedComponent));
			statusText = "";
		}
	}
}
