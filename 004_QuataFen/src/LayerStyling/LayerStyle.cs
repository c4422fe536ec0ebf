/*
 * Holds the line style for one layer of a draw area: its color, line type and line width. The
 * layer can be set directly, or chosen by name through LayerName, which looks it up in the draw
 * area given to the constructor.
 */
using System.Drawing;
using System.ComponentModel;

using QuataFen.Objects;
using QuataFen.Objects.Constants;

namespace LayerStyling
{
    [System.ComponentModel.LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class LayerStyle
    {
        /// <summary>
        /// Set directly by SetLayer or by assigning LayerName; SetLayer does not update
        /// CurrentLayerName, so the two can disagree.
        /// </summary>
        private QuataFen.Objects.sdLayer layer;
        private System.Drawing.Color color;
        private QuataFen.Objects.Constants.EnumLineType lineType;
        private float lineWidth;

        internal QuataFen.Objects.sdDrawArea DrawArea;
        internal string CurrentLayerName;


        public QuataFen.Objects.sdLayer GetLayer()
        {
            return layer;
        }

        public void SetLayer(QuataFen.Objects.sdLayer value)
        {
            layer = value;
        }

        public System.Drawing.Color GetColor()
        {
            return color;
        }

        public void SetColor(System.Drawing.Color value)
        {
            color = value;
        }

        public QuataFen.Objects.Constants.EnumLineType GetLineType()
        {
            return lineType;
        }

        public void SetLineType(QuataFen.Objects.Constants.EnumLineType value)
        {
            lineType = value;
        }

        public float GetLineWidth()
        {
            return lineWidth;
        }

        public void SetLineWidth(float value)
        {
            lineWidth = value;
        }

        [TypeConverter(typeof(LayerNameConverter))]
        public string LayerName
        {
            get
            {
                return CurrentLayerName;
            }
            set
            {
                CurrentLayerName = value;
                // Needs DrawArea, which the constructor sets.
                layer = DrawArea.Layers.Find(value);
            }
        }

        //Constructor
        public LayerStyle(QuataFen.Objects.sdDrawArea value)
        {
            // Runs first, so a failed license check throws before any state is set.
            LicenseManager.Validate(typeof(LayerStyle));
            RuntimeSupport.Bootstrapper.Initialize();
            // Only the name gets a default; the layer stays unset until LayerName or SetLayer
            // assigns it.
            CurrentLayerName = StringTable.StringTable.GetString(59734);
            DrawArea = value;
        }


    }
}
