namespace Selection
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.butSelect = new System.Windows.Forms.Button();
            this.butAutoSelect = new System.Windows.Forms.Button();
            this.quataFenCtrl = new QuataFen.Professional.QuataFenCtrl();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.butBuildIn = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // butSelect
            // 
            this.butSelect.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butSelect.Location = new System.Drawing.Point(647, 91);
            this.butSelect.Name = "butSelect";
            this.butSelect.Size = new System.Drawing.Size(75, 23);
            this.butSelect.TabIndex = 1;
            this.butSelect.Text = "Select";
            this.butSelect.UseVisualStyleBackColor = true;
            this.butSelect.Click += new System.EventHandler(this.butSelect_Click);
            // 
            // butAutoSelect
            // 
            this.butAutoSelect.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butAutoSelect.Location = new System.Drawing.Point(647, 133);
            this.butAutoSelect.Name = "butAutoSelect";
            this.butAutoSelect.Size = new System.Drawing.Size(75, 23);
            this.butAutoSelect.TabIndex = 2;
            this.butAutoSelect.Text = "Auto Select";
            this.butAutoSelect.UseVisualStyleBackColor = true;
            this.butAutoSelect.Click += new System.EventHandler(this.butAutoSelect_Click);
            // 
            // quataFenCtrl
            // 
            this.quataFenCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.quataFenCtrl.Location = new System.Drawing.Point(0, 0);
            this.quataFenCtrl.Name = "quataFenCtrl";
            this.quataFenCtrl.Size = new System.Drawing.Size(575, 587);
            this.quataFenCtrl.TabIndex = 0;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.propertyGrid1.Location = new System.Drawing.Point(581, 245);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(225, 327);
            this.propertyGrid1.TabIndex = 3;
            // 
            // butBuildIn
            // 
            this.butBuildIn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butBuildIn.Location = new System.Drawing.Point(647, 50);
            this.butBuildIn.Name = "butBuildIn";
            this.butBuildIn.Size = new System.Drawing.Size(75, 23);
            this.butBuildIn.TabIndex = 4;
            this.butBuildIn.Text = "Built In";
            this.butBuildIn.UseVisualStyleBackColor = true;
            this.butBuildIn.Click += new System.EventHandler(this.butBuildIn_Click);
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button1.Location = new System.Drawing.Point(647, 178);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "Clear";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(818, 584);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.butBuildIn);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.butAutoSelect);
            this.Controls.Add(this.butSelect);
            this.Controls.Add(this.quataFenCtrl);
            this.Name = "Form1";
            this.Text = "Selection";
            this.ResumeLayout(false);

        }

        #endregion

        private QuataFen.Professional.QuataFenCtrl quataFenCtrl;
        private System.Windows.Forms.Button butSelect;
        private System.Windows.Forms.Button butAutoSelect;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button butBuildIn;
        private System.Windows.Forms.Button button1;
    }
}
