/*
 * A dialog that lists the drawing area's blocks and collects X, Y, Z and a rotation value from
 * text boxes. Load fills the list, preselects the name kept in drawArea.lastCommand and resets the
 * boxes. OK stores the chosen name back there and parses the boxes into CurrentPoint, DefaultPoint
 * and RotationAngle, which the caller reads after the dialog closes. The pick button closes it
 * with Retry and unhooks Load, so the entries survive a second showing.
 */
namespace PointEditor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using QuataFen.Objects;
	using QuataFen.sdGeometry;

#region ap11-一般对话框-默认视图生成器-图块变换属性对话框.
	/// <summary>
	///	ap12 - 应用程序
	///	
	///	功能：对话框外形
	///		菜单栏(无)
	///		工具条(无)
	///		对话框
	///		状态栏(无)
	/// </summary>
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class PointEditorForm : System.Windows.Forms.Form
	{
		#region WIDGETS
		private System.Windows.Forms.Label blockLabel;
		private System.Windows.Forms.ComboBox blockComboBox;
		private System.Windows.Forms.Button pickButton;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.GroupBox scaleGroupBox;
		private System.Windows.Forms.GroupBox offsetGroupBox;
		private System.Windows.Forms.GroupBox rotationGroupBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.Container components;
		#endregion

		#region MEMBERS

		internal System.Windows.Forms.TextBox ScaleZTextBox, ScaleYTextBox, ScaleXTextBox;
		private System.Windows.Forms.Label scaleZLabel;
		private System.Windows.Forms.Label scaleYLabel;
		private System.Windows.Forms.Label scaleXLabel;
		internal System.Windows.Forms.TextBox ZTextBox, YTextBox, XTextBox;
		private System.Windows.Forms.Label zLabel;
		private System.Windows.Forms.Label yLabel;
		private System.Windows.Forms.Label xLabel;
		private System.Windows.Forms.Label valueLabel;
		internal System.Windows.Forms.TextBox ValueTextBox;

		/// <summary></summary>
		private QuataFen.Objects.sdDrawArea drawArea;

		/// <summary>图块的插入点变换.</summary>
		internal Point3D CurrentPoint = new Point3D(0, 0, 0);

		/// <summary>图块的插入点.</summary>
		internal Point3D DefaultPoint = new Point3D(0, 0, 0);

		/// <summary></summary>
		private System.Windows.Forms.CheckBox optionCheckBox;

		/// <summary>图块的旋转角度.</summary>
		internal double RotationAngle;

		/// <summary>图块的名称.</summary>
		private string blockName = "";

		#endregion

		#region FUNC

		/// <summary>
		/// 按指定的属性初始化对话框.
		/// </summary>
		/// <param name="drawArea">指定一个QuataFen绘图区.</param>
		public PointEditorForm( sdDrawArea drawArea )
		{
			// Throws a LicenseException before any control is built if the license provider
			// refuses this type.
			LicenseManager.Validate(typeof(PointEditorForm));

			this.drawArea = drawArea;

			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// 清除所有资源.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// 生成对话框.
		/// </summary>
		private void InitializeComponent()
		{
			this.blockLabel = new System.Windows.Forms.Label();
			this.blockComboBox = new System.Windows.Forms.ComboBox();
			this.pickButton = new System.Windows.Forms.Button();
			this.infoLabel = new System.Windows.Forms.Label();
			this.scaleGroupBox = new System.Windows.Forms.GroupBox();
			this.optionCheckBox = new System.Windows.Forms.CheckBox();
			this.ScaleZTextBox = new System.Windows.Forms.TextBox();
			this.ScaleYTextBox = new System.Windows.Forms.TextBox();
			this.ScaleXTextBox = new System.Windows.Forms.TextBox();
			this.scaleZLabel = new System.Windows.Forms.Label();
			this.scaleYLabel = new System.Windows.Forms.Label();
			this.scaleXLabel = new System.Windows.Forms.Label();
			this.offsetGroupBox = new System.Windows.Forms.GroupBox();
			this.ZTextBox = new System.Windows.Forms.TextBox();
			this.YTextBox = new System.Windows.Forms.TextBox();
			this.XTextBox = new System.Windows.Forms.TextBox();
			this.zLabel = new System.Windows.Forms.Label();
			this.yLabel = new System.Windows.Forms.Label();
			this.xLabel = new System.Windows.Forms.Label();
			this.rotationGroupBox = new System.Windows.Forms.GroupBox();
			this.valueLabel = new System.Windows.Forms.Label();
			this.ValueTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.scaleGroupBox.SuspendLayout();
			this.offsetGroupBox.SuspendLayout();
			this.rotationGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// blockLabel
			// 
			this.blockLabel.Location = new System.Drawing.Point( 50, 24 );
			this.blockLabel.Name = StringTable.StringTable.aml(29958);
			this.blockLabel.Size = new System.Drawing.Size( 72, 16 );
			this.blockLabel.TabIndex = 0;
			this.blockLabel.Text = StringTable.StringTable.aml(29974);
			// 
			// blockComboBox
			// 
			this.blockComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.blockComboBox.Location = new System.Drawing.Point( 136, 24 );
			this.blockComboBox.Name = StringTable.StringTable.aml(30004);
			this.blockComboBox.Size = new System.Drawing.Size( 296, 21 );
			this.blockComboBox.TabIndex = 1;
			// 
			// pickButton
			// 
			this.pickButton.Location = new System.Drawing.Point( 456, 24 );
			this.pickButton.Name = StringTable.StringTable.aml(30032);
			this.pickButton.Size = new System.Drawing.Size( 75, 23 );
			this.pickButton.TabIndex = 2;
			this.pickButton.Text = StringTable.StringTable.aml(30054);
			this.pickButton.Click += new System.EventHandler( PickButton_Click );
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point( 50, 60 );
			this.infoLabel.Name = StringTable.StringTable.aml(30070);
			this.infoLabel.Size = new System.Drawing.Size( 40, 16 );
			this.infoLabel.TabIndex = 3;
			this.infoLabel.Text = StringTable.StringTable.aml(30084);
			// 
			// scaleGroupBox
			// 
			this.scaleGroupBox.Controls.Add( this.optionCheckBox );
			this.scaleGroupBox.Controls.Add( this.ScaleZTextBox );
			this.scaleGroupBox.Controls.Add( this.ScaleYTextBox );
			this.scaleGroupBox.Controls.Add( this.ScaleXTextBox );
			this.scaleGroupBox.Controls.Add( this.scaleZLabel );
			this.scaleGroupBox.Controls.Add( this.scaleYLabel );
			this.scaleGroupBox.Controls.Add( this.scaleXLabel );
			this.scaleGroupBox.Location = new System.Drawing.Point( 34, 100 );
			this.scaleGroupBox.Name = StringTable.StringTable.aml(30100);
			this.scaleGroupBox.Size = new System.Drawing.Size( 175, 146 );
			this.scaleGroupBox.TabIndex = 4;
			this.scaleGroupBox.TabStop = false;
			this.scaleGroupBox.Text = StringTable.StringTable.aml(30122);
			// 
			// optionCheckBox
			// 
			this.optionCheckBox.AutoSize = true;
			this.optionCheckBox.Location = new System.Drawing.Point( 19, 114 );
			this.optionCheckBox.Name = StringTable.StringTable.aml(30156);
			this.optionCheckBox.Size = new System.Drawing.Size( 113, 17 );
			this.optionCheckBox.TabIndex = 14;
			this.optionCheckBox.Text = StringTable.StringTable.aml(30178);
			this.optionCheckBox.UseVisualStyleBackColor = true;
			// 
			// ScaleZTextBox
			// 
			this.ScaleZTextBox.Location = new System.Drawing.Point( 42, 79 );
			this.ScaleZTextBox.Name = StringTable.StringTable.aml(30216);
			this.ScaleZTextBox.Size = new System.Drawing.Size( 110, 20 );
			this.ScaleZTextBox.TabIndex = 13;
			this.ScaleZTextBox.TextChanged += new System.EventHandler( ScaleZTextBox_TextChanged );
			// 
			// ScaleYTextBox
			// 
			this.ScaleYTextBox.Location = new System.Drawing.Point( 42, 53 );
			this.ScaleYTextBox.Name = StringTable.StringTable.aml(30228);
			this.ScaleYTextBox.Size = new System.Drawing.Size( 110, 20 );
			this.ScaleYTextBox.TabIndex = 12;
			this.ScaleYTextBox.TextChanged += new System.EventHandler( ScaleYTextBox_TextChanged );
			// 
			// ScaleXTextBox
			// 
			this.ScaleXTextBox.Location = new System.Drawing.Point( 42, 27 );
			this.ScaleXTextBox.Name = StringTable.StringTable.aml(30240);
			this.ScaleXTextBox.Size = new System.Drawing.Size( 110, 20 );
			this.ScaleXTextBox.TabIndex = 11;
			this.ScaleXTextBox.TextChanged += new System.EventHandler( ScaleXTextBox_TextChanged );
			// 
			// scaleZLabel
			// 
			this.scaleZLabel.AutoSize = true;
			this.scaleZLabel.Location = new System.Drawing.Point( 16, 79 );
			this.scaleZLabel.Name = StringTable.StringTable.aml(30252);
			this.scaleZLabel.Size = new System.Drawing.Size( 20, 13 );
			this.scaleZLabel.TabIndex = 10;
			this.scaleZLabel.Text = StringTable.StringTable.aml(30268);
			// 
			// scaleYLabel
			// 
			this.scaleYLabel.AutoSize = true;
			this.scaleYLabel.Location = new System.Drawing.Point( 16, 56 );
			this.scaleYLabel.Name = StringTable.StringTable.aml(30278);
			this.scaleYLabel.Size = new System.Drawing.Size( 20, 13 );
			this.scaleYLabel.TabIndex = 9;
			this.scaleYLabel.Text = StringTable.StringTable.aml(30294);
			// 
			// scaleXLabel
			// 
			this.scaleXLabel.AutoSize = true;
			this.scaleXLabel.Location = new System.Drawing.Point( 16, 31 );
			this.scaleXLabel.Name = StringTable.StringTable.aml(30304);
			this.scaleXLabel.Size = new System.Drawing.Size( 20, 13 );
			this.scaleXLabel.TabIndex = 8;
			this.scaleXLabel.Text = StringTable.StringTable.aml(30320);
			// 
			// offsetGroupBox
			// 
			this.offsetGroupBox.Controls.Add( this.ZTextBox );
			this.offsetGroupBox.Controls.Add( this.YTextBox );
			this.offsetGroupBox.Controls.Add( this.XTextBox );
			this.offsetGroupBox.Controls.Add( this.zLabel );
			this.offsetGroupBox.Controls.Add( this.yLabel );
			this.offsetGroupBox.Controls.Add( this.xLabel );
			this.offsetGroupBox.Location = new System.Drawing.Point( 215, 100 );
			this.offsetGroupBox.Name = StringTable.StringTable.aml(30330);
			this.offsetGroupBox.Size = new System.Drawing.Size( 182, 119 );
			this.offsetGroupBox.TabIndex = 5;
			this.offsetGroupBox.TabStop = false;
			this.offsetGroupBox.Text = StringTable.StringTable.aml(30352);
			// 
			// ZTextBox
			// 
			this.ZTextBox.Location = new System.Drawing.Point( 47, 79 );
			this.ZTextBox.Name = StringTable.StringTable.aml(30366);
			this.ZTextBox.Size = new System.Drawing.Size( 110, 20 );
			this.ZTextBox.TabIndex = 13;
			this.ZTextBox.TextChanged += new System.EventHandler( ZTextBox_TextChanged );
			// 
			// YTextBox
			// 
			this.YTextBox.Location = new System.Drawing.Point( 47, 53 );
			this.YTextBox.Name = StringTable.StringTable.aml(30380);
			this.YTextBox.Size = new System.Drawing.Size( 110, 20 );
			this.YTextBox.TabIndex = 12;
			this.YTextBox.TextChanged += new System.EventHandler( YTextBox_TextChanged );
			// 
			// XTextBox
			// 
			this.XTextBox.Location = new System.Drawing.Point( 47, 27 );
			this.XTextBox.Name = StringTable.StringTable.aml(30394);
			this.XTextBox.Size = new System.Drawing.Size( 110, 20 );
			this.XTextBox.TabIndex = 11;
			this.XTextBox.TextChanged += new System.EventHandler( XTextBox_TextChanged );
			// 
			// zLabel
			// 
			this.zLabel.AutoSize = true;
			this.zLabel.Location = new System.Drawing.Point( 21, 79 );
			this.zLabel.Name = StringTable.StringTable.aml(30408);
			this.zLabel.Size = new System.Drawing.Size( 20, 13 );
			this.zLabel.TabIndex = 10;
			this.zLabel.Text = StringTable.StringTable.aml(30424);
			// 
			// yLabel
			// 
			this.yLabel.AutoSize = true;
			this.yLabel.Location = new System.Drawing.Point( 21, 56 );
			this.yLabel.Name = StringTable.StringTable.aml(30434);
			this.yLabel.Size = new System.Drawing.Size( 20, 13 );
			this.yLabel.TabIndex = 9;
			this.yLabel.Text = StringTable.StringTable.aml(30450);
			// 
			// xLabel
			// 
			this.xLabel.AutoSize = true;
			this.xLabel.Location = new System.Drawing.Point( 21, 31 );
			this.xLabel.Name = StringTable.StringTable.aml(30460);
			this.xLabel.Size = new System.Drawing.Size( 20, 13 );
			this.xLabel.TabIndex = 8;
			this.xLabel.Text = StringTable.StringTable.aml(30476);
			// 
			// rotationGroupBox
			// 
			this.rotationGroupBox.Controls.Add( this.valueLabel );
			this.rotationGroupBox.Controls.Add( this.ValueTextBox );
			this.rotationGroupBox.Location = new System.Drawing.Point( 403, 100 );
			this.rotationGroupBox.Name = StringTable.StringTable.aml(30486);
			this.rotationGroupBox.Size = new System.Drawing.Size( 187, 119 );
			this.rotationGroupBox.TabIndex = 6;
			this.rotationGroupBox.TabStop = false;
			this.rotationGroupBox.Text = StringTable.StringTable.aml(30508);
			// 
			// valueLabel
			// 
			this.valueLabel.AutoSize = true;
			this.valueLabel.Location = new System.Drawing.Point( 17, 34 );
			this.valueLabel.Name = StringTable.StringTable.aml(30528);
			this.valueLabel.Size = new System.Drawing.Size( 40, 13 );
			this.valueLabel.TabIndex = 13;
			this.valueLabel.Text = StringTable.StringTable.aml(30544);
			// 
			// ValueTextBox
			// 
			this.ValueTextBox.Location = new System.Drawing.Point( 65, 32 );
			this.ValueTextBox.Name = StringTable.StringTable.aml(30562);
			this.ValueTextBox.Size = new System.Drawing.Size( 110, 20 );
			this.ValueTextBox.TabIndex = 12;
			this.ValueTextBox.TextChanged += new System.EventHandler( ValueTextBox_TextChanged );
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point( 239, 265 );
			this.okButton.Name = StringTable.StringTable.aml(30582);
			this.okButton.Size = new System.Drawing.Size( 75, 23 );
			this.okButton.TabIndex = 7;
			this.okButton.Text = StringTable.StringTable.aml(30596);
			this.okButton.Click += new System.EventHandler( OkButton_Click );
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point( 343, 265 );
			this.cancelButton.Name = StringTable.StringTable.aml(30604);
			this.cancelButton.Size = new System.Drawing.Size( 75, 23 );
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = StringTable.StringTable.aml(30622);
			// 
			// PointEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 602, 301 );
			this.Controls.Add( this.cancelButton );
			this.Controls.Add( this.okButton );
			this.Controls.Add( this.rotationGroupBox );
			this.Controls.Add( this.offsetGroupBox );
			this.Controls.Add( this.scaleGroupBox );
			this.Controls.Add( this.infoLabel );
			this.Controls.Add( this.pickButton );
			this.Controls.Add( this.blockComboBox );
			this.Controls.Add( this.blockLabel );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = StringTable.StringTable.aml(30638);
			this.Text = StringTable.StringTable.aml(30672);
			this.Load += new System.EventHandler( Form_Load );
			this.scaleGroupBox.ResumeLayout( false );
			this.scaleGroupBox.PerformLayout();
			this.offsetGroupBox.ResumeLayout( false );
			this.offsetGroupBox.PerformLayout();
			this.rotationGroupBox.ResumeLayout( false );
			this.rotationGroupBox.PerformLayout();
			this.ResumeLayout( false );
		}

		/// <summary>
		/// 使用对话框设置的参数变换指定的图块对象.
		/// </summary>
		private void OkButton_Click( object sender, System.EventArgs e )
		{
			// With no selection, e.g. after FindString returned -1 in Load, the name is empty and
			// no lookup is done.
			string selected = this.blockComboBox.SelectedItem != null ? this.blockComboBox.SelectedItem.ToString() : "";

			//检查图块是否存在
			sdBlock block = selected != "" ? this.drawArea.Blocks.Find( selected ) : null;
			// Only a name that Find resolves is remembered; otherwise lastCommand is cleared, and
			// the next Load keeps the first entry selected.
			if ( block != null )
			{
				this.drawArea.lastCommand = selected;
			}
			else
			{
				this.drawArea.lastCommand = "";
			}


			//取得所有变换参数
			this.ParseInputs();
		}
			
		/// <summary>
		/// 初始化.
		/// </summary>
		private void Form_Load( object sender, System.EventArgs e )
		{
			//
			//图块定义为空时，退出
			//
			if ( this.drawArea.Blocks.m_blocks.Count >= 1 )
			{
				// Reached only when at least one block exists; with none, the list stays empty and
				// the boxes are still reset.
				System.Collections.IDictionaryEnumerator entries = this.drawArea.Blocks.m_blocks.GetEnumerator();
				while ( entries.MoveNext() )
				{
					sdBlock block = entries.Value as sdBlock;
					// Names follow the dictionary's enumeration order, so index 0 below is
					// whichever block comes first.
					this.blockComboBox.Items.Add( block.Name );
				}

				if ( this.blockComboBox.Items.Count == 0 )
				{
					MessageBox.Show( StringTable.StringTable.aml(30688) );
					// Returning here skips ResetFields and leaves the text boxes empty.
					return;
				}

				//缺省值
				this.blockComboBox.SelectedIndex = 0;

				//从绘图区中查找.
				if ( this.drawArea.lastCommand != "" )
				{
					// FindString matches the start of an item without regard to case, or returns
					// -1, which clears the selection; e.g. lastCommand "Bolt" selects "Bolt2" if
					// that comes first.
					this.blockComboBox.SelectedIndex = this.blockComboBox.FindString( this.drawArea.lastCommand );
				}
			}

			//清空
			this.ResetFields();
		}

		/// <summary>
		/// 清空。
		/// </summary>
		internal void ResetFields()
		{
			// Assigning here fires ScaleXTextBox_TextChanged, which empties the box unless the
			// value parses as a double.
			this.ScaleXTextBox.Text = StringTable.StringTable.aml(30720);
			this.ScaleYTextBox.Text = StringTable.StringTable.aml(30736);
			this.ScaleZTextBox.Text = StringTable.StringTable.aml(30752);

			this.ScaleXTextBox.Enabled = false;
			this.ScaleYTextBox.Enabled = false;
			this.ScaleZTextBox.Enabled = false;

			///
			///变换(移动)
			///		
			this.XTextBox.Text = StringTable.StringTable.aml(30768);
			this.YTextBox.Text = StringTable.StringTable.aml(30784);
			this.ZTextBox.Text = StringTable.StringTable.aml(30800);

			///
			///变换(旋转)
			///
			this.ValueTextBox.Text = StringTable.StringTable.aml(30816);
		}

		/// <summary>
		/// 从变换面板取得一切变换参数.
		/// 中心，z轴，基准角度，旋转角度.
		/// </summary>
		internal void ParseInputs()
		{
			///
			///移动
			///
			double.TryParse( this.XTextBox.Text, out this.CurrentPoint.x );
			// A failed parse writes 0, so X "12.5", Y "" and Z "a" give (12.5, 0, 0); parsing uses
			// the current culture.
			double.TryParse( this.YTextBox.Text, out this.CurrentPoint.y );
			double.TryParse( this.ZTextBox.Text, out this.CurrentPoint.z );

			// DefaultPoint is read from the same three boxes as CurrentPoint.
			double.TryParse( this.XTextBox.Text, out this.DefaultPoint.x );
			double.TryParse( this.YTextBox.Text, out this.DefaultPoint.y );
			double.TryParse( this.ZTextBox.Text, out this.DefaultPoint.z );


			///
			///旋转
			///
			double.TryParse( this.ValueTextBox.Text, out this.RotationAngle );
		}

		/// <summary>
		/// Closes the dialog for a click in the drawing, as the block dialog's Pick point does: the
		/// insert command puts the click into X, Y and Z and shows the dialog again as it was left.
		/// </summary>
		private void PickButton_Click( object sender, System.EventArgs e )
		{
			// Shown again, the dialog keeps its fields, which Load would fill afresh.
			this.Load -= new System.EventHandler( Form_Load );
			// Any result but None closes a modal dialog, and Retry sets this apart from OK and
			// Cancel; without the unhook, another showing would rerun Form_Load and add each block
			// name again.
			this.DialogResult = DialogResult.Retry;
		}
			
		/// <summary></summary>
		private void ScaleXTextBox_TextChanged( object sender, System.EventArgs e )
		{
			double tmp = 0D;
			// Text that is not a whole double, e.g. "1.5x" or a lone "-", empties the box; the
			// call raised by clearing sets empty text on an empty box, so it stops there.
			if ( double.TryParse( this.ScaleXTextBox.Text, out tmp ) )
			{
				return;
			}
			this.ScaleXTextBox.Text = "";
		}

		/// <summary></summary>
		private void ScaleYTextBox_TextChanged( object sender, System.EventArgs e )
		{
		}

		/// <summary></summary>
		private void ScaleZTextBox_TextChanged( object sender, System.EventArgs e )
		{
		}

		/// <summary></summary>
		private void XTextBox_TextChanged( object sender, System.EventArgs e )
		{
		}
			
		/// <summary></summary>
		private void YTextBox_TextChanged( object sender, System.EventArgs e )
		{
		}

		/// <summary></summary>
		private void ZTextBox_TextChanged( object sender, System.EventArgs e )
		{
		}
		/// <summary></summary>
		private void ValueTextBox_TextChanged( object sender, System.EventArgs e )
		{
		}

		#endregion
	}
	#endregion
}
