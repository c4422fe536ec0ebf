using System;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using System.ComponentModel;

namespace Layout.Regions
{    
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]  
    internal class HitRegion
    {
        #region fields

        public int Group;
        public System.Drawing.Rectangle Bounds;

        #endregion

        #region construct

        /// <summary>
        /// Group stores the group number unchanged, and the rectangle extends from pt by sz in
        /// screen pixels.
        /// </summary>
        public HitRegion(System.Drawing.Point pt, System.Drawing.Size sz, int nGroup)
        {
            LicenseManager.Validate(typeof(HitRegion));  
            Bounds = new System.Drawing.Rectangle(pt, sz);
            this.Group = nGroup;
        }
        #endregion

        #region methods
        /// <summary>
        /// Rectangle.Contains counts the left and top edges as inside but excludes the right and
        /// bottom edges.
        /// </summary>
        public bool Contains(System.Drawing.Point pt)
        {
            if (Bounds.Contains(pt))
                return true;
            else
                return false;
        }
        #endregion


    }
}
