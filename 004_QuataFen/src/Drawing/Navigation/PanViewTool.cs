/*
 * Drives a pan through the drawing's navigation calls. A mouse down with any button begins a PAN
 * and marks the view as not moved. Each move with the left button held marks it moved, navigates
 * and redraws. Mouse up ends the pan, marks the view moved and redraws once more.
 */
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using System.Windows.Forms;

using System.ComponentModel;

namespace Drawing.Navigation
{
    /// <summary>
    /// Pans the view: a drag with the left button moves the drawing with the cursor.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class PanViewTool : DrawAreaTool
    {
        public PanViewTool()
        {
            // Constructing the tool throws unless LicenseKeyProvider grants a licence.
            LicenseManager.Validate(typeof(PanViewTool));
        }

        public override void OnMouseDown(sdDrawArea area, MouseEventArgs e)
        {
            area.BeginNavigation(e, ViewNavigation.PAN);
            area.ActiveView.SetViewMoved(false);
        }

        public override void OnMouseUp(sdDrawArea area, MouseEventArgs e)
        {
            area.EndNavigation(e, ViewNavigation.PAN);
            area.ActiveView.SetViewMoved(true);
            area.Refresh();
        }

        public override void OnMouseMove(sdDrawArea area, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                area.ActiveView.SetViewMoved(true);
                area.Navigate(e, ViewNavigation.PAN);
                area.Refresh();
            }
        }
    }
}
