/*
 * Exposes the display settings of one sdDrawArea, and ExpandableObjectConverter lets a property
 * grid expand it. Most properties keep no value of their own and read or write the parent's main
 * cursor, snap object or rubber band on every access. PickBoxSize keeps a copy and also pushes it
 * to the cursor, while HoverGripColor and OsnapSize live only here. Every forwarding member needs
 * the parent to be set, which the constructor does before using them.
 */
using System.Drawing;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using Common;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    [LicenseProvider(typeof(LicenseKeyProvider))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class sdGlobalVisualProperty
    {

        private Color hoverColor = System.Drawing.Color.FromArgb(0, 255, 0);

        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public System.Drawing.Color HoverGripColor
        {
            get { return hoverColor; }
            set
            {
                hoverColor = value;
            }
        }

        /// <summary>
        /// 当前图形的大小，根据当前的放大大小
        /// </summary>
        public double PixelSize
        {
            // Distance between the mapped images of (1,0) and (0,0), so it is the length one unit
            // along x maps to; if the mapping scales by 0.5, this returns 0.5.
            get { return _Parent.GetMapPoint(new Point2D(1, 0)).Distance(_Parent.GetMapPoint(new Point2D(0, 0))); }
        }

        private double _PickBoxSize;
        /// <summary>
        /// 识别框的大小
        /// </summary>
        public double PickBoxSize
        {
            get { return _PickBoxSize; }
            set
            {
                _PickBoxSize = value;

                // The stored value and the cursor's pick box are updated together; assigning
                // _PickBoxSize directly would leave the cursor with the old size.
                _Parent.MainCursor.SetPickBoxSize(_PickBoxSize);
            }
        }

        /// <summary>
        /// 叉丝线的长度
        /// </summary>
        public double CrossSize
        {
            get { return _Parent.MainCursor.CrossSize(); }
            set { _Parent.MainCursor.SetCrossSize(value); }
        }

        /// <summary>
        /// 叉丝线的颜色.
        /// </summary>
        public Color CrossColor
        {
            get { return _Parent.MainCursor.CrossColor(); }
            set { _Parent.MainCursor.SetCrossColor(value); }
        }

        /// <summary>
        /// Pick Box颜色
        /// </summary>
        public Color PickBoxColor
        {
            get { return _Parent.MainCursor.PickBoxColor(); }
            set { _Parent.MainCursor.SetPickBoxColor(value); }
        }



        /// <summary>
        /// 捕获触发区域大小。
        /// </summary>
        public double SnapSize
        {
            get { return _Parent.Osnap.CatchSize(); }
            set { _Parent.Osnap.SetCatchSize(value); }
        }

        /// <summary>
        /// 捕获点颜色
        /// </summary>
        public Color SnapColor
        {
            get { return _Parent.Osnap.SnapColor(); }
            set { _Parent.Osnap.SetSnapColor(value); }
        }

        public sdRubberBand RubberBand
        {
            get { return _Parent.GetRubberBand(); }
        }


        /// <summary>
        /// Stored only here; unlike SnapSize, nothing in this class passes it to the snap object.
        /// </summary>
        private int osnapsize = 20;
        /// <summary>
        /// Osnap大小
        /// </summary>
        public int OsnapSize
        {
            get { return osnapsize; }
            set { osnapsize = value; }
        }


        private sdDrawArea _Parent;

        internal sdGlobalVisualProperty(sdDrawArea d)
        {
            LicenseManager.Validate(typeof(sdGlobalVisualProperty));
            osnapsize = 20;
            hoverColor = System.Drawing.Color.FromArgb(0, 255, 0);
            // Must come before the PickBoxSize assignment below, whose setter calls through
            // _Parent.
            _Parent = d;
            //当前的识别窗口内的对象都将识别到！
            PickBoxSize = 5;
            // Each instance starts with its own new VisualStyle, which SetVisualStyle can replace.
            visualStyle = new VisualStyle();
        }

        private VisualStyle visualStyle;
        [Browsable(false)]
        internal VisualStyle GetVisualStyle()
        {
            return visualStyle;
        }


        [Browsable(false)]
        internal void SetVisualStyle(VisualStyle value)
        {
            visualStyle = value;
        }
    }
}
