/*
 * Gives text-style and line-type properties a drop-down list editor in the property grid.
 * EditValue fills a borderless ListBox, stores the context in a field and shows the list through
 * the editor service. While the list is open, moving the mouse highlights the item under the
 * cursor, and a mouse press applies the choice to the edited object and closes the list. The
 * handlers read editorService, dropDownList and currentContext, so EditValue must set those fields
 * before the list is shown. EditValue returns the value from the base editor, so any change is
 * made directly on the object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuataFen.Objects;
using IServiceProvider = System.IServiceProvider;
using Constants = QuataFen.Objects.Constants;

[LicenseProvider(typeof(Common.LicenseKeyProvider))]
internal class StyleDropDownEditor : UITypeEditor
{
	/// <summary>
	/// Set by each EditValue call and read by ListBox_MouseDown to close the drop-down.
	/// </summary>
	private IWindowsFormsEditorService editorService;

	private ListBox dropDownList;

	/// <summary>
	/// EditValue and GetPaintValueSupported both overwrite this field, and the mouse handlers read
	/// whichever context was stored last.
	/// </summary>
	private ITypeDescriptorContext currentContext;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public StyleDropDownEditor()
	{
		LicenseManager.Validate(typeof(StyleDropDownEditor));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		return UITypeEditorEditStyle.DropDown;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		// With no context, instance or provider, no list is shown and the value goes back through
		// the base editor.
		if (context != null && context.Instance != null && provider != null)
		{
			editorService = (provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService);
			dropDownList = new ListBox();
			dropDownList.BorderStyle = BorderStyle.None;
			dropDownList.MouseDown += ListBox_MouseDown;
			dropDownList.MouseMove += ListBox_MouseMove;
			currentContext = context;
			// Other property types get an empty list, which is still shown.
			if (context.PropertyDescriptor.PropertyType == typeof(sdTextStyle))
			{
				// Resolved like the name converters: from an entity, from the drawing, or from the
				// first element of a multi-selection. Anything else leaves it null, and the Count
				// read throws.
				sdDrawArea sdDrawArea = null;
				if (context.Instance is sdBase)
				{
					sdBase sdBase = context.Instance as sdBase;
					sdDrawArea = sdBase.DrawArea;
				}
				else if (context.Instance is sdDrawArea)
				{
					sdDrawArea = (context.Instance as sdDrawArea);
				}
				else if (context.Instance is object[])
				{
					object[] instances = context.Instance as object[];
					if (instances[0] is sdBase)
					{
						sdDrawArea = (instances[0] as sdBase).DrawArea;
					}
					else if (instances[0] is sdDrawArea)
					{
						sdDrawArea = (instances[0] as sdDrawArea);
					}
				}
				int count = sdDrawArea.TextStyles.FontStyles.Count;
				for (int i = 0; i < count; i++)
				{
					sdTextStyle sdTextStyle = sdDrawArea.TextStyles.FontStyles[i];
					dropDownList.Items.Add(sdTextStyle.Style);
				}
			}
			else if (context.PropertyDescriptor.PropertyType == typeof(sdLineType))
			{
				// Two fixed entries come first, then one entry per EnumLineType value from 0 up to
				// but not including count, shown by enum name. If count were 4, the list would
				// hold 6 items.
				dropDownList.Items.Add(StringTable.StringTable.aml(18700));
				dropDownList.Items.Add(StringTable.StringTable.aml(18718));
				for (int j = 0; j < (int)Constants.EnumLineType.count; j++)
				{
					Constants.EnumLineType enumLineType = (Constants.EnumLineType)j;
					dropDownList.Items.Add(enumLineType.ToString());
				}
			}
			// DropDownControl returns only once the drop-down closes, so the list is disposed
			// after the user has picked an item or dismissed it.
			editorService.DropDownControl(dropDownList);
			dropDownList.Dispose();
		}
		return base.EditValue(context, provider, value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool GetPaintValueSupported(ITypeDescriptorContext context)
	{
		currentContext = context;
		// No preview box is requested for line types or text styles; any other property type asks
		// for one.
		if (context.PropertyDescriptor.PropertyType == typeof(sdLineType))
		{
			return false;
		}
		if (currentContext.PropertyDescriptor.PropertyType == typeof(sdTextStyle))
		{
			return false;
		}
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void PaintValue(PaintValueEventArgs e)
	{
		if (currentContext != null && e.Value is sdLineType)
		{
			System.Drawing.Image image = null;
			e.Graphics.DrawImage(image, 0, 0, 100, e.Bounds.Height);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ListBox_MouseDown(object sender, MouseEventArgs e)
	{
		ListBox listBox = sender as ListBox;
		// MouseMove keeps the selection on the item under the pointer, so a press below the last
		// item finds nothing selected and the list stays open.
		if (listBox.SelectedItem == null)
		{
			return;
		}
		if (currentContext.PropertyDescriptor.PropertyType == typeof(sdLineType))
		{
			sdLineType sdLineType = null;
			// Only a layer's line type is changed here. An entity or a drawing leaves sdLineType
			// null, so nothing is assigned and the drop-down just closes, while any other instance
			// returns with the list still open.
			if (!(currentContext.Instance is sdBase) && !(currentContext.Instance is sdDrawArea))
			{
				if (!(currentContext.Instance is sdLayer))
				{
					return;
				}
				sdLayer sdLayer = currentContext.Instance as sdLayer;
				sdLineType = sdLayer.LineType;
			}
			// If the selected text matches one of the two looked-up labels, the line type switches
			// to by-block or by-layer. Any other entry, such as an enum name, makes no change.
			if (sdLineType != null && listBox.SelectedItem.ToString() == StringTable.StringTable.aml(18736))
			{
				sdLineType.ByLineType = Constants.ByType.ByBlock;
			}
			else if (sdLineType != null && listBox.SelectedItem.ToString() == StringTable.StringTable.aml(18754))
			{
				sdLineType.ByLineType = Constants.ByType.ByLayer;
			}
		}
		else if (currentContext.PropertyDescriptor.PropertyType == typeof(sdTextStyle))
		{
			string text = listBox.SelectedItem.ToString();
			sdText sdText = null;
			sdDrawArea sdDrawArea = null;
			if (currentContext.Instance is sdText)
			{
				sdText = (currentContext.Instance as sdText);
				sdDrawArea = sdText.DrawArea;
				// Choosing the style already in use returns early and leaves the list open.
				if (sdText.FontType.Style == text)
				{
					return;
				}
				// The chosen name is looked up in the same drawing's text-style collection that
				// filled the list.
				sdTextStyle sdTextStyle = sdDrawArea.TextStyles.Find(text);
				// Find's result is assigned unchecked, and the text is then refreshed through
				// RegenStyle.
				sdText.FontType = sdTextStyle;
				sdText.RegenStyle();
			}
			else if (currentContext.Instance is sdDrawArea)
			{
				sdDrawArea = (currentContext.Instance as sdDrawArea);
				if (sdDrawArea.ActiveTextStyle.Style == text)
				{
					return;
				}
				sdTextStyle sdTextStyle2 = sdDrawArea.TextStyles.Find(text);
				// For a drawing, the chosen style becomes the active one, which
				// PropertyValueConverter then displays.
				sdDrawArea.ActiveTextStyle = sdTextStyle2;
			}
			else
			{
				// Other instances, including a multi-selection array, return without closing the
				// list.
				return;
			}
		}
		// Reached after any line-type press and after a text-style change. Closing the drop-down
		// ends the DropDownControl call in EditValue.
		editorService.CloseDropDown();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ListBox_MouseMove(object sender, MouseEventArgs e)
	{
		// Off the items, IndexFromPoint gives ListBox.NoMatches (-1), and assigning that clears
		// the selection.
		int selectedIndex = dropDownList.IndexFromPoint(e.X, e.Y);
		dropDownList.SelectedIndex = selectedIndex;
	}
}
