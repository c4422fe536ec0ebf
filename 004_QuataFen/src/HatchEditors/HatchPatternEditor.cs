/*
 * Provides a modal property-grid editor that picks a hatch pattern for a polyhatch or a draw area.
 * EditValue shows HatchPatternDialog for the relevant draw area and, on OK with a selected row,
 * assigns the matching pattern straight to the instance. It returns the incoming value unchanged,
 * because the assignment itself carries the change.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using QuataFen.Objects;

namespace HatchEditors
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    class HatchPatternEditor : UITypeEditor
    {
        public HatchPatternEditor()
        {
            LicenseManager.Validate(typeof(HatchPatternEditor));
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context.Instance is sdPolyhatch)
            {
                sdPolyhatch hatch = context.Instance as sdPolyhatch; HatchPatternDialog dialog = new HatchPatternDialog(hatch.OwnerArea);
                // The row index is used as a position in the owner area's pattern list, the same
                // draw area the dialog was given; nothing changes on cancel or when no row is
                // selected.
                if (dialog.ShowDialog() == DialogResult.OK && dialog.PatternListView.SelectedItems.Count > 0)
                {
                    int index = dialog.PatternListView.SelectedItems[0].Index; hatch.HatchPattern = hatch.OwnerArea.HatchPatterns.Patterns[index];
                }
            }
            else if (context.Instance is sdDrawArea)
            {
                sdDrawArea drawArea = context.Instance as sdDrawArea;
                HatchPatternDialog areaDialog = new HatchPatternDialog(drawArea);
                if (areaDialog.ShowDialog() == DialogResult.OK && areaDialog.PatternListView.SelectedItems.Count > 0)
                {
                    int areaIndex = areaDialog.PatternListView.SelectedItems[0].Index; drawArea.ActiveHatchPattern = drawArea.HatchPatterns.Patterns[areaIndex];
                }
            }
            return base.EditValue(context, provider, value);
        }
    }
}
