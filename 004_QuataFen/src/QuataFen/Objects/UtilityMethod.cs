using System.ComponentModel;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class UtilityMethod
    {
        private readonly sdDrawArea drawArea;

        public UtilityMethod(sdDrawArea area)
        {
            LicenseManager.Validate(typeof(UtilityMethod));
            drawArea = area;
        }

        /// <summary>
        /// Lets the user give a window on the control, by two clicks or a drag, and selects with it
        /// by mode. The program's messages are handled while it waits; a control closed meanwhile
        /// selects nothing.
        /// </summary>
        public sdSelect GetWindowSelect(SelectionMode mode)
        {
            sdSelect select = new sdSelect(drawArea);
            Point2D corner, opposite;
            if (drawArea.WaitForWindow(out corner, out opposite))
                select.SelectRect(mode, corner, opposite);
            return select;
        }
    }
}
