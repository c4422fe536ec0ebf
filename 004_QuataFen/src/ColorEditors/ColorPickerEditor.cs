/*
 * Provides a property-grid editor that drops down a list of colour swatches and paints the current
 * colour beside the property. It works for drawing entities, layers, draw areas, colour holders
 * and multi-selections. EditValue builds the swatch list from the edited instance, stores the
 * editor service and context in fields, and blocks in DropDownControl until a mouse handler closes
 * the drop-down. A click on an ordinary row goes through ApplyColorIndex, which turns the row into
 * a by-block, by-layer or palette setting. A click on the last row opens FormColor, whose result
 * goes to ApplyTrueColor or ApplyColorIndex. Both write straight into the colour objects of each
 * selected instance, picking the target by the property's display name, so the value returned to
 * the grid does not carry the change.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuataFen.Objects;
using QuataFen.Objects.Misc;
using QuataFen.Objects.cForm;
using Objects = QuataFen.Objects;
using Constants = QuataFen.Objects.Constants;

namespace ColorEditors
{
    /// <summary>
    /// Licensed drop-down editor; the fields below are filled by EditValue and read by the mouse
    /// handlers while the drop-down is open.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    class ColorPickerEditor : UITypeEditor
    {
        /// <summary>
        /// Set on each EditValue call and used by the mouse handler to close the drop-down before
        /// applying a colour or opening the dialog.
        /// </summary>
        private IWindowsFormsEditorService editorService;
        private ComboBox comboBox;
        private ListBox listBox;
        private ColorDialog colorDialog;
        /// <summary>
        /// Swatch colours chosen per instance kind in EditValue and handed to the swatch list's
        /// constructor; it stays null when a multi-selection's first element is neither an entity
        /// nor a layer.
        /// </summary>
        private System.Drawing.Color[] colors = null;
        private ColorSwatchControls.ColorSwatchListBox swatchList;
        /// <summary>
        /// Context of the edit in progress; the handlers read its Instance and
        /// PropertyDescriptor.DisplayName, so it must be set before the drop-down is shown.
        /// </summary>
        private ITypeDescriptorContext editContext = null;
        public ColorPickerEditor()
        {
            // Validation throws a LicenseException when the provider grants no licence, so the
            // grid cannot create the editor.
            LicenseManager.Validate(typeof(ColorPickerEditor));
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown makes the grid show an arrow button and call EditValue when it is pressed.
            return UITypeEditorEditStyle.DropDown;
        }
        /// <summary>
        /// White when there is no draw area or its top background colour is black, otherwise black,
        /// so the contrast swatch stays visible against the drawing background.
        /// </summary>
        private Color GetContrastColor(sdDrawArea drawArea)
        {
            if (drawArea == null) { return Color.White; }
            if (drawArea.BackgroundColor.TopColor == Color.Black) { return Color.White; }
            return Color.Black;
        }
        /// <summary>
        /// Runs only when a context, an instance and a provider are all present; otherwise it just
        /// returns the incoming value.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                // Both fields are kept for the mouse handlers, which run later while
                // DropDownControl is blocking.
                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService)); editContext = context;
                Color contrast;
                if (context.Instance is sdBase)
                {
                    // Entities get black, white, palette colours 1 to 6 of their document, the
                    // contrast colour and coral.
                    sdBase entity = context.Instance as sdBase; contrast = GetContrastColor(entity.OwnerArea); colors = new Color[] { Color.Black, Color.White, PaletteColors.GetColor(1, entity.Document), PaletteColors.GetColor(2, entity.Document), PaletteColors.GetColor(3, entity.Document), PaletteColors.GetColor(4, entity.Document), PaletteColors.GetColor(5, entity.Document), PaletteColors.GetColor(6, entity.Document), contrast, Color.Coral };
                }
                else if (context.Instance is sdLayer)
                {
                    // Layers get four fixed colours plus the contrast colour and coral, with no
                    // palette entries.
                    sdLayer layer = context.Instance as sdLayer; contrast = GetContrastColor(layer.Owner.DrawArea); colors = new Color[] { Color.Red, Color.Blue, Color.Green, Color.Yellow, contrast, Color.Coral };
                }
                else if (context.Instance is sdDrawArea)
                {
                    sdDrawArea drawArea = context.Instance as sdDrawArea;
                    contrast = GetContrastColor(drawArea);
                    // The second swatch is the draw area's active line colour rather than white.
                    colors = new Color[] { Color.Black, drawArea.ActiveLineColor.RGBColor, PaletteColors.GetColor(1, drawArea), PaletteColors.GetColor(2, drawArea), PaletteColors.GetColor(3, drawArea), PaletteColors.GetColor(4, drawArea), PaletteColors.GetColor(5, drawArea), PaletteColors.GetColor(6, drawArea), contrast, Color.Coral };
                }
                else if (context.Instance is ColorHolder)
                {
                    ColorHolder holder = context.Instance as ColorHolder;
                    contrast = GetContrastColor(holder.DrawArea);
                    colors = new Color[] { Color.Black, Color.White, PaletteColors.GetColor(1, holder.DrawArea), PaletteColors.GetColor(2, holder.DrawArea), PaletteColors.GetColor(3, holder.DrawArea), PaletteColors.GetColor(4, holder.DrawArea), PaletteColors.GetColor(5, holder.DrawArea), PaletteColors.GetColor(6, holder.DrawArea), contrast, Color.Coral };
                }
                else if (context.Instance is object[])
                {
                    // A multi-selection arrives as an array; only the first element decides the
                    // swatches.
                    object[] instances = (object[])context.Instance;
                    // For a multi-selection the second swatch is the first entity's owner-layer
                    // line colour, followed by four fixed colours.
                    if (instances[0] is sdBase)
                    {
                        sdBase first = instances[0] as sdBase;
                        contrast = GetContrastColor(first.OwnerArea);
                        colors = new Color[] { Color.Black, first.OwnerLayer.LineColor.RGBColor, Color.Red, Color.Blue, Color.Green, Color.Yellow, contrast, Color.Coral };
                    }
                    else if (instances[0] is sdLayer)
                    {
                        sdLayer first = instances[0] as sdLayer; contrast = GetContrastColor(first.Owner.DrawArea); colors = new Color[] { Color.Red, Color.Blue, Color.Green, Color.Yellow, contrast, Color.Coral };
                    }
                }
                // A new list is made for every edit and disposed once the drop-down closes, so the
                // mouse handlers always act on the list currently shown.
                swatchList = new ColorSwatchControls.ColorSwatchListBox(colors);
                swatchList.AddDefaultStyles();
                swatchList.Location = new Point(50, 100);
                swatchList.Size = new Size(50, 140);
                swatchList.MouseDown += new MouseEventHandler(this.OnSwatchMouseDown);
                swatchList.MouseMove += new MouseEventHandler(this.OnSwatchMouseMove);
                // Only these three kinds get the two leading rows; the click handler shifts the
                // rows of every other kind by 2 to match.
                if (context.Instance is sdBase || context.Instance is sdDrawArea || context.Instance is ColorHolder)
                {
                    swatchList.Items.Add(StringTable.StringTable.GetString(19010));
                    swatchList.Items.Add(StringTable.StringTable.GetString(19028));
                }
                swatchList.Items.Add(StringTable.StringTable.GetString(19046));
                swatchList.Items.Add(StringTable.StringTable.GetString(19056));
                swatchList.Items.Add(StringTable.StringTable.GetString(19072));
                swatchList.Items.Add(StringTable.StringTable.GetString(19086));
                swatchList.Items.Add(StringTable.StringTable.GetString(19098));
                swatchList.Items.Add(StringTable.StringTable.GetString(19110));
                swatchList.Items.Add(StringTable.StringTable.GetString(19128));
                swatchList.Items.Add(StringTable.StringTable.GetString(19142));
                // Blocks until OnSwatchMouseDown calls CloseDropDown, or until the user dismisses
                // the drop-down without choosing.
                editorService.DropDownControl(swatchList);
                swatchList.Dispose();
            }
            // UITypeEditor's base returns the incoming value unchanged; the chosen colour has
            // already been written onto the instances by the handlers.
            return base.EditValue(context, provider, value);
        }
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Fills the preview box with the colour read back from the instance; a multi-selection
        /// shows only its first element's colour.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            Color color = new Color();
            if (e.Context.Instance is object[])
            {
                object[] instances = (object[])e.Context.Instance;
                // The property's display name selects which colour of the instance is read.
                color = ColorPickerEditor.GetPropertyColor(instances[0], e.Context.PropertyDescriptor.DisplayName);
            }
            else
            {
                color = GetPropertyColor(e.Context.Instance, e.Context.PropertyDescriptor.DisplayName);
            }
            // The brush is disposed straight after the fill by the using block.
            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            base.PaintValue(e);
        }
        /// <summary>
        /// Turns a click into a row index and applies it; the last row opens the full colour dialog
        /// instead of applying a swatch.
        /// </summary>
        private void OnSwatchMouseDown(object sender, MouseEventArgs e)
        {
            int index = swatchList.IndexFromPoint(e.X, e.Y);
            swatchList.SelectedIndex = index;
            // A click below the last item gives -1, which clears the selection and applies
            // nothing.
            if (index == -1) { return; }
            // The last row opens the colour dialog, for example row 9 of the ten rows an entity
            // gets, or row 7 of the eight rows a layer gets.
            if (index == (swatchList.Items.Count - 1))
            {
                // Null for every kind other than an entity, in which case the dialog opens without
                // a preselected colour.
                sdBase entity = editContext.Instance as sdBase;
                // The drop-down is closed first so the modal dialog is not shown on top of it.
                editorService.CloseDropDown();
                // The dialog gets the instance's draw area, or null for a multi-selection, since
                // GetDrawArea handles no arrays.
                FormColor colorForm = new FormColor(GetDrawArea(editContext.Instance));
                if (entity != null)
                {
                    colorForm.SelectColor(entity.LineColor.ColorIndex);
                }
                // A cancelled dialog leaves every colour untouched.
                if (colorForm.ShowDialog() == DialogResult.OK)
                {
                    // A true colour is written as RGB; otherwise the dialog's palette choice goes
                    // through the row mapping of ApplyColorIndex.
                    if (colorForm.IsTrueColor())
                    {
                        if (editContext.Instance is object[])
                        {
                            object[] instances = editContext.Instance as object[];
                            int n;
                            for (n = 0; n < instances.Length; n++)
                            {
                                ApplyTrueColor(editContext.PropertyDescriptor.DisplayName, instances[n], index, colorForm.selectedRGBColor);
                            }
                        }
                        else
                        {
                            ApplyTrueColor(editContext.PropertyDescriptor.DisplayName, editContext.Instance, index, colorForm.selectedRGBColor);
                        }
                    }
                    else
                    {
                        // ApplyColorIndex takes a row, and row n + 1 is palette colour n.
                        if (editContext.Instance is object[])
                        {
                            object[] instances = editContext.Instance as object[];
                            int n;
                            for (n = 0; n < instances.Length; n++)
                            {
                                ApplyColorIndex(editContext.PropertyDescriptor.DisplayName, instances[n], colorForm.selectedColorIndex + 1);
                            }
                        }
                        else
                        {
                            ApplyColorIndex(editContext.PropertyDescriptor.DisplayName, editContext.Instance, colorForm.selectedColorIndex + 1);
                        }
                    }
                }
            }
            else
            {
                // Layers and arrays have no by-block and by-layer rows, so their rows are moved
                // past those two.
                if (!(editContext.Instance is sdBase || editContext.Instance is sdDrawArea || editContext.Instance is ColorHolder))
                {
                    // Example: a layer's first row, index 0, becomes 2, which ApplyColorIndex maps
                    // to colour index 1, the same as an entity's row 2.
                    index += 2;
                }
                if (editContext.Instance is object[])
                {
                    object[] instances = editContext.Instance as object[];
                    int n;
                    for (n = 0; n < instances.Length; n++)
                    {
                        // The row index is passed on, and ApplyColorIndex converts it to a
                        // colour index.
                        ApplyColorIndex(editContext.PropertyDescriptor.DisplayName, instances[n], index);
                    }
                }
                else
                {
                    // Each call also refreshes the entity's area or the holder's colours,
                    // depending on the instance kind.
                    ApplyColorIndex(editContext.PropertyDescriptor.DisplayName, editContext.Instance, index);
                }
                // Closing the drop-down releases the DropDownControl call in EditValue, which then
                // disposes the list.
                editorService.CloseDropDown();
            }
        }
        /// <summary>
        /// Moves the selection with the pointer so the row under the mouse is highlighted before a
        /// click.
        /// </summary>
        private void OnSwatchMouseMove(object sender, MouseEventArgs e)
        {
            int index = swatchList.IndexFromPoint(e.X, e.Y);
            swatchList.SelectedIndex = index;
        }
        /// <summary>
        /// Static so PaintValue can call it without the open drop-down state; the display name
        /// picks the entity colour, and dimension colours are read only when the entity is a
        /// dimension.
        /// </summary>
        public static Color GetPropertyColor(object instance, string propertyName)
        {
            try
            {
                // The default is black, which is what an entity shows when the name matches no
                // branch and what any unhandled kind shows, such as a colour holder.
                Color color = Color.FromArgb(0, 0, 0);
                if (instance is sdBase)
                {
                    if (propertyName == StringTable.StringTable.GetString(19174))
                    {
                        sdBase entity = instance as sdBase;
                        color = entity.LineColor.RGBColor;
                    }
                    else if (propertyName == StringTable.StringTable.GetString(19196))
                    {
                        if (instance is sdDimBase)
                        {
                            sdDimBase dim = instance as sdDimBase;
                            color = dim.DimLineColor.RGBColor;
                        }
                    }
                    else if (propertyName == StringTable.StringTable.GetString(19224))
                    {
                        if (instance is sdDimBase)
                        {
                            // The extension-line colour is read through the interface, cast from
                            // an instance already known to be a dimension.
                            Objects.Interface.IDimExtension extension = instance as Objects.Interface.IDimExtension;
                            color = extension.ExtLineColor.RGBColor;
                        }
                    }
                    else if (propertyName == StringTable.StringTable.GetString(19252))
                    {
                        if (instance is sdDimBase)
                        {
                            sdDimBase dim = instance as sdDimBase;
                            color = dim.TextFillColor.RGBColor;
                        }
                    }
                    else if (propertyName == StringTable.StringTable.GetString(19282))
                    {
                        if (instance is sdDimBase)
                        {
                            sdDimBase dim = instance as sdDimBase;
                            color = dim.TextColor.RGBColor;
                        }
                    }
                }
                else if (instance is sdLayer)
                {
                    sdLayer layer = instance as sdLayer;
                    color = layer.LineColor.RGBColor;
                }
                else if (instance is sdDrawArea)
                {
                    sdDrawArea drawArea = instance as sdDrawArea;
                    color = drawArea.ActiveLineColor.RGBColor;
                }
                // Any exception raised while reading the colour skips this return and falls
                // through to red.
                return color;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return Color.Red;
        }
        /// <summary>
        /// Finds the drawing that owns the instance: an entity's document, a layer owner's draw
        /// area, the draw area itself, or a holder's draw area.
        /// </summary>
        public sdDrawArea GetDrawArea(object instance)
        {
            if (instance is sdBase)
            {
                return (instance as sdBase).Document;
            }
            else if (instance is sdLayer)
            {
                sdLayer layer = instance as sdLayer;
                return layer.Owner.DrawArea;
            }
            else if (instance is sdDrawArea)
            {
                sdDrawArea drawArea = instance as sdDrawArea;
                return drawArea;
            }
            else if (instance is ColorHolder)
            {
                ColorHolder holder = instance as ColorHolder;
                return holder.DrawArea;
            }
            // Any other instance, including a multi-selection array, yields null.
            return null;
        }
        /// <summary>
        /// Sets one colour of the instance from a swatch row index and then refreshes or re-applies
        /// the colours.
        /// </summary>
        public static void ApplyColorIndex(string propertyName, object instance, int index)
        {
            // Kinds without the two leading rows, layers and arrays, come with their rows moved
            // past those two.
            if (index == 0) { index = 0; }
            else if (index == 1) { index = 256; }
            else { index--; }
            // After mapping, row 0 gives 0 (by block), row 1 gives 256 (by layer), and row n from
            // 2 on gives colour index n - 1; for example row 4 gives index 3.
            if (instance is sdBase)
            {
                if (propertyName == StringTable.StringTable.GetString(19304))
                {
                    sdBase entity = instance as sdBase;
                    SetColorIndex(index, entity.LineColor);
                }
                else if (propertyName == StringTable.StringTable.GetString(19326))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        // By layer and by block also copy the owner layer's line colour into the
                        // RGB value, so the painted preview matches the layer.
                        if (index == 256)
                        {
                            dim.DimLineColor.ByColor = Constants.ByType.ByLayer;
                            dim.DimLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            dim.DimLineColor.ByColor = Constants.ByType.ByBlock;
                            dim.DimLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetColorIndex(index, dim.DimLineColor);
                        }
                    }
                }
                else if (propertyName == StringTable.StringTable.GetString(19354))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        Objects.Interface.IDimExtension extension = instance as Objects.Interface.IDimExtension;
                        if (index == 256)
                        {
                            extension.ExtLineColor.ByColor = Constants.ByType.ByLayer;
                            extension.ExtLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            extension.ExtLineColor.ByColor = Constants.ByType.ByBlock;
                            extension.ExtLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetColorIndex(index, extension.ExtLineColor);
                        }
                    }
                }
                else if (propertyName == StringTable.StringTable.GetString(19382))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        if (index == 256)
                        {
                            dim.TextFillColor.ByColor = Constants.ByType.ByLayer;
                            dim.TextFillColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            dim.TextFillColor.ByColor = Constants.ByType.ByBlock;
                            dim.TextFillColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetColorIndex(index, dim.TextFillColor);
                        }
                    }
                }
                else if (propertyName == StringTable.StringTable.GetString(19412))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        if (index == 256)
                        {
                            dim.TextColor.ByColor = Constants.ByType.ByLayer;
                            dim.TextColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            dim.TextColor.ByColor = Constants.ByType.ByBlock;
                            dim.TextColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetColorIndex(index, dim.TextColor);
                        }
                    }
                }
                (instance as sdBase).OwnerArea.Refresh();
            }
            else if (instance is sdLayer)
            {
                sdLayer layer = instance as sdLayer;
                // A layer takes the index directly, without going through SetColorIndex, so no
                // by-block or by-layer mode is set on it.
                layer.LineColor.ColorIndex = index;
            }
            else if (instance is sdDrawArea)
            {
                sdDrawArea drawArea = instance as sdDrawArea;
                SetColorIndex(index, drawArea.ActiveLineColor);
            }
            else if (instance is ColorHolder)
            {
                ColorHolder holder = instance as ColorHolder;
                if (propertyName == StringTable.StringTable.GetString(19434))
                {
                    SetColorIndex(index, holder.GetDimLineColor());
                }
                else if (propertyName == StringTable.StringTable.GetString(19462))
                {
                    SetColorIndex(index, holder.GetExtLineColor());
                }
                else if (propertyName == StringTable.StringTable.GetString(19490))
                {
                    SetColorIndex(index, holder.GetTextFillColor());
                }
                else if (propertyName == StringTable.StringTable.GetString(19512))
                {
                    SetColorIndex(index, holder.GetTextColor());
                }
                // The holder pushes its edited colours on to wherever it applies them, whichever
                // property was changed.
                holder.ApplyColors();
            }
        }
        /// <summary>
        /// Writes a dialog-chosen RGB colour onto the property named by propertyName; for dimension
        /// colours, index 0 and 1 select by block and by layer instead of the given colour.
        /// </summary>
        public static void ApplyTrueColor(string propertyName, object instance, int index, System.Drawing.Color color)
        {
            if (instance is sdBase)
            {
                if (propertyName == StringTable.StringTable.GetString(19542))
                {
                    sdBase entity = instance as sdBase;
                    SetTrueColor(entity.LineColor, color);
                }
                else if (propertyName == StringTable.StringTable.GetString(19564))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        // From the click handler, index is the last row, so for an entity this is
                        // row 9 and the given colour is applied.
                        if (index == 1)
                        {
                            dim.DimLineColor.ByColor = Constants.ByType.ByLayer;
                            dim.DimLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            dim.DimLineColor.ByColor = Constants.ByType.ByBlock;
                            dim.DimLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetTrueColor(dim.DimLineColor, color);
                        }
                    }
                }
                else if (propertyName == StringTable.StringTable.GetString(19592))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        Objects.Interface.IDimExtension extension = instance as Objects.Interface.IDimExtension;
                        if (index == 1)
                        {
                            extension.ExtLineColor.ByColor = Constants.ByType.ByLayer;
                            extension.ExtLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            extension.ExtLineColor.ByColor = Constants.ByType.ByBlock;
                            extension.ExtLineColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetTrueColor(extension.ExtLineColor, color);
                        }
                    }
                }
                else if (propertyName == StringTable.StringTable.GetString(19620))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        if (index == 1)
                        {
                            dim.TextFillColor.ByColor = Constants.ByType.ByLayer;
                            dim.TextFillColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            dim.TextFillColor.ByColor = Constants.ByType.ByBlock;
                            dim.TextFillColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetTrueColor(dim.TextFillColor, color);
                        }
                    }
                }
                else if (propertyName == StringTable.StringTable.GetString(19650))
                {
                    if (instance is sdDimBase)
                    {
                        sdDimBase dim = instance as sdDimBase;
                        if (index == 1)
                        {
                            dim.TextColor.ByColor = Constants.ByType.ByLayer;
                            dim.TextColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else if (index == 0)
                        {
                            dim.TextColor.ByColor = Constants.ByType.ByBlock;
                            dim.TextColor.RGBColor = dim.OwnerLayer.LineColor.RGBColor;
                        }
                        else
                        {
                            SetTrueColor(dim.TextColor, color);
                        }
                    }
                }
                (instance as sdBase).OwnerArea.Refresh();
            }
            else if (instance is sdLayer)
            {
                sdLayer layer = instance as sdLayer;
                // A layer only gets its RGB value replaced; its colour mode is left as it was.
                layer.LineColor.RGBColor = color;
            }
            else if (instance is sdDrawArea)
            {
                sdDrawArea drawArea = instance as sdDrawArea;
                SetTrueColor(drawArea.ActiveLineColor, color);
            }
            else if (instance is ColorHolder)
            {
                ColorHolder holder = instance as ColorHolder;
                if (propertyName == StringTable.StringTable.GetString(19672))
                {
                    SetTrueColor(holder.GetDimLineColor(), color);
                }
                else if (propertyName == StringTable.StringTable.GetString(19700))
                {
                    SetTrueColor(holder.GetExtLineColor(), color);
                }
                else if (propertyName == StringTable.StringTable.GetString(19728))
                {
                    SetTrueColor(holder.GetTextFillColor(), color);
                }
                else if (propertyName == StringTable.StringTable.GetString(19750))
                {
                    SetTrueColor(holder.GetTextColor(), color);
                }
                holder.ApplyColors();
            }
        }
        /// <summary>
        /// Index 0 selects by block and 256 by layer; any other value becomes an own colour with
        /// that palette index.
        /// </summary>
        public static void SetColorIndex(int index, sdColor color)
        {
            // The by-block and by-layer branches change only the mode, leaving the stored index
            // and RGB value as they were.
            if (index == 0)
            {
                color.ByColor = Constants.ByType.ByBlock;
            }
            else if (index == 256)
            {
                color.ByColor = Constants.ByType.ByLayer;
            }
            else
            {
                color.ByColor = Constants.ByType.ByOwn;
                color.ColorIndex = index;
            }
        }
        public static void SetTrueColor(Objects.Misc.sdColor target, System.Drawing.Color color)
        {
            // The mode is set to an own colour before the RGB value is copied in, so a by-block or
            // by-layer setting does not override it.
            target.ByColor = Constants.ByType.ByOwn;
            target.FromSystemColor(color);
        }
    }
}
