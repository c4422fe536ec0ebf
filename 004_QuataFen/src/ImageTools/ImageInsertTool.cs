using System.Windows.Forms;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ImageTools
{
    /// <summary>
    /// This tool inserts images into the drawing area.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class ImageInsertTool : DrawAreaTool
    {
        #region Fields (1) 

        // Image being inserted.
        private QuataFen.Objects.sdImage m_curImage;
        #endregion Fields 

        #region Constructors (1) 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageInsertTool()
        {
            LicenseManager.Validate(typeof(ImageInsertTool));
        }
        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (4) 

        /// <summary>
        /// This method is called when the left mouse button is down.
        /// </summary>
        /// <param name="area">Drawing area.</param>
        /// <param name="e">Point at which the left mouse button is down.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseDown(sdDrawArea area, MouseEventArgs e)
        {
			// Clearing the ended flag keeps the tool active while the image is placed.
			this.m_bEnded = false;

            Point2D pt = new Point2D(e.X, e.Y);

            // A new image is only started when none is in progress; while an image is held, the
            // click does nothing.
            if (m_curImage == null)
            {
                // Gets position.
                Point3D insertionPoint;

                OpenFileDialog dialog = new OpenFileDialog();
                // The filter and title come from the string table, so their text is set there and
                // not here.
                dialog.Filter = StringTable.StringTable.GetString(31142);
                dialog.Title = StringTable.StringTable.GetString(31248);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The image is placed at the clicked point, taken when the dialog closes with
                    // OK.
                    insertionPoint = area.GetMapPoint(pt);

                    // Allocate a new texture.
                    QuataFen.Objects.sdTextureItem sample = area.TextureMng.Add(dialog.FileName);
                    // Adds a image to display window.
                    m_curImage = area.AddImage(sample, insertionPoint, 1.0, 0);
                    area.RegisterNewObject(m_curImage);

                    // Draws a image on display window.
                    InitializeDrawing(area);
                    // The image is placed at once on one click, so the reference is dropped to let
                    // the next click insert another image.
                    m_curImage = null;
                }
                else
                {
                    // If the dialog is cancelled, the tool is reset and ended the same way as a
                    // mouse-up.
                    Initialize(area);
                    m_curImage = null;
                    base.OnMouseUp(area, e);
                }
            }
        }

        /// <summary>
        /// This method is called when the mouse moves.
        /// </summary>
        /// <param name="area">Drawing area.</param>
        /// <param name="e">Point at which the mouse moves.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseMove(sdDrawArea area, MouseEventArgs e)
        {
        }

        /// <summary>
        /// This method is called when the left mouse button is up.
        /// </summary>
        /// <param name="area">Drawing area.</param>
        /// <param name="e">Point at which the left mouse button is up.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseUp(sdDrawArea area, MouseEventArgs e)
        {
            base.OnMouseUp(area, e);
        }

        /// <summary>
        /// This method is called when a key is pressed.
        /// </summary>
        /// <param name="area">Drawing area.</param>
        /// <param name="e">Key associated with the message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void KeyDown(sdDrawArea area, KeyEventArgs e)
        {
            if (e.KeyValue == (int)System.Windows.Forms.Keys.Escape) // ESC
            {
                if (m_curImage != null)
                {
                    // On Escape, a pending image is regenerated before it is released, and the
                    // tool is reset either way.
                    m_curImage.Regen();
                    m_curImage = null;
                }

                InitializeDrawing(area);
            }
        } 
        #endregion Methods 
    }
}
