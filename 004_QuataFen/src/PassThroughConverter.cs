/*
 * Converts exactly as the base TypeConverter does. A property can name it to get the default
 * conversion, while its constructor still requires a valid license.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class PassThroughConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		return base.ConvertTo(context, culture, value, destinationType);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public PassThroughConverter()
	{
		LicenseManager.Validate(typeof(PassThroughConverter));
	}
}
