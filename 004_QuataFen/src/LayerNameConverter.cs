/*
 * Fills a property grid's drop-down with the name of every layer in the drawing that owns the
 * edited object, a layer style, or the drawing itself. GetStandardValues resolves the drawing,
 * then copies the names out of the layer collection's Values, and GetStandardValuesSupported
 * enables the list. For a multi-selection only the first array element is consulted.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.Objects;

[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class LayerNameConverter : TypeConverter
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		// Left null for any other instance, so reading Layers below throws NullReferenceException.
		// An empty object array throws IndexOutOfRangeException at instances[0].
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
		int count = drawArea.Layers.Layers.Count;
		// index fills the array in step with the foreach over Values. With four layers it runs 0
		// to 3 and ends at 4, equal to count.
		int index = 0;
		string[] names = new string[count];
		foreach (sdLayer sdLayer in drawArea.Layers.Layers.Values)
		{
			names[index++] = sdLayer.Name;
		}
		return new TypeConverter.StandardValuesCollection(names);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LayerNameConverter()
	{
		// LicenseManager.Validate throws LicenseException when no valid license is granted, so the
		// converter cannot be built without one.
		LicenseManager.Validate(typeof(LayerNameConverter));
	}
}
