/*
 * A property-grid drop-down editor that lists a drawing's dimension style names. EditValue finds
 * the drawing from the edited instance, either an entity's Document or the drawing itself. It then
 * fills a ColorSwatchListBox and a parallel name array and blocks in DropDownControl. While the
 * drop-down is open, Move highlights the row under the cursor. Choice, on a press over a row,
 * makes that style the drawing's active style when the drawing itself is being edited, then closes
 * the drop-down. EditValue always returns the base editor's result, which is the value it was
 * given.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;

namespace DimStyleEditors
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class DimStyleEditor : System.Drawing.Design.UITypeEditor
    {
        IWindowsFormsEditorService editorService;
        ComboBox combox;
        ListBox listBox;
        ColorDialog colorDialog;
        Color[] colors;

        ColorSwatchControls.ColorSwatchListBox thumbnailComboBox;
        string[] strings;
        ITypeDescriptorContext descriptorContext;

        public DimStyleEditor()
        {
            // Validate throws unless LicenseKeyProvider grants a licence, so no editor exists
            // without one.
            LicenseManager.Validate(typeof(DimStyleEditor));
            RuntimeSupport.Bootstrapper.JudgementCanRun();
        }

        // Displays the UI for value selection.
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // DropDown makes the grid show an arrow button that calls EditValue.
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context instance or a provider there is nothing to list, so the value
            // passes straight through.
            if (context != null && context.Instance != null && provider != null)
            {
                // Kept in a field because Choice needs it to close the drop-down.
                editorService =
                    (IWindowsFormsEditorService)provider.
                    GetService(typeof(IWindowsFormsEditorService));
                // Choice reads the edited instance from this field while the drop-down is open.
                descriptorContext = context;

                QuataFen.Objects.sdDrawArea drawArea = null;

                // An instance that is neither an entity nor a drawing goes to the base editor
                // without showing a drop-down.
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

                // A new list is built for each edit and disposed once the drop-down closes, so
                // items and handlers never carry over between edits.
                thumbnailComboBox = new ColorSwatchControls.ColorSwatchListBox();
                thumbnailComboBox.AddDefaultStyles();
                thumbnailComboBox.Location = new System.Drawing.Point(100, 100);
                thumbnailComboBox.Size = new System.Drawing.Size(100, 120);
                thumbnailComboBox.MouseDown += new MouseEventHandler(Choice);
                thumbnailComboBox.MouseMove += new MouseEventHandler(Move);

                // strings[i] holds the name of list item i, which lets Choice map a clicked row
                // back to a style name.
                int j = drawArea.DimStyles.GetStyleList().Count;
                int index = 0;
                strings = new string[j];
                for (int i = 0; i < j; i++)
                {
                    QuataFen.Objects.sdDimStyle style = drawArea.DimStyles.GetStyleList()[i];
                    string name = style.Name;
                    strings[index++] = name;
                    thumbnailComboBox.Items.Add(name);
                }

                // Blocks until Choice calls CloseDropDown or the user dismisses the drop-down.
                editorService.DropDownControl(thumbnailComboBox);
                thumbnailComboBox.Dispose();
            }

            return base.EditValue(context, provider, value);
        }

        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }

        void Choice(object sender, MouseEventArgs e)
        {
            // Below the last item IndexFromPoint gives -1; the selection is cleared and the
            // drop-down stays open.
            int index = thumbnailComboBox.IndexFromPoint(e.X, e.Y);
            thumbnailComboBox.SelectedIndex = index;
            if (index < 0)
            {
                return;
            }
            // Only when the drawing itself is edited does a choice change anything; for an entity
            // the drop-down just closes.
            if (!(descriptorContext.Instance is QuataFen.Objects.sdBase)
                && !(descriptorContext.Instance is QuataFen.Objects.sdLayer)
                && descriptorContext.Instance is QuataFen.Objects.sdDrawArea)
            {
                QuataFen.Objects.sdDrawArea drawArea = (descriptorContext.Instance as QuataFen.Objects.sdDrawArea);
                // The style is looked up again by its stored name.
                drawArea.ActiveDimStyle = drawArea.DimStyles.Find(strings[index]);
            }
            editorService.CloseDropDown();
        }

        void Move(object sender, MouseEventArgs e)
        {
            // Highlights the row under the cursor, or clears the selection when the cursor is past
            // the last row.
            int index = thumbnailComboBox.IndexFromPoint(e.X, e.Y);
            thumbnailComboBox.SelectedIndex = index;
        }
    }
}
