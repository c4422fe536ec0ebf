/*
 * Holds a list of stacked layers and computes horizontal placements for them from their panel
 * heights. The query methods return the lowest first-point y, the tallest panel and the negated
 * greatest height, giving 0 or null when the list is empty. The placement methods set each layer's
 * Left from a start position, the public LayerCount field and an offset factor. They return a
 * negative width that the caller can use to advance its position.
 */
using System;
using System.Collections.Generic;
using Drawing.Edits;
using QuataFen.Objects;
using System.ComponentModel;

namespace Layering
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class LayerStack
    {
        #region fields

        public int LayerCount;

        internal List<StackedLayer> Layers;
        #endregion

        #region construct

        public LayerStack()
        {
            LicenseManager.Validate(typeof(LayerStack));
            Layers = new List<StackedLayer>();
        }
        #endregion

        #region methods

        public double GetMinY()
        {
            if (Layers.Count == 0)
                return 0;
            double minLocalY = 0;
            StackedLayer dp = Layers[0];

            // Only the first point of each panel is examined, so each panel needs at least one
            // point.
            minLocalY = dp.np.Points[0].y;

            for (int i = 1; i < Layers.Count; i++)
            {
                dp = Layers[i];

                double localMinY = dp.np.Points[0].y;

                if (localMinY < minLocalY)
                    minLocalY = localMinY;
            }
            return minLocalY;
            
        }

        public StackedLayer GetTallestLayer()
        { 
           if(Layers.Count==0)
           {
              return null;
           }
           StackedLayer maxHeighPanel = Layers[0];
           double maxH = Layers [0].np.Height;
           for (int i = 1; i < Layers.Count; i++)
           { 
               double localH = Layers[i].np. Height;
               if (localH > maxH)
               {
                   maxH = localH;
                   maxHeighPanel = Layers[i];
               }
           }
           return maxHeighPanel;
        }


        /// <summary>
        /// Returns the largest panel height as a negative number. For example, heights 4, 9 and 6
        /// give -9.
        /// </summary>
        public double GetNegativeMaxHeight()
        { 
            if(Layers.Count==0)
                return 0;
            double maxH =0 ;
            StackedLayer  dp = Layers [0];
           
            maxH = dp.np.Height;
                      
            for (int i = 1; i < Layers .Count; i++)
            { 
                dp = Layers [i];
               
                double localMinY = dp.np.Height ;
               
                if (localMinY > maxH)
                    maxH = localMinY;
            }
            return -maxH;
        }

        internal double ApplyOffset(double currentLeft, double offset)
        { 
            GetMinY();
            double maxH = GetNegativeMaxHeight ();

            // With maxH -9, LayerCount 3 and offset 1, totalSpacing is 9 × 3 × 5/3 = 45 and -45 is
            // returned. Each Left becomes currentLeft - 5.
            double totalSpacing = System.Math.Abs(maxH) * LayerCount * (5.0 / 3)*offset;

            StackedLayer dp = null;
            for (int i = 0; i < Layers.Count; i++)
            {
                dp= Layers[i];

                dp.Left = currentLeft;
                dp.Left -= LayerCount * (5.0 / 3)*offset;

            }

            return -totalSpacing;
        }

        internal double AdjustLayerOffsets(double currentLeft,double  offset,ref double bottomOffset,double topYOff,double leftMove)
        {
            // Only when bottomOffset and currentLeft are both 0 and LayerCount is positive does
            // topYOff seed bottomOffset.
            if (bottomOffset == 0  && LayerCount > 0 && currentLeft == 0)
               
                bottomOffset = topYOff;
                
            // Spacing counts the gaps between layers, so a single layer gives no spacing and a
            // negative count is clamped to zero.
            int gapCount = LayerCount - 1;
            if (gapCount < 0)
                gapCount = 0;
            double totalSpacing = System.Math.Abs(bottomOffset) * gapCount * (5.0 / 3) * offset;
            StackedLayer mDp = GetTallestLayer();

            StackedLayer dp = null;
            for (int i = 0; i < Layers.Count; i++)
            {
                dp = Layers[i];
                dp.Left = 0;
                dp.Left = currentLeft;
                dp.Left -= totalSpacing;
                // Each layer other than the tallest is shifted by its height minus the tallest
                // one's height. For example, with the tallest at 9 and this one at 6, Left drops
                // by 3.
                if (dp != mDp)
                {
                    double localMes = -mDp.np .Height+dp .np .Height ;
                    dp.Left += localMes;
                }
            }

            double maxH = GetNegativeMaxHeight();

            bottomOffset= maxH ;

            // The result is the largest height plus 0.6 × |leftMove| × offset plus the spacing,
            // all negated.
            double dRight = System.Math.Abs(leftMove) * 1 * 0.6 * offset;
            return -(System.Math.Abs(maxH) + System.Math.Abs(dRight) + totalSpacing);
        }

        internal double AdjustLayerSpacing(double currentLeft, double offset,ref double bottomOffset,double topYOff )
        {
            if (bottomOffset == 0 && LayerCount > 0 && currentLeft == 0)
                bottomOffset = topYOff;
            double totalSpacing = System.Math.Abs(bottomOffset) * LayerCount * (5.0 / 3) * offset;
            StackedLayer mDp = GetTallestLayer();

            StackedLayer dp = null;
            for (int i = 0; i < Layers.Count; i++)
            {
                dp = Layers[i];
                dp.Left = currentLeft;
                dp.Left -= totalSpacing;
                if (dp != mDp)
                {
                    double localMes = -mDp.np.Height + dp.np.Height;
                    dp.Left += localMes;
                }
            }

            double maxH = GetNegativeMaxHeight();

            bottomOffset = maxH;

            // dRight uses the updated bottomOffset, which is the largest height. With height 9,
            // LayerCount 2 and offset 1, dRight is 10.8 and the result is -19.8, because the
            // spacing is not added here.
            double dRight = System.Math.Abs(bottomOffset) * LayerCount * 0.6 * offset;
            return -(System.Math.Abs(maxH) + System.Math.Abs(dRight));
        }
        #endregion
    }
}
