using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.Objects;

/// <summary>
/// Lists dimension style names. It resolves the drawing only from a drawing object or the drawing
/// itself, or from the first of a multi-selection of them.
/// </summary>
[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class DimStyleNameConverter : TypeConverter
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
		int count = drawArea.DimStyles.DimStyleList.Count;
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
		{
			sdDimStyle sdDimStyle = drawArea.DimStyles.DimStyleList[i];
			names[i] = sdDimStyle.Name;
		}
		return new TypeConverter.StandardValuesCollection(names);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public DimStyleNameConverter()
	{
		LicenseManager.Validate(typeof(DimStyleNameConverter));
	}
}
