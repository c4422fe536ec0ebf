using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuataFen.Objects.Collections
{
    /// <summary>
    /// The drawing's layers by name. Layer "0" always exists. Names are compared without regard
    /// to case, as DXF does.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdLayers
    {
        internal const string DefaultLayer = "0";

        private sdDrawArea drawArea;
        private Hashtable layers;

        public sdLayers(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(sdLayers));
            this.drawArea = drawArea;
            layers = new Hashtable(StringComparer.OrdinalIgnoreCase);
            Add(DefaultLayer);
        }

        public sdDrawArea DrawArea
        {
            get { return drawArea; }
            set { drawArea = value; }
        }

        /// <summary>
        /// The layers keyed by name.
        /// </summary>
        public Hashtable Layers
        {
            get { return layers; }
            set { layers = value; }
        }

        /// <summary>
        /// Returns the layer with this name, adding it first when there is none.
        /// </summary>
        public sdLayer Add(string name)
        {
            sdLayer layer = Find(name);
            if (layer == null)
            {
                layer = new sdLayer(name, this);
                layers[name] = layer;
            }
            return layer;
        }

        public sdLayer Find(string name)
        {
            return layers[name] as sdLayer;
        }

        /// <summary>
        /// Sorts the layers into those no entity lies on, of the drawing or of a block, which a
        /// purge removes, and those it keeps; layer "0" and the active layer are always kept.
        /// </summary>
        public void PurgeElement(out ArrayList unused, out ArrayList used)
        {
            unused = new ArrayList();
            used = new ArrayList();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            names.Add(DefaultLayer);
            names.Add(drawArea.ActiveLayer.Name);
            foreach (sdBase entity in drawArea.AllEntities())
                names.Add(entity.LayerName);
            foreach (sdLayer layer in layers.Values)
                (names.Contains(layer.Name) ? used : unused).Add(layer);
        }
    }
}
