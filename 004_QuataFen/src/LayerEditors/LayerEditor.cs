/*
 * Provides a drop-down property editor that lists the document's layer names. EditValue finds the
 * drawing area from the edited instance and fills a ColorSwatchListBox with the layer names. It
 * then blocks in DropDownControl until a click handled by Choice closes the list, while Move
 * shifts the highlight as the pointer hovers. Nothing chosen is written back, so the edited value
 * stays as it was passed in.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;

namespace LayerEditors
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class LayerEditor : System.Drawing.Design.UITypeEditor
    {
        IWindowsFormsEditorService editorService;
        ComboBox combox;
        ListBox listBox;
        ColorDialog colorDialog;
        Color[] colors;

        /// <summary>
        /// A new list is created on each EditValue call and disposed once the drop-down closes, and
        /// the mouse handlers read it only while it is open.
        /// </summary>
        ColorSwatchControls.ColorSwatchListBox thumbnailComboBox;
        string[] strings;
        /// <summary>
        /// This is set on each edit from the context passed to EditValue.
        /// </summary>
        ITypeDescriptorContext descriptorContext;

        /// <summary>
        /// Each new editor runs license validation, so creation fails when LicenseManager.Validate
        /// rejects the type.
        /// </summary>
        public LayerEditor()
        {
            LicenseManager.Validate(typeof(LayerEditor));
            RuntimeSupport.Bootstrapper.JudgementCanRun();
        }

        // Displays the UI for value selection.
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Opens a list of the document's layer names for a shape or a drawing area.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an instance or a service provider, nothing is shown and the base
            // result is returned.
            if (context != null && context.Instance != null && provider != null)
            {
                editorService =
                    (IWindowsFormsEditorService)provider.
                    GetService(typeof(IWindowsFormsEditorService));
                descriptorContext = context;

                QuataFen.Objects.sdDrawArea drawArea = null;

                // Only a shape, through its Document, or a drawing area itself supplies the
                // layers. Any other instance, an array of selected objects included, goes straight
                // to the base editor.
                if (context.Instance is QuataFen.Objects.sdBase)
                {
                    QuataFen.Objects.sdBase shape = context.Instance as QuataFen.Objects.sdBase;
                    drawArea = shape.Document;
                }
                else if (context.Instance is QuataFen.Objects.sdDrawArea)
                {
                    drawArea = context.Instance as QuataFen.Objects.sdDrawArea;
                }
                else
                    return base.EditValue(context, provider, value);

                thumbnailComboBox = new ColorSwatchControls.ColorSwatchListBox();
                thumbnailComboBox.AddDefaultStyles();
                thumbnailComboBox.Location = new System.Drawing.Point(100, 100);
                thumbnailComboBox.Size = new System.Drawing.Size(100, 120);
                thumbnailComboBox.MouseDown += new MouseEventHandler(Choice);
                thumbnailComboBox.MouseMove += new MouseEventHandler(Move);

                // The array is sized to the layer count, so each enumerated layer fills exactly
                // one slot.
                int j = drawArea.Layers.Layers.Count;

                int index = 0;
                // The names follow the enumeration order of the layer collection, and the list
                // shows them in that same order, so the list index matches the index into strings.
                strings = new string[j];
                IDictionaryEnumerator ids = drawArea.Layers.Layers.GetEnumerator();
                while (ids.MoveNext())
                {
                    string name = (ids.Value as QuataFen.Objects.sdLayer).Name;
                    strings[index++] = name;
                    thumbnailComboBox.Items.Add(name);
                }

                // DropDownControl returns only once the drop-down closes, for example when Choice
                // calls CloseDropDown, and the list is disposed right after.
                editorService.DropDownControl(thumbnailComboBox);
                thumbnailComboBox.Dispose();
            }

            // The base editor returns the incoming value as it is, so the property keeps its
            // value.
            return base.EditValue(context, provider, value);
        }

        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// This picks the item and closes the drop-down without writing anything to the instance,
        /// so the returned value is the one passed in.
        /// </summary>
        void Choice(object sender, MouseEventArgs e)
        {
            int index = thumbnailComboBox.IndexFromPoint(e.X, e.Y);
            // A click below the last item selects -1 and still closes the drop-down.
            thumbnailComboBox.SelectedIndex = index;
            editorService.CloseDropDown();
        }

        void Move(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 past the last item, which clears the highlight.
            int index = thumbnailComboBox.IndexFromPoint(e.X, e.Y);
            thumbnailComboBox.SelectedIndex = index;
        }
    }
}
