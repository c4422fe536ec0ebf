/*
 * Shows the drawing's hatch patterns as a list from which one can be chosen, with OK and Cancel
 * buttons. After the dialog closes with OK, the caller reads the choice from PatternListView.
 * Double-clicking a row closes the dialog the same way the OK button does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataFen.Objects;

namespace HatchEditors
{
    /// <summary>
    /// Lists the drawing's hatch patterns in the order of its pattern collection, so a row's index
    /// is the pattern's index there.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class HatchPatternDialog : Form
    {
        private Button okButton;
        private Button cancelButton;

        public HatchPatternDialog(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(HatchPatternDialog));
            PatternListView = new ListView();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            PatternListView.Name = "PatternListView";
            // The list is a single column of names with at most one row selected. The selection
            // stays highlighted while focus is on the buttons, so the caller gets a single index.
            PatternListView.View = View.List;
            PatternListView.MultiSelect = false;
            PatternListView.HideSelection = false;
            PatternListView.Location = new Point(8, 8);
            PatternListView.Size = new Size(248, 200);
            // Rows are added in collection order with no sorting, so a row's index stays equal to
            // the pattern's index.
            foreach (sdHatchPattern pattern in drawArea.HatchPatterns.Patterns)
            {
                PatternListView.Items.Add(pattern.Name);
            }
            PatternListView.DoubleClick += new EventHandler(OnPatternDoubleClick);
            okButton.Name = "okButton";
            okButton.Location = new Point(95, 216);
            okButton.Size = new Size(75, 23);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Name = "cancelButton";
            cancelButton.Location = new Point(181, 216);
            cancelButton.Size = new Size(75, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            // Enter and Escape act as OK and Cancel. Both buttons close a modal dialog through
            // their DialogResult.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(264, 247);
            Controls.Add(PatternListView);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        public ListView PatternListView { get; set; }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
        /// return OK, just as the OK button would.
        /// </summary>
        private void OnPatternDoubleClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
