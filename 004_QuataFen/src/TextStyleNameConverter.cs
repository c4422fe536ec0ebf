/*
 * Supplies the property grid's drop-down with the Style name of each text style in the owning
 * drawing, in list order. GetStandardValues resolves the drawing from an entity, from the drawing
 * itself, or from the first element of a multi-selection array. It then copies each name into an
 * array sized from the list's count, and GetStandardValuesSupported enables the drop-down.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.Objects;

/// <summary>
/// Lists text style names. Unlike the block and layer converters, it handles no layer style.
/// </summary>
[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class TextStyleNameConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		sdDrawArea drawArea = null;
		if (context.Instance is sdBase)
		{
			sdBase baseObject = context.Instance as sdBase;
			drawArea = baseObject.DrawArea;
		}
		else if (context.Instance is sdDrawArea)
		{
			drawArea = (context.Instance as sdDrawArea);
		}
		else if (context.Instance is object[])
		{
			object[] instances = context.Instance as object[];
			if (instances[0] is sdBase)
			{
				sdBase firstObject = instances[0] as sdBase;
				drawArea = firstObject.DrawArea;
			}
			else if (instances[0] is sdDrawArea)
			{
				drawArea = (instances[0] as sdDrawArea);
			}
		}
		// Any other instance leaves drawArea null and throws here.
		int count = drawArea.TextStyles.FontStyles.Count;
		// One slot per style, so an empty style list gives an empty drop-down rather than an
		// error.
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
		{
			sdTextStyle sdTextStyle = drawArea.TextStyles.FontStyles[i];
			names[i] = sdTextStyle.Style;
		}
		return new TypeConverter.StandardValuesCollection(names);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TextStyleNameConverter()
	{
		// LicenseManager.Validate throws LicenseException when no valid license is granted.
		LicenseManager.Validate(typeof(TextStyleNameConverter));
	}
}
