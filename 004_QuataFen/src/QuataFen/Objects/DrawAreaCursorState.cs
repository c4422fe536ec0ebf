using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// The rubber band of the active tool: objects not in the drawing that follow the cursor.
    /// They are XOR-ed into the picture, so drawing them again takes them away; each cursor
    /// move takes them away, lets the tool move them through CursorMoved, and draws them again.
    /// </summary>
    public class DrawAreaCursorState
    {
        private readonly sdDrawArea drawArea;
        private readonly List<sdBase> rubberObjects = new List<sdBase>();
        private bool isDrawn;

        /// <summary>The cursor moved to a window point, after polar tracking.</summary>
        public event RubberXorMouseMove CursorMoved;

        public event RubberXorMouseMove RubberMouseMove
        {
            add { CursorMoved += value; }
            remove { CursorMoved -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DrawAreaCursorState(sdDrawArea drawArea)
        {
            this.drawArea = drawArea;
        }

        /// <summary>The rubber-band objects from now on, drawn at once.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReplaceRubberObjects(List<sdBase> objects)
        {
            EraseRubberBand();
            rubberObjects.Clear();
            rubberObjects.AddRange(objects);
            DrawRubberBand();
        }

        public void SetRubberObjects(List<sdBase> objects)
        {
            ReplaceRubberObjects(objects);
        }

        /// <summary>Takes the rubber band out of the picture, before its objects change.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EraseRubberBand()
        {
            if (!isDrawn)
                return;
            drawArea.DrawRubberObjects(rubberObjects);
            isDrawn = false;
        }

        /// <summary>Draws the rubber band into the picture, after its objects changed.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawRubberBand()
        {
            if (isDrawn || rubberObjects.Count == 0)
                return;
            drawArea.DrawRubberObjects(rubberObjects);
            isDrawn = true;
        }

        /// <summary>The cursor is at a window point: the tool moves its rubber band there.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveRubberBand(Point2D window)
        {
            EraseRubberBand();
            Point2D tracked = drawArea.TrackPolar(window);
            if (CursorMoved != null)
                CursorMoved(this, tracked);
            DrawRubberBand();
        }

        public void SetMousePosition(Point2D window)
        {
            MoveRubberBand(window);
        }

        /// <summary>Ends the rubber band: its objects leave the picture and are let go.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearRubberObjects()
        {
            EraseRubberBand();
            rubberObjects.Clear();
        }

        /// <summary>Ends the rubber band and lets go of the tools that follow the cursor.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            ClearRubberObjects();
            CursorMoved = null;
        }
    }
}
