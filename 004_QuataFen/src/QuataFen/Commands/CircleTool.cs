/*
 * Draws a circle from two picked points that are the two ends of a diameter, taken either from
 * typed text through InputText or from HandleClick. The first point creates the circle and a
 * helper line, makes both rubber-band objects and subscribes OnRubberMove to cursor movement, so
 * the circle follows the cursor. The second point fixes that end, sets the centre to the midpoint
 * of the two points, adds the circle to the area and undoes the rubber-band setup. Escape in
 * KeyDown undoes the same setup without adding anything. Whether circle is null tells which click
 * comes next.
 */
namespace QuataFen.Commands
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using System.Resources;
	using Microsoft.Win32; 
	using Common;
	using QuataFen.Objects;
	using QuataFen;
	using QuataFen.sdGeometry;
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class CircleTool : DrawAreaTool
	{
		/// <summary>
		/// Circle being built; null until the first point is picked and again after finishing or
		/// cancelling.
		/// </summary>
		private sdCircle circle;

		/// <summary>
		/// First picked point, kept so each centre can be computed as its midpoint with the current
		/// point.
		/// </summary>
		private Point3D firstPoint;

		/// <summary>
		/// Command that gets Initialize after the circle is finished or cancelled.
		/// </summary>
		private DrawAreaTool parentCommand;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CircleTool()
			:base()
		{
			LicenseManager.Validate(typeof(CircleTool));
			RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
			
			firstPoint = new Point3D(0.0,0,0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CircleTool(DrawAreaTool cmd)
			:base()
		{
			LicenseManager.Validate(typeof(CircleTool));
			RuntimeSupport.Bootstrapper.YmHxBIozQysQa();

			firstPoint = new Point3D(0.0,0,0);
			parentCommand = cmd;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnMouseDown(sdDrawArea area, MouseEventArgs e)
		{ 
			this.PressEnded = false;
			Point2D p = new Point2D(e.X,e.Y);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void InputText(string text,sdInterpreter inter)
		{
			Point3D p = new Point3D(0.0,0,0);
			// Only text that GetPoint can turn into a point advances the drawing; other text is
			// ignored.
			if(GetPoint(ref p,text))
			{
				HandleClick(p,inter.doc);						
				// Redraws the rubber band so the new state shows before the cursor moves.
				inter.doc.cursorState.DrawRubberBand();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void HandleClick(Point3D m_p,sdDrawArea area)
		{
			if (circle==null)
			{	
				EnablePolar(area);
				area.EraseCursor();
				// With object snap on, the snapped world point replaces the given point.
				if (area.Osnap.SnapType != QuataFen.Objects.Constants.OSnapType.none)
				{
					m_p=area.Osnap.WorldPoint;
				}
				
				circle = area.CreateCircle(m_p, 0);
				
				HelperLine = CreateLine(m_p,m_p,area);
				
				// Must be removed again on both finish and Escape, or OnRubberMove keeps running
				// for a finished tool.
				area.cursorState.CursorMoved += new RubberXorMouseMove(OnRubberMove);
				
				List<sdBase> rubberObjects = new List<sdBase>();
				rubberObjects.Add(HelperLine);
				rubberObjects.Add(circle);
				area.cursorState.ReplaceRubberObjects(rubberObjects);

				firstPoint = m_p;
				
				// Prompts for the second point.
				area.Inter.UpdateCommandText(StringTable.StringTable.aml(1964));
			}
			else
			{
				circle.SetWorldVertex(ActiveVertex,m_p);
				
				if ((area.Osnap.SnapType!= QuataFen.Objects.Constants.OSnapType.none))
				{
					// The snap point overrides the raw point, as on the first click.
					circle.SetWorldVertex(ActiveVertex, area.Osnap.WorldPoint);
				}
				// The centre is the midpoint of the diameter that ends at the point just set.
				circle.SetWorldVertex(0, firstPoint.midPoint(circle.VertexList[ActiveVertex]));
				
				area.AddObject(circle);
				area.cursorState.ClearRubberObjects();
				// Unsubscribes so the cursor no longer drags this circle.
				area.cursorState.CursorMoved -= new RubberXorMouseMove(this.OnRubberMove);
				
				area.DeleteObj(HelperLine);
				
				HelperLine=null;
				
				area.Selections.Initialize();

				Initialize(area);

				circle.Regen();
				
				// Returns the tool to its first-click state; the return below skips the
				// first-click tail.
				circle=null;

				area.Refresh();
				parentCommand.Initialize(area);
				InitializeDrawing(area);
				return;
			}
		
			// Vertex 1 starts at the first point and is the one the cursor then drags.
			circle.SetWorldVertex(1,m_p);
			LastPoint = m_p;
		
			// ActiveVertex tells OnRubberMove and the second click which vertex to move.
			ActiveVertex = 1;
			DragMode = QuataFen.Objects.Constants.SelectMode.size;
		
			// With polar tracking on, the base is vertex 0.
			if ((ActiveVertex - 1 >= 0)&&(area.EnablePolar))
			{
				area.Polar.SetBasePoint(circle.VertexList[ActiveVertex - 1]);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnMouseMove(sdDrawArea area, MouseEventArgs e)
		{
			// Nothing to drag before the first point.
			if(circle == null) return;
			area.cursorState.MoveRubberBand(new Point2D(e.X,e.Y));
			
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnMouseUp(sdDrawArea area, MouseEventArgs e)
		{
			base.OnMouseUp (area, e);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void KeyDown(sdDrawArea area, KeyEventArgs e)
		{
			if(e.KeyValue == (int)Keys.Escape)
			{
				if(circle != null)
				{
					area.cursorState.CursorMoved -= new RubberXorMouseMove(this.OnRubberMove);
					area.cursorState.ClearRubberObjects();
					area.DeleteObj(HelperLine);
					HelperLine=null;
					//如果建立一个对象没有完成就取消，需要删除临时对象几何
					circle.Regen();
					circle = null;
				}
				InitializeDrawing(area);
				area.Refresh();
				parentCommand.Initialize(area);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnRubberMove(object sender, Point2D m_Cur)
		{
			if(HelperLine != null)
			{
				HelperLine.SetWindowVertex(1, m_Cur);
			}
			
			if(circle != null)
			{
				Point3D p;
				p=circle.DrawArea.GetMapPoint(m_Cur);
				
				// Vertex 1 follows the cursor while vertex 0, the centre, is recomputed from the
				// mapped world point.
				circle.SetWindowVertex(ActiveVertex, m_Cur);

				Point3D pm;
				pm=firstPoint.midPoint(p);
				circle.SetWorldVertex(0, pm);
			}
		}
	}
}
