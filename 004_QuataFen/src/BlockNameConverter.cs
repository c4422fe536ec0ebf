/*
 * Supplies a property grid's drop-down with the name of every block in the drawing that owns the
 * edited object, a layer style, or the drawing itself. GetStandardValues first finds that drawing
 * from the edited instance, then copies each block name out of the block table, and
 * GetStandardValuesSupported turns the list on. A multi-selection arrives as an object array, and
 * only its first element is consulted.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.Objects;

[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class BlockNameConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		// Stays null when the instance is none of the handled types, so the Count read below
		// throws NullReferenceException. An empty object array throws IndexOutOfRangeException at
		// instances[0].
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
		int count = drawArea.Blocks.BlockTable.Count;
		// index fills the array in step with the foreach over Values. With three blocks it runs 0
		// to 2 and ends at 3, equal to count, and the names follow the order Values enumerates
		// them.
		int index = 0;
		string[] names = new string[count];
		foreach (sdBlock current in drawArea.Blocks.BlockTable.Values)
		{
			names[index++] = current.BlockName;
		}
		return new TypeConverter.StandardValuesCollection(names);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public BlockNameConverter()
	{
		// LicenseManager.Validate throws LicenseException when no valid license is granted, so the
		// converter cannot be built without one.
		LicenseManager.Validate(typeof(BlockNameConverter));
	}
}
