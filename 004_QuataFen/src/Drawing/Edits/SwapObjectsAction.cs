/*
 * Records a swap in which one list of objects in a draw area is replaced by another, so the swap
 * can be undone and redone. The constructor copies both lists, so later changes to the caller's
 * lists don't change what the action replays. Redo adds the parent objects, regenerates each one
 * and removes the sub objects. Undo adds the sub objects back and removes the parent objects. Both
 * then refresh the area, and Dispose disposes only the parent objects.
 */
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using QuataFen.Objects;
using QuataFen.Objects.Interface;
using QuataFen.sdGeometry;
using System.ComponentModel;

namespace Drawing.Edits
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class SwapObjectsAction:UndoableAction
    {
        #region fields
        private sdDrawArea drawArea;
        private List<sdBase> parentList;
        private List<sdBase> subList;
        #endregion

        #region construct

        public SwapObjectsAction(List<sdBase> parentList,List<sdBase> subList,sdDrawArea area )
            :base(area)
        {
            LicenseManager.Validate(typeof(SwapObjectsAction));
            this.parentList = new List<sdBase>(parentList);
            this.subList = new List<sdBase>(subList);
            this.drawArea = area;
        }
        #endregion


        #region override methods

        public override void  Undo()
        {
 	         base.Undo();
             ApplyState(false);
        }

        public override void Redo()
        {
 	         base.Redo();
             ApplyState(true);
        }

        public override void Prepare()
        {
            base.Prepare();
        }

        public void ApplyState(bool redo)
        {
            if (redo)
            {
                for (int i = 0; i < parentList.Count; i++)
                {
                    drawArea.AddObject(parentList[i]);
                    // Objects that implement IRegenAll are rebuilt through RegenAll, and an
                    // sdInsert is given the draw area before that call. All other objects use
                    // Regen.
                    if (parentList[i] is IRegenAll)
                    {
                        if (parentList[i] is sdInsert)
                        {
                            (parentList[i] as sdInsert).SetDrawArea(drawArea); 
                        }
                        (parentList[i] as IRegenAll).RegenAll();
                    }
                    else
                        parentList[i].Regen();
                }
                drawArea.RemoveObjectsFast(subList);
            }
            else
            {
                // Undo adds the sub objects back without regenerating them, unlike the redo
                // branch.
                for (int i = 0; i < subList.Count; i++)
                {
                    drawArea.AddObject(subList[i]);
                }
                drawArea.RemoveObjectsFast(parentList);
            }
            drawArea.Refresh();
        }

        public override void Dispose()
        {
            for (int i = 0; i < parentList.Count; i++)
            {
                parentList[i].Dispose(true);
            }
            base.Dispose();
        }
        #endregion

    }
}
