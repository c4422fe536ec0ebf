/*
 * Dialog that shows a drawing area's dimension styles, blocks, layers, text styles and line types,
 * split into purgeable and retained items. RefreshTrees rebuilds both trees from each collection's
 * PurgeElement results, and the Purge button calls drawArea.Purge and then rebuilds them. The two
 * tree views share one location and size, so the radio buttons choose which one shows by bringing
 * it to the front.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuataFen;
using QuataFen.Objects;

namespace Dialogs.Purge
{
    internal class PurgeForm:Form
    {
        private sdDrawArea drawArea;
        private IContainer components;
        private RadioButton purgeableRadioButton;
        private RadioButton retainedRadioButton;
        private TreeView purgeableTreeView;
        private TreeView retainedTreeView;
        private Button okButton;
        private Button purgeButton;

        /// <summary>
        /// Stores the drawing area that RefreshTrees and the Purge button read; the trees are first
        /// filled when the form loads, not here.
        /// </summary>
        public PurgeForm(sdDrawArea drawArea)
        {
            this.drawArea = drawArea;
            InitializeComponent();
        }

        private void PurgeForm_Load(object sender, EventArgs e)
        {
            // The purgeable view is raised first to match purgeableRadioButton, which starts
            // checked.
            this.RefreshTrees();
            this.purgeableTreeView.BringToFront();
        }

        private void RefreshTrees()
        {
            // Both trees are cleared first so that refreshing after a purge does not duplicate
            // nodes.
            this.purgeableTreeView.Nodes.Clear();
            this.retainedTreeView.Nodes.Clear();
            // Each tree gets five top-level category nodes in the same order, with labels taken
            // from StringTable.aml.
            TreeNode dim = new TreeNode(StringTable.StringTable.aml(32210));
            TreeNode blo = new TreeNode(StringTable.StringTable.aml(32244));
            TreeNode lay = new TreeNode(StringTable.StringTable.aml(32258));
            TreeNode tex = new TreeNode(StringTable.StringTable.aml(32272));
            TreeNode lin = new TreeNode(StringTable.StringTable.aml(32296));
            this.purgeableTreeView.Nodes.Add(dim);
            this.purgeableTreeView.Nodes.Add(blo);
            this.purgeableTreeView.Nodes.Add(lay);
            this.purgeableTreeView.Nodes.Add(tex);
            this.purgeableTreeView.Nodes.Add(lin);

            TreeNode dim1 = new TreeNode(StringTable.StringTable.aml(32316));
            TreeNode blo1 = new TreeNode(StringTable.StringTable.aml(32350));
            TreeNode lay1 = new TreeNode(StringTable.StringTable.aml(32364));
            TreeNode tex1 = new TreeNode(StringTable.StringTable.aml(32378));
            TreeNode lin1 = new TreeNode(StringTable.StringTable.aml(32402));

            this.retainedTreeView.Nodes.Add(dim1);
            this.retainedTreeView.Nodes.Add(blo1);
            this.retainedTreeView.Nodes.Add(lay1);
            this.retainedTreeView.Nodes.Add(tex1);
            this.retainedTreeView.Nodes.Add(lin1);

            System.Collections.ArrayList purgeable, retained;
            // PurgeElement fills the two out lists, and each item is cast to the collection's
            // element type to read its name into the matching category node.
            drawArea.DimStyles.PurgeElement(out purgeable, out retained);
            for (int i = 0; i < purgeable.Count;i++ )
            {
                sdDimStyle tmp = purgeable[i] as sdDimStyle;
                dim.Nodes.Add(tmp.Name);
            }
            for (int i = 0; i < retained.Count; i++)
            {
                sdDimStyle tmp = retained[i] as sdDimStyle;
                dim1.Nodes.Add(tmp.Name);
            }
            // Of the five collections, only Blocks is also given drawArea.Entities.
            this.drawArea.Blocks.PurgeElement(drawArea.Entities,out purgeable, out retained);
            for (int i = 0; i < purgeable.Count; i++)
            {
                sdBlock tmp = purgeable[i] as sdBlock;
                blo.Nodes.Add(tmp.Name);
            }
            for (int i = 0; i < retained.Count; i++)
            {
                sdBlock tmp = retained[i] as sdBlock;
                blo1.Nodes.Add(tmp.Name);
            }
            drawArea.Layers.PurgeElement(out purgeable, out retained);
            for (int i = 0; i < purgeable.Count; i++)
            {
                sdLayer tmp = purgeable[i] as sdLayer;
                lay.Nodes.Add(tmp.Name);
            }
            for (int i = 0; i < retained.Count; i++)
            {
                sdLayer tmp = retained[i] as sdLayer;
                lay1.Nodes.Add(tmp.Name);
            }
            drawArea.TextStyles.PurgeElement(out purgeable, out retained);
            for (int i = 0; i < purgeable.Count; i++)
            {
                sdTextStyle tmp = purgeable[i] as sdTextStyle;
                // Text styles are listed by their Style value; the other four collections use
                // Name.
                tex.Nodes.Add(tmp.Style);
            }
            for (int i = 0; i < retained.Count; i++)
            {
                sdTextStyle tmp = retained[i] as sdTextStyle;
                tex1.Nodes.Add(tmp.Style);
            }
            drawArea.LineTypes.PurgeElement(out purgeable, out retained);
            for (int i = 0; i < purgeable.Count; i++)
            {
                sdLineType tmp = purgeable[i] as sdLineType;
                lin.Nodes.Add(tmp.Name);
            }
            for (int i = 0; i < retained.Count; i++)
            {
                sdLineType tmp = retained[i] as sdLineType;
                lin1.Nodes.Add(tmp.Name);
            }

            // Sort orders every level by node text, so the top-level categories are also reordered
            // by their labels.
            this.purgeableTreeView.Sort();
            this.retainedTreeView.Sort();
        }

        /// <summary>
        /// Only retainedRadioButton is wired to this handler; the two buttons share a group, so
        /// checking either one changes this button's state and raises the event.
        /// </summary>
        private void ViewRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.purgeableRadioButton.Checked)
            {
                this.purgeableTreeView.BringToFront();
            }
            else
            {
                this.retainedTreeView.BringToFront();
            }
        }

        private void PurgeButton_Click(object sender, EventArgs e)
        {
            // The trees are rebuilt after purging so that they show what remains in the drawing.
            this.drawArea.Purge();
            this.RefreshTrees();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both tree views are placed at (28, 76) with size 377x266, so exactly one is visible at a
        /// time.
        /// </summary>
        private void InitializeComponent()
        {
            this.purgeableRadioButton = new System.Windows.Forms.RadioButton();
            this.retainedRadioButton = new System.Windows.Forms.RadioButton();
            this.purgeableTreeView = new System.Windows.Forms.TreeView();
            this.retainedTreeView = new System.Windows.Forms.TreeView();
            this.okButton = new System.Windows.Forms.Button();
            this.purgeButton = new System.Windows.Forms.Button();

            this.SuspendLayout();
            //
            // purgeableRadioButton
            //
            this.purgeableRadioButton.AutoSize = true;
            this.purgeableRadioButton.Checked = true;
            this.purgeableRadioButton.Location = new System.Drawing.Point(28, 12);
            this.purgeableRadioButton.Name = StringTable.StringTable.aml(32422);
            this.purgeableRadioButton.Size = new System.Drawing.Size(85, 17);
            this.purgeableRadioButton.TabIndex = 0;
            this.purgeableRadioButton.TabStop = true;
            this.purgeableRadioButton.Text = StringTable.StringTable.aml(32446);
            this.purgeableRadioButton.UseVisualStyleBackColor = true;
            //
            // retainedRadioButton
            //
            this.retainedRadioButton.AutoSize = true;
            this.retainedRadioButton.Location = new System.Drawing.Point(28, 36);
            this.retainedRadioButton.Name = StringTable.StringTable.aml(32474);
            this.retainedRadioButton.Size = new System.Drawing.Size(85, 17);
            this.retainedRadioButton.TabIndex = 1;
            this.retainedRadioButton.TabStop = true;
            this.retainedRadioButton.Text = StringTable.StringTable.aml(32500);
            this.retainedRadioButton.UseVisualStyleBackColor = true;
            this.retainedRadioButton.CheckedChanged += new System.EventHandler(this.ViewRadioButton_CheckedChanged);
            // 
            // purgeableTreeView
            // 
            this.purgeableTreeView.Location = new System.Drawing.Point(28, 76);
            this.purgeableTreeView.Name = StringTable.StringTable.aml(32528);
            this.purgeableTreeView.Size = new System.Drawing.Size(377, 266);
            this.purgeableTreeView.TabIndex = 2;
            // 
            // retainedTreeView
            // 
            this.retainedTreeView.Location = new System.Drawing.Point(28, 76);
            this.retainedTreeView.Name = StringTable.StringTable.aml(32550);
            this.retainedTreeView.Size = new System.Drawing.Size(377, 266);
            this.retainedTreeView.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(329, 379);
            this.okButton.Name = StringTable.StringTable.aml(32572);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = StringTable.StringTable.aml(32590);
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // purgeButton
            // 
            this.purgeButton.Location = new System.Drawing.Point(28, 379);
            this.purgeButton.Name = StringTable.StringTable.aml(32604);
            this.purgeButton.Size = new System.Drawing.Size(75, 23);
            this.purgeButton.TabIndex = 5;
            this.purgeButton.Text = StringTable.StringTable.aml(32628);
            this.purgeButton.UseVisualStyleBackColor = true;
            this.purgeButton.Click += new System.EventHandler(this.PurgeButton_Click);
            // 
            // PurgeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 436);
            this.Controls.Add(this.purgeButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.retainedTreeView);
            this.Controls.Add(this.purgeableTreeView);
            this.Controls.Add(this.retainedRadioButton);
            this.Controls.Add(this.purgeableRadioButton);
            this.Name = StringTable.StringTable.aml(32650);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.StringTable.aml(32672);
            this.Load += new System.EventHandler(this.PurgeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
