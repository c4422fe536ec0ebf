/*
 * Produces the display text for line-type, dimension-style, layer, text-style and 3D-point
 * properties, branching on the property's declared type. Each branch reads the current setting
 * from the edited object or its drawing rather than from the value argument. Properties of any
 * other type get the base conversion.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using Constants = QuataFen.Objects.Constants;

[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class PropertyValueConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		if (context.PropertyDescriptor.PropertyType == typeof(sdLineType))
		{
			sdLineType sdLineType = null;
			// An entity gives its own line type, a drawing its active one, and a layer its layer
			// line type. Any other instance, including a multi-selection array, shows null.
			if (context.Instance is sdBase)
			{
				sdBase sdBase = context.Instance as sdBase;
				sdLineType = sdBase.EntityLineType;
			}
			else if (context.Instance is sdDrawArea)
			{
				sdDrawArea sdDrawArea = context.Instance as sdDrawArea;
				sdLineType = sdDrawArea.ActiveLineType;
			}
			else
			{
				if (!(context.Instance is sdLayer))
				{
					return null;
				}
				sdLayer sdLayer = context.Instance as sdLayer;
				sdLineType = sdLayer.LineType;
			}
			string result = "";
			// By-block and by-layer line types show fixed labels. Only a line type set to neither
			// shows its own Name.
			if (sdLineType.ByLineType == Constants.ByType.ByBlock)
			{
				result = StringTable.StringTable.aml(18646);
			}
			else if (sdLineType.ByLineType == Constants.ByType.ByLayer)
			{
				result = StringTable.StringTable.aml(18664);
			}
			else
			{
				result = sdLineType.Name;
			}
			return result;
		}
		if (context.PropertyDescriptor.PropertyType == typeof(sdDimStyle))
		{
			string result = "";
			// Only a drawing shows its active dimension style. Entities and any other instance
			// show an empty string.
			if (!(context.Instance is sdBase) && context.Instance is sdDrawArea)
			{
				sdDrawArea drawArea = context.Instance as sdDrawArea;
				result = drawArea.ActiveDimStyle.Name;
			}
			return result;
		}
		if (context.PropertyDescriptor.PropertyType == typeof(sdLayer))
		{
			string result = "";
			// As with dimension styles, only a drawing's active layer is named; every other
			// instance shows an empty string.
			if (!(context.Instance is sdBase) && context.Instance is sdDrawArea)
			{
				sdDrawArea drawArea = context.Instance as sdDrawArea;
				result = drawArea.ActiveLayer.Name;
			}
			return result;
		}
		if (context.PropertyDescriptor.PropertyType == typeof(sdTextStyle))
		{
			sdTextStyle sdTextStyle = null;
			if (context.Instance is sdBase)
			{
				sdText sdText = context.Instance as sdText;
				sdTextStyle = sdText.FontType;
			}
			else
			{
				if (!(context.Instance is sdDrawArea))
				{
					return "";
				}
				sdDrawArea drawArea = context.Instance as sdDrawArea;
				sdTextStyle = drawArea.ActiveTextStyle;
			}
			// A missing style, whether on the text or as the drawing's active style, shows as an
			// empty string.
			if (sdTextStyle == null)
			{
				return "";
			}
			return sdTextStyle.Style;
		}
		else
		{
			if (context.PropertyDescriptor.PropertyType == typeof(Point3D))
			{
				// Every 3D point property shows the same fixed string, whatever its coordinates.
				return StringTable.StringTable.aml(18682);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public PropertyValueConverter()
	{
		// LicenseManager.Validate throws LicenseException without a valid license.
		LicenseManager.Validate(typeof(PropertyValueConverter));
	}
}
