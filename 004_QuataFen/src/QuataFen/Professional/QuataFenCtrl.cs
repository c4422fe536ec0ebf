using System;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Misc;

namespace QuataFen.Professional
{
    /// <summary>
    /// The drawing control that programs place on their forms. It owns its document and hands
    /// its paint, resize and mouse events to it; the document draws the whole client area.
    /// </summary>
    public class QuataFenCtrl : UserControl
    {
        private readonly sdDocument document;

        public QuataFenCtrl()
        {
            document = new sdDocument(this);
        }

        public sdDocument Document
        {
            get { return document; }
        }

        public sdBackGroundColor BackgroundColor
        {
            get { return document.BackgroundColor; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            document.Refresh();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            document.HandleMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            document.HandleMouseMove(e);
        }

        /// <summary>The document takes the mouse first, so a program's MouseUp sees what it picked.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            document.HandleMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            document.HandleKeyDown(e);
        }
    }
}
