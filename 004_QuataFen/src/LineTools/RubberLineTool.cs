using System.Windows.Forms;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LineTools
{
    /// <summary>
    /// This tool measures the length of a rubber-band line drawn between two clicks.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class RubberLineTool : DrawTool
    {
        #region Fields (3) 

        // Management of lines being drawn.
        QuataFen.Objects.sdLine m_pLine;
        /// <summary>
        /// This list holds two points per click: the first click adds entries 0 and 1, and the
        /// second click raises the count past 3; a finished measurement clears it.
        /// </summary>
        Point3DList m_pPts;
        /// <summary>
        /// Length of the last measured line.
        /// </summary>
        internal double MeasuredLength;

        #endregion Fields 

        #region Constructors (1) 

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RubberLineTool(sdDrawArea pView) : base(pView)
        {
            LicenseManager.Validate(typeof(RubberLineTool));
            m_pPts = new Point3DList();
            m_pPts.Clear();
            
            InitializeDrawing(false);
        }
        #endregion Constructors 

        #region Methods (6) 

        /// <summary>
        /// This method removes the rubber-band line and ends the tool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Cleanup()
        {
            DrawingScene.cursorState.RubberMouseMove -= new RubberXorMouseMove(DoMove);
            DrawingScene.cursorState.Reset();
            if (m_pLine != null)
            {
                m_pLine.Dispose(true);
                m_pLine = null;
            }
            DrawingScene.SetRubberbandMode(false);
        }

        /// <summary>
        /// This method is called when the left mouse button is clicked.
        /// </summary>
        /// <param name="e">Point where the left mouse button is clicked.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void OnMouseDown(MouseEventArgs e)
        {
            m_pPts.Add(DrawingScene.GetMapPoint(new Point2D(e.X, e.Y)));
            // Both points start at the click position so the rubber line has zero length until the
            // mouse moves.
            m_pPts.Add(DrawingScene.GetMapPoint(new Point2D(e.X, e.Y)));
            if(DrawingScene.Osnap.SnapType != QuataFen.Objects.Constants.OSnapType.none)
            {
                // With object snap on, only the first two entries are replaced by the snapped
                // point, even on later clicks.
                m_pPts[0] = DrawingScene.Osnap.WorldPoint;
                m_pPts[1] = DrawingScene.Osnap.WorldPoint;
            }

            // The count is exactly 2 only after the first click of a measurement.
            if(m_pPts.Count == 2)
            {
                DrawingScene.Disable(QuataFen.Objects.Constants.DrawingState.RubberbandRect);

                // And moves the line.
                m_pLine = DrawingScene.CreateLine(m_pPts[0], m_pPts[1]);

                DrawingScene.cursorState.RubberMouseMove += new RubberXorMouseMove(DoMove);

                // Sets the rubberband line.
                System.Collections.Generic.List<QuataFen.Objects.sdBase> rubberObjects = new System.Collections.Generic.List<QuataFen.Objects.sdBase>();
                rubberObjects.Add(m_pLine);
                DrawingScene.cursorState.SetRubberObjects(rubberObjects);
            }
			else
			{
				// On the second click the length of the line is measured.
                if (m_pPts.Count > 3)
                {
                    DrawingScene.cursorState.RubberMouseMove -= new RubberXorMouseMove(DoMove);
                    DrawingScene.cursorState.Reset();
                    // The length is taken from the rubber line's vertices, which DoMove updates,
                    // and not from the clicked points in the list.
                    MeasuredLength = m_pLine.VertexList[0].Distance(m_pLine.VertexList[1]);
                    m_pLine.Dispose(true);
                    m_pLine = null;
                    m_pPts.Clear();
                    // InitializeDrawing is called with true, so the tool starts again for the next
                    // measurement.
                    InitializeDrawing(true);
                }
			}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoMove(object sender, Point2D pt)
        {
            if (m_pLine != null)
            {
                if (DrawingScene.Osnap.SnapType != QuataFen.Objects.Constants.OSnapType.none)
                {
                    // With snap on, the end follows the snapped world point; without snap it
                    // follows the window position.
                    m_pLine.SetWorldVertex(1, DrawingScene.Osnap.WorldPoint);
                }
                else
                    m_pLine.SetWindowVertex(1, pt);
            }
        }

        /// <summary>
        /// This method is called whenever the mouse moves.
        /// </summary>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override void MouseMove(MouseEventArgs e)
		{
			DrawingScene.cursorState.SetMousePosition(new Point2D(e.X, e.Y));
		}

		/// <summary>
        /// This method is called when the left mouse button is up.
		/// </summary>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override void OnMouseUp(MouseEventArgs e)
        {
        }

        #endregion Methods 
    }
}
