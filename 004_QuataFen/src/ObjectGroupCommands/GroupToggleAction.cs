/*
 * Records a grouping of drawing-area objects as an undoable step. Redo swaps the member objects
 * for the single result object, and Undo puts the members back and removes the result.
 * ApplyGrouping does the work in both directions and then refreshes the area.
 */
using System.Collections.Generic;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using RuntimeSupport;

namespace ObjectGroupCommands
{
	[System.ComponentModel.LicenseProviderAttribute(typeof(Common.LicenseKeyProvider))]
	internal class GroupToggleAction : UndoableAction
    {
		#region vars

		private sdDrawArea _dArea;
		private List<sdBase> _objects;
		private sdMatrix _initTM;
		private sdBase _resultObj;

		#endregion

		#region con

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GroupToggleAction(sdBase res, List<sdBase> oList, sdDrawArea area) : base(area)
		{
			System.ComponentModel.LicenseManager.Validate(typeof(GroupToggleAction));
			Bootstrapper.Initialize();
			// The list is copied, so later changes to the caller's list do not change what Undo
			// restores or what Dispose releases.
			_objects = new List<sdBase>(oList);
			_resultObj = res;
			_dArea = area;
		}
		#endregion

		#region overrides

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Redo()
		{
			base.Redo();
			ApplyGrouping(true);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Undo()
		{
			base.Undo();
			ApplyGrouping(false);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Commit()
		{
			base.Commit();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ApplyGrouping(bool grouped)
		{
			if (grouped)
			{
				// The members are removed before the result object is added, so they and the group
				// are never in the area together.
				_dArea.RemoveObjectsFast(_objects);
				_resultObj.Update(false);
				_dArea.AddObject(_resultObj);
			}
			else
			{
				for (int i = 0; i < _objects.Count; i++)
				{
					// Each member is updated before it is added back, the same way the result
					// object is updated before it is added in the grouped branch.
					_objects[i].Update(false);
					_dArea.AddObject(_objects[i]);
				}
				_dArea.RemoveObj(_resultObj);
			}
			// Both branches end with a refresh, so the area shows the swap after Redo or Undo.
			_dArea.Refresh();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Dispose()
		{
			// Only the member objects are disposed here; the result object is not disposed by this
			// loop.
			for (int i = 0; i < _objects.Count; i++)
			{
				_objects[i].Dispose(true);
			}
			base.Dispose();
		}
		#endregion
	}
}
