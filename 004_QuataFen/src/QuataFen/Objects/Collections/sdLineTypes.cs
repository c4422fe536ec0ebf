using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using QuataFen.Objects.Constants;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's line type table. It always holds the continuous line type; ByLayer and
    /// ByBlock are modes rather than entries, but Find resolves their names too. Names are
    /// compared without regard to case, as DXF does.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdLineTypes
    {
        private sdDrawArea drawArea;
        private List<sdLineType> lineTypes;

        public sdLineTypes(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(sdLineTypes));
            this.drawArea = drawArea;
            lineTypes = new List<sdLineType>();
            lineTypes.Add(new sdLineType());
        }

        public List<sdLineType> LineTypeList
        {
            get { return lineTypes; }
            set { lineTypes = value; }
        }

        /// <summary>
        /// Adds a line type with the given dash lengths and returns the table's entry. A name that
        /// is already there gets the new pattern.
        /// </summary>
        public sdLineType Add(string name, double[] pattern)
        {
            sdLineType lineType = FindEntry(name);
            if (lineType == null)
            {
                lineType = new sdLineType();
                lineType.Name = name;
                lineTypes.Add(lineType);
            }
            lineType.DashPattern = pattern;
            return lineType;
        }

        /// <summary>
        /// Returns a copy of the named line type for the caller to own, or null when there is none.
        /// "ByLayer" and "ByBlock" give a line type in that mode.
        /// </summary>
        public sdLineType Find(string name)
        {
            sdLineType found = new sdLineType();
            if (string.Equals(name, sdLineType.ByLayerName, StringComparison.OrdinalIgnoreCase))
            {
                found.Name = sdLineType.ByLayerName;
                found.ByLineType = ByType.ByLayer;
                return found;
            }
            if (string.Equals(name, sdLineType.ByBlockName, StringComparison.OrdinalIgnoreCase))
            {
                found.Name = sdLineType.ByBlockName;
                found.ByLineType = ByType.ByBlock;
                return found;
            }
            sdLineType entry = FindEntry(name);
            if (entry == null)
            {
                return null;
            }
            found.CopyFrom(entry);
            return found;
        }

        /// <summary>
        /// Sorts the line types into those no entity or layer draws with, which a purge removes,
        /// and those it keeps; ByLayer, ByBlock, Continuous and the active line type are always
        /// kept.
        /// </summary>
        public void PurgeElement(out ArrayList unused, out ArrayList used)
        {
            unused = new ArrayList();
            used = new ArrayList();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            names.Add(sdLineType.ByLayerName);
            names.Add(sdLineType.ByBlockName);
            names.Add(sdLineType.Continuous);
            names.Add(drawArea.ActiveLineTypeStr);
            foreach (sdBase entity in drawArea.AllEntities())
            {
                if (entity.LineType != null && entity.LineType.Name != null)
                    names.Add(entity.LineType.Name);
            }
            foreach (sdLayer layer in drawArea.Layers.Layers.Values)
            {
                if (layer.LineType != null && layer.LineType.Name != null)
                    names.Add(layer.LineType.Name);
            }
            foreach (sdLineType lineType in lineTypes)
                (names.Contains(lineType.Name) ? used : unused).Add(lineType);
        }

        private sdLineType FindEntry(string name)
        {
            foreach (sdLineType lineType in lineTypes)
            {
                if (string.Equals(lineType.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return lineType;
                }
            }
            return null;
        }
    }
}
