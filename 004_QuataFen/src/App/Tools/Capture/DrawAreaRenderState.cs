/*
 * The constructor builds a scrollable form holding one picture box at the origin. SetImage puts a
 * bitmap in the box and sizes the window to fit, and ShowDialog blocks until the user closes it.
 * Dispose detaches the image before tearing the form down, and it can be called more than once.
 */
using System;
using System.Collections.Generic;
using QuataFen.Objects;
using System.Drawing;
using System.Windows.Forms;

namespace App.Tools.Capture
{
    /// <summary>
    /// The modal window that shows a captured image at its own size; the image stays the
    /// caller's to dispose.
    /// </summary>
    public class DrawAreaRenderState : System.IDisposable
    {
        private Form form;
        private PictureBox pictureBox;

        internal DrawAreaRenderState(ImageCaptureTool tool, sdDrawArea drawArea)
        {
            form = new Form();
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowInTaskbar = false;
            form.MinimizeBox = false;
            form.AutoScroll = true;
            pictureBox = new PictureBox();
            pictureBox.Location = new Point(0, 0);
            // AutoSize gives the picture box the image's own size, so the form's AutoScroll adds
            // scroll bars when the image is larger than the client area.
            pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            form.Controls.Add(pictureBox);
        }

        public void SetImage(Bitmap image)
        {
            pictureBox.Image = image;
            if (image != null)
            {
                // The client area is the image size capped at three quarters of the primary
                // screen's working area. For example, a 3000×500 image on a 1920×1040 area gives
                // 1440×500, scrolled horizontally.
                Rectangle screen = Screen.PrimaryScreen.WorkingArea;
                form.ClientSize = new Size(Math.Min(image.Width, screen.Width * 3 / 4), Math.Min(image.Height, screen.Height * 3 / 4));
            }
        }

        public void ShowDialog()
        {
            form.ShowDialog();
        }

        public void Dispose()
        {
            // A repeated Dispose returns here because form is cleared below.
            if (form == null)
                return;
            // Detaches the caller's bitmap, which this class does not dispose, before the form and
            // its picture box are disposed.
            pictureBox.Image = null;
            form.Dispose();
            form = null;
        }
    }
}
