using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects
{
    /// <summary>
    /// The entities selected in a drawing. Entities that the control's own picking selects are
    /// flagged IsSelect, which draws them through the selected path, until they leave the
    /// selection.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdSelection
    {
        public sdSelection(sdDrawArea area)
        {
            LicenseManager.Validate(typeof(sdSelection));
            SelectedObjs = new List<sdBase>();
        }

        public List<sdBase> SelectedObjs { get; set; }

        /// <summary>Empties the selection.</summary>
        public void Initialize()
        {
            for (int i = 0; i < SelectedObjs.Count; i++)
                SelectedObjs[i].IsSelect = false;
            SelectedObjs.Clear();
        }

        /// <summary>Releases the selection: it is emptied, and its owner lets go of it.</summary>
        public void Release()
        {
            Initialize();
        }

        /// <summary>The selection becomes exactly these entities.</summary>
        internal void Select(List<sdBase> entities)
        {
            Initialize();
            for (int i = 0; i < entities.Count; i++)
                entities[i].IsSelect = true;
            SelectedObjs.AddRange(entities);
        }
    }
}
