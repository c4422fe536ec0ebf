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

		/// <summary>
		/// Click count: 0 before any click, 1 once the corner is anchored, 2 when the tool
		/// completes. Only the second click completes.
		/// </summary>
		private int _lpState;
		private RubberSegment _line;

		#endregion

		#region con

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal RubberbandRectTool(sdDrawArea e) : base(e)
		{
			System.ComponentModel.LicenseManager.Validate(typeof(RubberbandRectTool));
			Bootstrapper.Initialize();
			SetComplete(false);
			_lpState = 0;
		}
		#endregion

		#region overrides

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void OnMouseDown(MouseEventArgs e)
		{
			_line = null;
			DrawingScene.Enable(QuataFen.Objects.Constants.DrawingState.RubberbandRect);

			Point2D dm = new Point2D(e.X, e.Y);
			// The first click's point is the fixed corner that later moves draw from; the second
			// click only sets the opposite corner.
			if (_lpState == 0)
				DrawingScene.lastPoint2D = dm;
			DrawingScene.startPoint2D = dm;

			_lpState++;
			if (_lpState == 2)
			{
				SetComplete(true);
				DrawingScene.UpdateScene();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void MouseMove(MouseEventArgs e)
		{
			// Rubber feedback is drawn only between the first and second click.
			if (_lpState == 1)
			{
				// Block editing drops the remembered segment, so the next move draws without
				// redrawing an old one.
				if (DrawingScene.isBlockEditing)
				{
					_line = null;
					DrawingScene.isBlockEditing = false;
				}

				DrawingScene.renderer.EnableRubberBand();
				DrawingScene.renderer.DrawFrontBuffer();

                Point2D newLine = new Point2D(e.X, e.Y);
				if (_line == null)
				{
					_line = new RubberSegment(DrawingScene.lastPoint2D, newLine);
				}
				else
				{
					// The previous segment is drawn again at its old endpoints before the new one
					// is drawn.
					DrawingScene.DrawRubberbandLine(_line.StartPoint, _line.EndPoint);
					_line = new RubberSegment(DrawingScene.lastPoint2D, newLine);
				}
				DrawingScene.DrawRubberbandLine(DrawingScene.lastPoint2D, newLine);

				DrawingScene.renderer.DisableRubberBand();
				DrawingScene.renderer.DrawBackBuffer();

				// The cursor point is stored as startPoint2D on every move. lastPoint2D stays at
				// the anchor.
				DrawingScene.startPoint2D = newLine;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void OnMouseUp(MouseEventArgs e)
		{
		}
		#endregion
	}
}
