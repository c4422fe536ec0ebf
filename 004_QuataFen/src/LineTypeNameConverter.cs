/*
 * Supplies the drop-down of line-type names for the drawing that owns the edited object, a layer
 * style, or the drawing itself. The drawing is resolved the same way as for layers and blocks. Two
 * fixed entries from the string table head the list, followed by each line type in the drawing's
 * list in index order.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.Objects;

[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class LineTypeNameConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		// Null for unhandled instances, which makes the Count read below throw.
		sdDrawArea drawArea = null;
		if (context.Instance is sdBase)
		{
			sdBase baseObject = context.Instance as sdBase;
			drawArea = baseObject.DrawArea;
		}
		else if (context.Instance is LayerStyling.LayerStyle)
		{
			LayerStyling.LayerStyle layerStyle = context.Instance as LayerStyling.LayerStyle;
			drawArea = layerStyle.DrawArea;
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
			else if (instances[0] is LayerStyling.LayerStyle)
			{
				LayerStyling.LayerStyle firstLayerStyle = instances[0] as LayerStyling.LayerStyle;
				drawArea = firstLayerStyle.DrawArea;
			}
			else if (instances[0] is sdDrawArea)
			{
				drawArea = (instances[0] as sdDrawArea);
			}
		}
		int count = drawArea.LineTypes.LineTypeList.Count;
		// Two extra slots hold the fixed entries. With 5 line types the array has 7 elements: the
		// fixed ones at 0 and 1 and the line types at 2 to 6.
		string[] names = new string[count + 2];
		int index = 0;
		names[index++] = StringTable.StringTable.aml(18610);
		names[index++] = StringTable.StringTable.aml(18628);
		for (int i = 0; i < count; i++)
		{
			sdLineType sdLineType = drawArea.LineTypes.LineTypeList[i];
			names[index++] = sdLineType.Name;
		}
		return new TypeConverter.StandardValuesCollection(names);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LineTypeNameConverter()
	{
		// LicenseManager.Validate throws LicenseException without a valid license.
		LicenseManager.Validate(typeof(LineTypeNameConverter));
	}
}
