/*
 * Draws a rectangle rubber band with two clicks. The first mouse-down stores the fixed corner in
 * lastPoint2D. While one click is pending, each move draws a preview segment from that corner to
 * the cursor. The second mouse-down marks the tool complete and updates the scene.
 */
using System.Windows.Forms;
using QuataFen.sdGeometry;
using RuntimeSupport;
using QuataFen.Objects;

namespace RubberbandInteraction
{
	[System.ComponentModel.LicenseProviderAttribute(typeof(Common.LicenseKeyProvider))]
	internal class RubberbandRectTool : DrawTool
    {
		#region vars

		private int _clickCount;
		private RubberSegment _line;

		#endregion

		#region con

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal RubberbandRectTool(sdDrawArea area) : base(area)
		{
			System.ComponentModel.LicenseManager.Validate(typeof(RubberbandRectTool));
			Bootstrapper.Initialize();
			// The tool starts incomplete, with no clicks counted.
			SetComplete(false);
			_clickCount = 0;
		}
		#endregion

		#region overrides

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void OnMouseDown(MouseEventArgs e)
		{
			// Clearing the segment on each click means the next move draws a new preview without
			// first redrawing an old one.
			_line = null;
			DrawingScene.Enable(QuataFen.Objects.Constants.DrawingState.RubberbandRect);

			Point2D point = new Point2D(e.X, e.Y);
			// The first click's point is the fixed corner that later moves draw from; the second
			// click only sets the opposite corner.
			if (_clickCount == 0)
				DrawingScene.lastPoint2D = point;
			DrawingScene.startPoint2D = point;

			// For example, a click at (10,20) sets both points and the count to 1. A click at
			// (50,60) then sets startPoint2D and the count to 2, which completes the tool.
			_clickCount++;
			if (_clickCount == 2)
			{
				SetComplete(true);
				DrawingScene.UpdateScene();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void MouseMove(MouseEventArgs e)
		{
			if (_clickCount == 1)
			{
				// When block editing was flagged, the stored segment is dropped, so it is not
				// drawn again, and the flag is cleared.
				if (DrawingScene.isBlockEditing)
				{
					_line = null;
					DrawingScene.isBlockEditing = false;
				}

				DrawingScene.renderer.EnableRubberBand();
				DrawingScene.renderer.DrawFrontBuffer();

                Point2D cursor = new Point2D(e.X, e.Y);
				if (_line == null)
				{
					_line = new RubberSegment(DrawingScene.lastPoint2D, cursor);
				}
				else
				{
					// The previous segment is drawn again in rubber-band mode before the new one.
					// On the first move there is none, so this step is skipped.
					DrawingScene.DrawRubberbandLine(_line.StartPoint, _line.EndPoint);
					_line = new RubberSegment(DrawingScene.lastPoint2D, cursor);
				}
				DrawingScene.DrawRubberbandLine(DrawingScene.lastPoint2D, cursor);

				// Normal drawing and the back buffer are restored after each preview.
				DrawingScene.renderer.DisableRubberBand();
				DrawingScene.renderer.DrawBackBuffer();

				DrawingScene.startPoint2D = cursor;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void OnMouseUp(MouseEventArgs e)
		{
		}
		#endregion
	}
}
