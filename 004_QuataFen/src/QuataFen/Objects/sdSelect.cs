using System.Collections.Generic;
using System.ComponentModel;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A selection of entities of a drawing made by a program, apart from the drawing's own
    /// Selections: SelectRect fills SelectedObjs, ApplyFilter narrows them.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdSelect
    {
        private readonly sdDrawArea document;

        public sdSelect(sdDrawArea document)
        {
            LicenseManager.Validate(typeof(sdSelect));
            this.document = document;
            SelectedObjs = new List<sdBase>();
        }

        public List<sdBase> SelectedObjs { get; set; }

        /// <summary>
        /// Selects with the window between two control pixels, as the entities are drawn now:
        /// AllInWindow takes those drawn entirely inside it, CrossWindow those drawn inside it or
        /// across its edge, All every entity whatever the window.
        /// </summary>
        public void SelectRect(SelectionMode mode, Point2D corner, Point2D opposite)
        {
            SelectedObjs = document.SelectInWindow(mode, corner, opposite);
        }

        /// <summary>Keeps only the selected entities that the filter accepts.</summary>
        public void ApplyFilter(sdFilterObject filter)
        {
            SelectedObjs.RemoveAll(entity => !filter.Types.Contains(entity.GetType().Name));
        }
    }
}
