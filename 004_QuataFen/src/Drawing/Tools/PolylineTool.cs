/*
 * Draws a lightweight polyline. The first click creates it and registers it as a rubber-band
 * object. Each later click adds a vertex, and mouse movement adds another vertex whenever the
 * cursor has moved at least a set world distance from the last one. The rubber-band callback keeps
 * the last vertex under the cursor. Escape drops that trailing vertex, adds the polyline to the
 * area, detaches the callback and resets the tool so a new line can begin.
 */
using System.Collections.Generic;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using System.Windows.Forms;
using System.ComponentModel;

namespace Drawing.Tools
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class PolylineTool : DrawAreaTool
    {
        #region fields

        private sdLwPolyline polyline;

        private Point2D startScreenPt;

        private Point2D endptScreen;

        

        /// <summary>
        /// World position of the most recently added vertex, used as the starting point for the
        /// distance test in OnMouseMove.
        /// </summary>
        private Point3D preWorldPt;

        /// <summary>
        /// World distance the cursor must move before OnMouseMove adds a vertex. It starts at 1 and
        /// is reset on the first click.
        /// </summary>
        private double distance;

        #endregion

        #region construct

        public PolylineTool()
        {
            LicenseManager.Validate(typeof(PolylineTool));
            startScreenPt = new Point2D();
            endptScreen = new Point2D ();
            preWorldPt = new Point3D();
            distance = 1;
        }
        #endregion

        #region override methods


        public override void OnMouseDown(sdDrawArea area, MouseEventArgs e)
        {
            PressEnded = false;
            Point2D pt = new Point2D(e.X, e.Y);
            Point3D worldPt;
            if (polyline == null)
            {
               
                EnablePolar(area);
                worldPt = area.GetMapPoint (pt);

                polyline = area.CreateLwPolyline();
                // This vertex fixes the start. The unconditional AddVertex below then gives the
                // line a second vertex, and ActiveVertex moves from 0 to 1 to point at it.
                polyline.AddVertex(worldPt);
                ActiveVertex = 0;
                area.cursorState.CursorMoved+=new QuataFen.Objects.RubberXorMouseMove(MouseMove);

                List<sdBase> rubberObjects = new List<sdBase>();

                rubberObjects.Add(polyline);
                area.cursorState.ReplaceRubberObjects(rubberObjects);


                // The spacing is the world length of 10 screen pixels at the zoom in effect on the
                // first click. For example, if 10 pixels map to 2.5 world units, a vertex is added
                // every 2.5 units.
                Point3D p1 = area.GetMapPoint(new Point2D(0,0));

                Point3D p2 = area.GetMapPoint(new Point2D(10,0));

                distance = p1.Distance(p2);
            }

            worldPt = area.GetMapPoint(pt);
            // With an object snap active, the vertex being dragged is moved to the snap point,
            // erasing and redrawing the rubber band around the change. The new vertex is placed at
            // that snap point too.
            if (area.Osnap.SnapType != 0)
            {

                if (ActiveVertex != -1 && area.Osnap.SnapType != 0)
                {
                    area.cursorState.EraseRubberBand();

                    polyline.SetWorldVertex(ActiveVertex, area.Osnap.WorldPoint);
                    area.cursorState.DrawRubberBand();
                }
                worldPt = area.Osnap.WorldPoint;
            }

            polyline.AddVertex(worldPt);

            LineSection section = new LineSection();
            section.StartWidth = 0;
            section.EndWidth = 0;
            section.Bulge = -0.5;
            polyline.SetLastSection(section);

            // ActiveVertex always indexes the last vertex, which is the one the rubber-band callback
            // moves.
            ActiveVertex++;
            DragMode = SelectMode.size;

            // Polar tracking is based on the vertex just before the new active one.
            if (ActiveVertex - 1 >= 0 && area.EnablePolar)
            {
                area.Polar.SetBasePoint(polyline.VertexList[ActiveVertex - 1]);
            }

            startScreenPt = new Point2D(e.X, e.Y);
            endptScreen = new Point2D(e.X, e.Y);
            preWorldPt = worldPt;

           
        }

        

        public override void OnMouseMove(sdDrawArea area, MouseEventArgs e)
        {
            Point2D pt = new Point2D(e.X, e.Y);
            Point3D worldPt = area.GetMapPoint(pt);
                
            double realDis = preWorldPt.Distance (worldPt);

            if (polyline != null)
            {
                if (realDis >= distance)
                {
                    polyline.AddVertex(worldPt);

                    LineSection section = new LineSection();
                    section.StartWidth = 0;
                    section.EndWidth = 0;
                    section.Bulge = -0.5;
                    polyline.SetLastSection(section);

                    ActiveVertex++;
                    DragMode = SelectMode.size;
                    preWorldPt = worldPt;
                }
            }


            area.cursorState.MoveRubberBand (new Point2D(e.X,e.Y));
            

            endptScreen = new Point2D(e.X, e.Y);
        }

        public override void OnMouseUp(sdDrawArea area, MouseEventArgs e)
        {
            base.OnMouseUp(area, e);
        }

        public override void KeyDown(sdDrawArea area, KeyEventArgs e)
        { 
            if (e.KeyValue == (int)Keys.Escape && polyline != null)
            {
                // The last vertex is the one that follows the cursor, so it is removed before the
                // line is added to the area.
                polyline.VertexList.RemoveAt(polyline.VertexList.Count - 1);
                area.AddObject(polyline);

                // The callback is detached before polyline is cleared, so MouseMove cannot touch a
                // null or finished line.
                area.cursorState.CursorMoved -= new QuataFen.Objects.RubberXorMouseMove(MouseMove);
                area.cursorState.ClearRubberObjects();

                if (polyline != null)
                {
                    polyline.Regen();
                    polyline = null;
                }

                InitializeDrawing(area);

            }
           
        }


        void MouseMove(object s, Point2D screenPt)
        {
            if (polyline != null)
            {
                polyline.SetWindowVertex(ActiveVertex, screenPt);
            }
        }
        #endregion
        
        
    }
}
