/*
 * Builds a small modal dialog that collects a text string and a size value in two text boxes. OK
 * and Cancel carry DialogResult values, so either button closes a ShowDialog call with that
 * result, and the caller then reads the public text and Size fields.
 */
namespace QuataFen.Objects.cForm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class FrmText : Form
    {
        private Label labelText;
        private Label labelSize;
        /// <summary>
        /// This field hides the inherited Form.Size property, so the layout code casts it to
        /// Control and writes System.Drawing.Size in full.
        /// </summary>
        public TextBox Size;
        private Button buttonOk;
        private Button buttonCancel;
        public TextBox text;
        private Container components = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmText()
        {
            // Throws a LicenseException before any control is built if the provider grants no
            // license.
            LicenseManager.Validate(typeof(FrmText));
            RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
            this.InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.labelText = new Label();
            this.Size = new TextBox();
            this.labelSize = new Label();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.text = new TextBox();
            this.SuspendLayout();

            this.labelText.Font = new Font(StringTable.StringTable.aml(71610), 8f);
            this.labelText.Location = new Point(0x18, 0x20);
            this.labelText.Name = StringTable.StringTable.aml(71654);
            this.labelText.Size = new System.Drawing.Size(0x38, 0x10);
            this.labelText.TabIndex = 2;
            this.labelText.Text = StringTable.StringTable.aml(71670);
            ((Control)this.Size).Location = new Point(0x68, 0x48);
            ((Control)this.Size).Name = StringTable.StringTable.aml(71682);
            ((Control)this.Size).Size = new System.Drawing.Size(0x38, 0x14);
            ((Control)this.Size).TabIndex = 3;
            ((Control)this.Size).Text = StringTable.StringTable.aml(71694);
            this.labelSize.Font = new Font(StringTable.StringTable.aml(71704), 8f);
            this.labelSize.Location = new Point(0x18, 0x48);
            this.labelSize.Name = StringTable.StringTable.aml(71748);
            this.labelSize.Size = new System.Drawing.Size(0x38, 0x10);
            this.labelSize.TabIndex = 4;
            this.labelSize.Text = StringTable.StringTable.aml(71764);
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(0x38, 0x68);
            this.buttonOk.Name = StringTable.StringTable.aml(71776);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = StringTable.StringTable.aml(71794);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(0x98, 0x68);
            this.buttonCancel.Name = StringTable.StringTable.aml(71802);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = StringTable.StringTable.aml(71820);
            this.text.Location = new Point(0x68, 0x18);
            this.text.Multiline = true;
            this.text.Name = StringTable.StringTable.aml(71836);
            this.text.Size = new System.Drawing.Size(0x98, 0x18);
            this.text.TabIndex = 7;
            this.text.Text = "";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            base.ClientSize = new System.Drawing.Size(0x124, 0x86);
            base.Controls.Add(this.text);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.labelSize);
            base.Controls.Add(this.Size);
            base.Controls.Add(this.labelText);
            this.Name = StringTable.StringTable.aml(71848);
            this.Text = StringTable.StringTable.aml(71866);
            this.Load += new EventHandler(this.FrmText_Load);
            this.ResumeLayout(false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FrmText_Load(object sender, EventArgs e)
        {
        }
    }
}
