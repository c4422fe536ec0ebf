/*
 * Collects a block name, an insertion point and a choice of what happens to the selected objects,
 * then hands these choices to a BlockTool. The constructor fills the coordinate boxes, the
 * selection count and the radio buttons from its arguments. The pick-point and select-objects
 * buttons copy the settings into the tool through TransferSettings, switch the draw area to the
 * AddBlock tool and close the dialog. Two flags shared by the handlers steer closing: cancelClose
 * makes OnClosing veto a close, and restoreDrawingOnClose makes OnClosed reset the tool's drawing
 * state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Common;
using QuataFen;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace BlockInsertion
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal class BlockInsertForm : Form
	{
		private BlockTool blockTool;

		private sdDrawArea drawArea;

		/// <summary>
		/// Stays true unless a pick button closed the dialog; while true, OnClosed calls
		/// InitializeDrawing on the tool.
		/// </summary>
		private bool restoreDrawingOnClose;

		/// <summary>
		/// Set by OnOkClick when the name is empty or an existing block is not to be replaced;
		/// every handler that means to close clears it first.
		/// </summary>
		private bool cancelClose;

		/// <summary>
		/// Kept in step with the radio buttons by ApplySelectedMode, and copied to the tool by
		/// TransferSettings.
		/// </summary>
		internal AddBlockType SelectedAddMode;

		private IContainer components;

		private Label blockNameLabel;

		internal TextBox BlockNameBox;

		private GroupBox insertionPointGroup;

		private GroupBox objectsGroup;

		private Label pickPointLabel;

		private Button pickPointButton;

		private Button selectObjectsButton;

		internal TextBox zCoordinateBox;

		internal TextBox yCoordinateBox;

		internal TextBox xCoordinateBox;

		private Label zLabel;

		private Label yLabel;

		private Label xLabel;

		private RadioButton deleteRadio;

		private RadioButton convertRadio;

		private RadioButton retainRadio;

		private Label selectObjectsLabel;

		private Button okButton;

		private Button cancelButton;

		private Label selectionCountLabel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BlockInsertForm(BlockTool tool, sdDrawArea area, Point3D insertionPoint, AddBlockType addMode)
		{
			// Validate throws when no license is granted for this type, so the form is not built
			// without one.
			LicenseManager.Validate(typeof(BlockInsertForm));
			this.restoreDrawingOnClose = true;
			this.SelectedAddMode = addMode;
			this.blockTool = tool;
			this.drawArea = area;
			this.InitializeComponent();
			this.restoreDrawingOnClose = true;
			this.xCoordinateBox.Text = insertionPoint.x.ToString();
			this.yCoordinateBox.Text = insertionPoint.y.ToString();
			this.zCoordinateBox.Text = insertionPoint.z.ToString();
			// Shows the number of objects selected now, followed by a string-table suffix; for
			// example, three selected objects give "3" plus that suffix.
			this.selectionCountLabel.Text = area.Selections.SelectedObjs.Count.ToString() + StringTable.StringTable.aml(60946);
			AddBlockType addBlockType = this.SelectedAddMode;
			// Any addMode other than retain or delete checks convertRadio.
			if (addBlockType != AddBlockType.retain)
			{
				if (addBlockType == AddBlockType.delete)
				{
					this.deleteRadio.Checked = true;
				}
				else
				{
					this.convertRadio.Checked = true;
				}
			}
			else
			{
				this.retainRadio.Checked = true;
			}
			this.cancelClose = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplySelectedMode()
		{
			// The checks have no else; the three buttons share objectsGroup, so at most one is
			// checked, and if none is, SelectedAddMode keeps its previous value.
			if (this.retainRadio.Checked)
			{
				this.SelectedAddMode = AddBlockType.retain;
			}
			if (this.deleteRadio.Checked)
			{
				this.SelectedAddMode = AddBlockType.delete;
			}
			if (this.convertRadio.Checked)
			{
				this.SelectedAddMode = AddBlockType.convert;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFormLoad(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPickPointClick(object sender, EventArgs e)
		{
			// Cleared before closing so OnClosed does not re-run InitializeDrawing and undo the
			// AddBlock tool set up below; a veto left by an earlier refused OK is cleared too, so
			// the dialog closes for the pick.
			this.restoreDrawingOnClose = false;
			this.cancelClose = false;
			this.drawArea.ActiveTool = DrawToolType.AddBlock;
			this.blockTool.Initialize(this.drawArea);
			this.blockTool.PickMode = InsertMode.insert;
			this.TransferSettings();
			this.drawArea.Refresh();
			// The dialog closes itself so the draw area can take input for the picked point;
			// restoreDrawingOnClose is already false, so OnClosed leaves the tool state just set up.
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSelectObjectsClick(object sender, EventArgs e)
		{
			// Same sequence as OnPickPointClick, except that PickMode is set to definition instead
			// of insert.
			this.restoreDrawingOnClose = false;
			this.cancelClose = false;
			this.drawArea.ActiveTool = DrawToolType.AddBlock;
			this.blockTool.Initialize(this.drawArea);
			this.blockTool.PickMode = InsertMode.definition;
			this.TransferSettings();
			this.drawArea.Refresh();
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TransferSettings()
		{
			// Runs first so that AddMode matches the radio buttons at the moment of the click, not
			// the mode passed to the constructor.
			this.ApplySelectedMode();
			this.blockTool.AddMode = this.SelectedAddMode;
			this.blockTool.BlockName = this.BlockNameBox.Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnClosing(CancelEventArgs e)
		{
			// While the flag is true, every close is turned into a no-op, including the close
			// caused by setting DialogResult.
			if (this.cancelClose)
			{
				e.Cancel = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnClosed(EventArgs e)
		{
			// Skipped after a pick-button close so the AddBlock tool set up there stays active;
			// OK, Cancel and the window's close box leave the flag true.
			if (this.restoreDrawingOnClose)
			{
				this.blockTool.InitializeDrawing(this.drawArea);
			}
			base.OnClosed(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOkClick(object sender, EventArgs e)
		{
			string text = this.BlockNameBox.Text;
			if (text == "")
			{
				// The empty-name prompt's answer is ignored; any choice keeps the dialog open, as
				// only an accepted name sets the result that closes it, and OnClosing cancels while
				// cancelClose is true.
				this.cancelClose = true;
				MessageBox.Show(StringTable.StringTable.aml(60984), StringTable.StringTable.aml(61046), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				return;
			}
			// A non-null result means the name is taken; Yes closes with OK, and No keeps the
			// dialog open so the name can be changed.
			sdBlock sdBlock = this.drawArea.Blocks.Find(text);
			if (sdBlock != null)
			{
				DialogResult dialogResult = MessageBox.Show(text + StringTable.StringTable.aml(61070), StringTable.StringTable.aml(61170), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult == DialogResult.Yes)
				{
					this.cancelClose = false;
					this.DialogResult = DialogResult.OK;
					return;
				}
				this.cancelClose = true;
				return;
			}
			else
			{
				this.cancelClose = false;
				this.DialogResult = DialogResult.OK;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnRetainCheckedChanged(object sender, EventArgs e)
		{
			// Only retainRadio is wired here; its CheckedChanged fires when it gains or loses the
			// check, so a switch between convert and delete does not reach this handler, and
			// TransferSettings applies the mode again before use.
			this.ApplySelectedMode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCancelClick(object sender, EventArgs e)
		{
			// Clears a veto left by a refused OK so that the Cancel result can close the dialog.
			this.cancelClose = false;
			this.DialogResult = DialogResult.Cancel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires the pick, select, OK, Cancel, retain-change and Load
		/// handlers; control names and texts come from the string table by number.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.blockNameLabel = new Label();
			this.BlockNameBox = new TextBox();
			this.insertionPointGroup = new GroupBox();
			this.zCoordinateBox = new TextBox();
			this.yCoordinateBox = new TextBox();
			this.xCoordinateBox = new TextBox();
			this.zLabel = new Label();
			this.yLabel = new Label();
			this.xLabel = new Label();
			this.pickPointLabel = new Label();
			this.pickPointButton = new Button();
			this.objectsGroup = new GroupBox();
			this.deleteRadio = new RadioButton();
			this.convertRadio = new RadioButton();
			this.retainRadio = new RadioButton();
			this.selectObjectsLabel = new Label();
			this.selectObjectsButton = new Button();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.selectionCountLabel = new Label();
			this.insertionPointGroup.SuspendLayout();
			this.objectsGroup.SuspendLayout();
			base.SuspendLayout();
			this.blockNameLabel.AutoSize = true;
			this.blockNameLabel.Location = new Point(9, 25);
			this.blockNameLabel.Name = StringTable.StringTable.aml(61194);
			this.blockNameLabel.Size = new Size(41, 13);
			this.blockNameLabel.TabIndex = 0;
			this.blockNameLabel.Text = StringTable.StringTable.aml(61210);
			this.BlockNameBox.Location = new Point(72, 25);
			this.BlockNameBox.Name = StringTable.StringTable.aml(61226);
			this.BlockNameBox.Size = new Size(260, 20);
			this.BlockNameBox.TabIndex = 1;
			this.insertionPointGroup.Controls.Add(this.zCoordinateBox);
			this.insertionPointGroup.Controls.Add(this.yCoordinateBox);
			this.insertionPointGroup.Controls.Add(this.xCoordinateBox);
			this.insertionPointGroup.Controls.Add(this.zLabel);
			this.insertionPointGroup.Controls.Add(this.yLabel);
			this.insertionPointGroup.Controls.Add(this.xLabel);
			this.insertionPointGroup.Controls.Add(this.pickPointLabel);
			this.insertionPointGroup.Controls.Add(this.pickPointButton);
			this.insertionPointGroup.Location = new Point(12, 70);
			this.insertionPointGroup.Name = StringTable.StringTable.aml(61250);
			this.insertionPointGroup.Size = new Size(155, 158);
			this.insertionPointGroup.TabIndex = 2;
			this.insertionPointGroup.TabStop = false;
			this.insertionPointGroup.Text = StringTable.StringTable.aml(61272);
			this.zCoordinateBox.Location = new Point(32, 108);
			this.zCoordinateBox.Name = StringTable.StringTable.aml(61296);
			this.zCoordinateBox.Size = new Size(110, 20);
			this.zCoordinateBox.TabIndex = 7;
			this.yCoordinateBox.Location = new Point(32, 82);
			this.yCoordinateBox.Name = StringTable.StringTable.aml(61308);
			this.yCoordinateBox.Size = new Size(110, 20);
			this.yCoordinateBox.TabIndex = 6;
			this.xCoordinateBox.Location = new Point(32, 56);
			this.xCoordinateBox.Name = StringTable.StringTable.aml(61320);
			this.xCoordinateBox.Size = new Size(110, 20);
			this.xCoordinateBox.TabIndex = 5;
			this.zLabel.AutoSize = true;
			this.zLabel.Location = new Point(6, 108);
			this.zLabel.Name = StringTable.StringTable.aml(61332);
			this.zLabel.Size = new Size(20, 13);
			this.zLabel.TabIndex = 4;
			this.zLabel.Text = StringTable.StringTable.aml(61348);
			this.yLabel.AutoSize = true;
			this.yLabel.Location = new Point(6, 85);
			this.yLabel.Name = StringTable.StringTable.aml(61358);
			this.yLabel.Size = new Size(20, 13);
			this.yLabel.TabIndex = 3;
			this.yLabel.Text = StringTable.StringTable.aml(61374);
			this.xLabel.AutoSize = true;
			this.xLabel.Location = new Point(6, 60);
			this.xLabel.Name = StringTable.StringTable.aml(61384);
			this.xLabel.Size = new Size(20, 13);
			this.xLabel.TabIndex = 2;
			this.xLabel.Text = StringTable.StringTable.aml(61400);
			this.pickPointLabel.AutoSize = true;
			this.pickPointLabel.Location = new Point(44, 25);
			this.pickPointLabel.Name = StringTable.StringTable.aml(61410);
			this.pickPointLabel.Size = new Size(54, 13);
			this.pickPointLabel.TabIndex = 1;
			this.pickPointLabel.Text = StringTable.StringTable.aml(61426);
			this.pickPointButton.Location = new Point(7, 20);
			this.pickPointButton.Name = StringTable.StringTable.aml(61450);
			this.pickPointButton.Size = new Size(31, 23);
			this.pickPointButton.TabIndex = 0;
			this.pickPointButton.Text = StringTable.StringTable.aml(61472);
			this.pickPointButton.UseVisualStyleBackColor = true;
			this.pickPointButton.Click += new EventHandler(this.OnPickPointClick);
			this.objectsGroup.Controls.Add(this.selectionCountLabel);
			this.objectsGroup.Controls.Add(this.deleteRadio);
			this.objectsGroup.Controls.Add(this.convertRadio);
			this.objectsGroup.Controls.Add(this.retainRadio);
			this.objectsGroup.Controls.Add(this.selectObjectsLabel);
			this.objectsGroup.Controls.Add(this.selectObjectsButton);
			this.objectsGroup.Location = new Point(173, 70);
			this.objectsGroup.Name = StringTable.StringTable.aml(61494);
			this.objectsGroup.Size = new Size(159, 158);
			this.objectsGroup.TabIndex = 3;
			this.objectsGroup.TabStop = false;
			this.objectsGroup.Text = StringTable.StringTable.aml(61516);
			this.deleteRadio.AutoSize = true;
			this.deleteRadio.Location = new Point(11, 108);
			this.deleteRadio.Name = StringTable.StringTable.aml(61534);
			this.deleteRadio.Size = new Size(56, 17);
			this.deleteRadio.TabIndex = 5;
			this.deleteRadio.TabStop = true;
			this.deleteRadio.Text = StringTable.StringTable.aml(61548);
			this.deleteRadio.UseVisualStyleBackColor = true;
			this.convertRadio.AutoSize = true;
			this.convertRadio.Location = new Point(11, 81);
			this.convertRadio.Name = StringTable.StringTable.aml(61564);
			this.convertRadio.Size = new Size(103, 17);
			this.convertRadio.TabIndex = 4;
			this.convertRadio.TabStop = true;
			this.convertRadio.Text = StringTable.StringTable.aml(61592);
			this.convertRadio.UseVisualStyleBackColor = true;
			this.retainRadio.AutoSize = true;
			this.retainRadio.Location = new Point(11, 56);
			this.retainRadio.Name = StringTable.StringTable.aml(61628);
			this.retainRadio.Size = new Size(56, 17);
			this.retainRadio.TabIndex = 3;
			this.retainRadio.TabStop = true;
			this.retainRadio.Text = StringTable.StringTable.aml(61648);
			this.retainRadio.UseVisualStyleBackColor = true;
			this.retainRadio.CheckedChanged += new EventHandler(this.OnRetainCheckedChanged);
			this.selectObjectsLabel.AutoSize = true;
			this.selectObjectsLabel.Location = new Point(46, 25);
			this.selectObjectsLabel.Name = StringTable.StringTable.aml(61664);
			this.selectObjectsLabel.Size = new Size(74, 13);
			this.selectObjectsLabel.TabIndex = 2;
			this.selectObjectsLabel.Text = StringTable.StringTable.aml(61680);
			this.selectObjectsButton.Location = new Point(6, 20);
			this.selectObjectsButton.Name = StringTable.StringTable.aml(61712);
			this.selectObjectsButton.Size = new Size(31, 23);
			this.selectObjectsButton.TabIndex = 1;
			this.selectObjectsButton.Text = StringTable.StringTable.aml(61740);
			this.selectObjectsButton.UseVisualStyleBackColor = true;
			this.selectObjectsButton.Click += new EventHandler(this.OnSelectObjectsClick);
			this.okButton.Location = new Point(88, 265);
			this.okButton.Name = StringTable.StringTable.aml(61762);
			this.okButton.Size = new Size(66, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = StringTable.StringTable.aml(61780);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.OnOkClick);
			this.cancelButton.Location = new Point(180, 265);
			this.cancelButton.Name = StringTable.StringTable.aml(61788);
			this.cancelButton.Size = new Size(66, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = StringTable.StringTable.aml(61806);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.OnCancelClick);
			this.selectionCountLabel.AutoSize = true;
			this.selectionCountLabel.Location = new Point(11, 131);
			this.selectionCountLabel.Name = StringTable.StringTable.aml(61822);
			this.selectionCountLabel.Size = new Size(74, 13);
			this.selectionCountLabel.TabIndex = 6;
			this.selectionCountLabel.Text = StringTable.StringTable.aml(61848);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(347, 323);
			base.Controls.Add(this.cancelButton);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.objectsGroup);
			base.Controls.Add(this.insertionPointGroup);
			base.Controls.Add(this.BlockNameBox);
			base.Controls.Add(this.blockNameLabel);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.Name = StringTable.StringTable.aml(61880);
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.StringTable.aml(61908);
			base.Load += new EventHandler(this.OnFormLoad);
			this.insertionPointGroup.ResumeLayout(false);
			this.insertionPointGroup.PerformLayout();
			this.objectsGroup.ResumeLayout(false);
			this.objectsGroup.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
