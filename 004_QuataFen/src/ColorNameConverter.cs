/*
 * Turns a colour property of the edited object into the text the property grid shows. ConvertTo
 * branches on the object's type first. For dimensions and colour holders it then matches the
 * property's display name against looked-up strings to choose which of several colours to name.
 * Any exception inside that lookup is swallowed, and anything unmatched falls back to the base
 * TypeConverter conversion.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using QuataFen.Objects;
using QuataFen.Objects.Interface;

[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class ColorNameConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		try
		{
			// Checked before the general sdBase branch, so an instance that is both takes this
			// branch and never reaches the line-colour branch below.
			if (context.Instance is sdDimBase)
			{
				sdDimBase sdDimBase = context.Instance as sdDimBase;
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18772))
				{
					return sdDimBase.DimLineColor.GetDisplayName();
				}
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18800))
				{
					// The extension-line colour is read through IDimExtension. An sdDimBase that
					// does not implement it gives null here, the access throws, and the catch
					// sends control to the base conversion.
					IDimExtension dimExtension = context.Instance as IDimExtension;
					return dimExtension.ExtLineColor.GetDisplayName();
				}
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18828))
				{
					return sdDimBase.TextFillColor.GetDisplayName();
				}
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18858))
				{
					return sdDimBase.TextColor.GetDisplayName();
				}
			}
			else if (context.Instance is sdBase)
			{
				if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18880))
				{
					sdBase sdBase = context.Instance as sdBase;
					return sdBase.LineColor.GetDisplayName();
				}
			}
			else
			{
				if (context.Instance is sdLayer)
				{
					// Layers show the name of the RGB colour, not the GetDisplayName text the other
					// branches use.
					return (context.Instance as sdLayer).LineColor.RGBColor.Name;
				}
				if (context.Instance is sdDrawArea)
				{
					sdDrawArea sdDrawArea = context.Instance as sdDrawArea;
					return sdDrawArea.ActiveLineColor.GetDisplayName();
				}
				// Colour holders expose their colours through getter methods rather than
				// properties, chosen by display-name matching like the dimension branch.
				if (context.Instance is ColorEditors.ColorHolder)
				{
					ColorEditors.ColorHolder colorHolder = context.Instance as ColorEditors.ColorHolder;
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18902))
					{
						return colorHolder.GetDimLineColor().GetDisplayName();
					}
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18930))
					{
						return colorHolder.GetExtLineColor().GetDisplayName();
					}
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18958))
					{
						return colorHolder.GetTextFillColor().GetDisplayName();
					}
					if (context.PropertyDescriptor.DisplayName == StringTable.StringTable.aml(18988))
					{
						return colorHolder.GetTextColor().GetDisplayName();
					}
				}
			}
		}
		catch (Exception)
		{
		}
		// Reached when no branch matched or an exception was swallowed, for example from a null
		// PropertyDescriptor or a null colour.
		return base.ConvertTo(context, culture, value, destinationType);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ColorNameConverter()
	{
		LicenseManager.Validate(typeof(ColorNameConverter));
	}
}
