using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.Objects;

/// <summary>
/// Lists the names of the drawing's bitmap fonts. Only a drawing object or a drawing itself can
/// give the drawing.
/// </summary>
[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class BitTextStyleNameConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		sdDrawArea drawArea = null;
		if (context.Instance is sdBase)
		{
			sdBase baseObject = context.Instance as sdBase;
			drawArea = baseObject.fc;
		}
		else if (context.Instance is sdDrawArea)
		{
			drawArea = (context.Instance as sdDrawArea);
		}
		// Any other instance leaves drawArea null and throws here, including a multi-selection
		// array.
		int count = drawArea.FontBitmapList.FontStyles.Count;
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
		{
			sdBitTextStyle sdBitTextStyle = drawArea.FontBitmapList.FontStyles[i];
			names[i] = sdBitTextStyle.Style;
		}
		return new TypeConverter.StandardValuesCollection(names);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public BitTextStyleNameConverter()
	{
		LicenseManager.Validate(typeof(BitTextStyleNameConverter));
	}
}
