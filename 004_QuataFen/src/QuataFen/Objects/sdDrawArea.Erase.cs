using System.Collections.Generic;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>The drawing's rubber band settings, made on first use.</summary>
        public sdRubberBand GetRubberBand()
        {
            if (rubberBand == null)
                rubberBand = new sdRubberBand();
            return rubberBand;
        }

        /// <summary>Removes from the drawing every solid marked erased.</summary>
        public void PurgeErased()
        {
            List<sdBase> erased = new List<sdBase>();
            foreach (sdBase entity in addedObjects)
            {
                sdSolid solid = entity as sdSolid;
                if (solid != null && solid.erased)
                    erased.Add(solid);
            }
            if (erased.Count > 0)
                RemoveObjectsFast(erased);
        }
    }
}
