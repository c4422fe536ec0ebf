/*
 * Lets the user rotate the active view by dragging. On press it sets the rotation centre from the
 * area's added objects and starts a ROTATE navigation. Each move with the left button held rotates
 * and redraws the view, and release ends the navigation. The view is flagged as not moved on
 * press, and as moved once a drag or release happens.
 */
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using System.Windows.Forms;

using System.ComponentModel;

namespace Drawing.Navigation
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class RotateViewTool:DrawAreaTool
    {
        #region construct

        public RotateViewTool()
        {
            LicenseManager.Validate(typeof(RotateViewTool));
        }
        #endregion

        #region override methods

        public override void OnMouseDown(sdDrawArea area, MouseEventArgs e)
        {
            area.Rotate3DCtr = area.ActiveView.GetCenterPoint(area.addedObjects);
            area.BeginNavigation(e, ViewNavigation.ROTATE);
            area.ActiveView.SetViewMoved(false);
            area.Refresh();
        }

       
        public override void OnMouseUp(sdDrawArea area, MouseEventArgs e)
        {
            area.EndNavigation(e, ViewNavigation.ROTATE);
            area.ActiveView.SetViewMoved(true);
        }

        public override void OnMouseMove(sdDrawArea area, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                area.ActiveView.SetViewMoved(true);
                area.Navigate(e, ViewNavigation.ROTATE);
                area.Refresh();
            }
        }

        
        /// <summary>
        /// Key presses are ignored by this tool.
        /// </summary>
        public override void KeyDown(sdDrawArea area, KeyEventArgs e)
        {
        }
        #endregion
    }
}
