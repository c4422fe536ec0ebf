/*
 * Shows a print preview of the document's drawing and prints it when the user confirms. The
 * preview control and the print dialog share one PrintDocument, so the pages the user previews are
 * the pages that print.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Common;
using QuataFen.Objects;

namespace PrintSave
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	public class FormPrint : Form
	{
		private sdDocument document;

		private IContainer components;

		private PrintDocument printDocument;

		private PrintPreviewControl previewControl;

		private Button printButton;

		private Button closeButton;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormPrint(sdDocument document)
		{
			// Validate throws when no license is granted, so the form is never built without one.
			LicenseManager.Validate(typeof(FormPrint));
			this.document = document;
			this.InitializeComponent();
		}

		/// <summary>
		/// Each page, in the preview as on paper, is one image of the drawing filling the margins.
		/// </summary>
		private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle bounds = e.MarginBounds;
			// A new image is rendered at the margin size for every page, including each preview
			// pass, and is disposed right after it is drawn.
			using (Image image = this.document.RenderGraphic.SaveImage(null, bounds.Width, bounds.Height))
			{
				e.Graphics.DrawImage(image, bounds);
			}
		}

		private void PrintButton_Click(object sender, EventArgs e)
		{
			using (PrintDialog dialog = new PrintDialog())
			{
				dialog.Document = this.printDocument;
				// The dialog edits the shared PrintDocument's printer settings, and printing
				// starts only on OK.
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.printDocument.Print();
				}
			}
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
		/// The PrintDocument is added to components so Dispose frees it. Setting closeButton as
		/// CancelButton lets Escape close the form too.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.printDocument = new PrintDocument();
			this.previewControl = new PrintPreviewControl();
			this.printButton = new Button();
			this.closeButton = new Button();
			base.SuspendLayout();
			this.components.Add(this.printDocument);
			this.printDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);
			this.previewControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.previewControl.Document = this.printDocument;
			this.previewControl.Location = new Point(12, 12);
			this.previewControl.Name = "previewControl";
			this.previewControl.Size = new Size(560, 500);
			this.previewControl.TabIndex = 0;
			this.printButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.printButton.Location = new Point(416, 526);
			this.printButton.Name = "printButton";
			this.printButton.Size = new Size(75, 23);
			this.printButton.TabIndex = 1;
			this.printButton.Text = "Print";
			this.printButton.UseVisualStyleBackColor = true;
			this.printButton.Click += new EventHandler(this.PrintButton_Click);
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(497, 526);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 2;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.closeButton;
			base.ClientSize = new Size(584, 561);
			base.Controls.Add(this.closeButton);
			base.Controls.Add(this.printButton);
			base.Controls.Add(this.previewControl);
			base.MinimizeBox = false;
			this.Name = "FormPrint";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Print";
			base.ResumeLayout(false);
		}
	}
}
