using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using QuataFen.Objects;
using QuataFen.Objects.Interface;

/// <summary>
/// Shows colour properties as text, chosen by instance type and by the property's display name.
/// </summary>
[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class ColorNameConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		try
		{
			// sdDimBase is checked before sdBase, so dimension objects never reach the plain line
			// colour branch.
			if (context.Instance is sdDimBase)
			{
				sdDimBase sdDimBase = context.Instance as sdDimBase;
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18772))
				{
					return sdDimBase.DimLineColor.vaakBusX6();
				}
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18800))
				{
					// If a dimension does not implement IDimExtension, the cast gives null and the
					// catch falls back to base conversion.
					IDimExtension dimExtension = context.Instance as IDimExtension;
					return dimExtension.ExtLineColor.vaakBusX6();
				}
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18828))
				{
					return sdDimBase.TextFillColor.vaakBusX6();
				}
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18858))
				{
					return sdDimBase.TextColor.vaakBusX6();
				}
			}
			else if (context.Instance is sdBase)
			{
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18880))
				{
					sdBase sdBase = context.Instance as sdBase;
					return sdBase.LineColor.vaakBusX6();
				}
			}
			else
			{
				if (context.Instance is sdLayer)
				{
					// Layers show the name of the RGB colour, not the vaakBusX6 text the other
					// branches use.
					return (context.Instance as sdLayer).LineColor.RGBColor.Name;
				}
				if (context.Instance is sdDrawArea)
				{
					sdDrawArea sdDrawArea = context.Instance as sdDrawArea;
					return sdDrawArea.ActiveLineColor.vaakBusX6();
				}
				if (context.Instance is ColorEditors.ColorHolder)
				{
					ColorEditors.ColorHolder colorHolder = context.Instance as ColorEditors.ColorHolder;
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18902))
					{
						return colorHolder.GetDimLineColor().vaakBusX6();
					}
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18930))
					{
						return colorHolder.GetExtLineColor().vaakBusX6();
					}
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18958))
					{
						return colorHolder.GetTextFillColor().vaakBusX6();
					}
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18988))
					{
						return colorHolder.GetTextColor().vaakBusX6();
					}
				}
			}
		}
		catch (Exception)
		{
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ColorNameConverter()
	{
		LicenseManager.Validate(typeof(ColorNameConverter));
	}
}
