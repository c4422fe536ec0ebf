using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// Commands: the tool table, the names commands are run by, and the mouse and keys of the
    /// control handed to the active tool.
    /// </summary>
    public partial class sdDrawArea
    {
        /// <summary>Command names, lowercase as the interpreter passes them, and the tools they start.</summary>
        private static readonly Dictionary<string, DrawToolType> commandTools = new Dictionary<string, DrawToolType>
        {
            { "xline", DrawToolType.ConstructionLine },
            { "circle", DrawToolType.Circle },
            { "arc", DrawToolType.Arc },
            { "revcloud", DrawToolType.Cloud },
            { "image", DrawToolType.Image },
            { "pan", DrawToolType.Pan },
            { "3dorbit", DrawToolType.Orbit3D },
            { "block", DrawToolType.AddBlock },
        };

        internal List<UndoableAction> undoActions = new List<UndoableAction>();
        internal List<UndoableAction> redoActions = new List<UndoableAction>();

        /// <summary>The zoom window's rubber-band rectangle while it waits for its corners.</summary>
        private DrawTool activeDrawTool;

        /// <summary>The insert dialog while its Pick button waits for a click in the drawing.</summary>
        private PointEditor.PointEditorForm insertPick;

        /// <summary>The selected entity whose vertex gripIndex is being dragged by its grip.</summary>
        private sdBase gripObject;
        private int gripIndex;
        private sdLine gripLine;

        private Point2D navigationPoint;

        /// <summary>The tool table and the state the tools share; run by the constructor.</summary>
        private void InitializeCommands()
        {
            cursorState = new DrawAreaCursorState(this);
            viewHistory = new App.ViewHistory.ViewUndoStack(this);
            flags = new bool[(int)DrawingState.NumberOfState];
            angleStep = 90;
            GripSize = 5;
            lastCommand = "";
            QuataFen.Commands.IdleCommand idle = new QuataFen.Commands.IdleCommand();
            drawTools[(int)DrawToolType.none] = idle;
            drawTools[(int)DrawToolType.ConstructionLine] = new App.Tools.Lines.LineTool();
            drawTools[(int)DrawToolType.Circle] = new App.Tools.Circles.CircleTool(idle);
            drawTools[(int)DrawToolType.Arc] = new ArcTools.ArcDrawTool(idle);
            drawTools[(int)DrawToolType.Cloud] = new Drawing.Tools.PolylineTool();
            drawTools[(int)DrawToolType.Image] = new ImageTools.ImageInsertTool();
            drawTools[(int)DrawToolType.Pan] = new Drawing.Navigation.PanViewTool();
            drawTools[(int)DrawToolType.Orbit3D] = new Drawing.Navigation.RotateViewTool();
            drawTools[(int)DrawToolType.AddBlock] = new BlockInsertion.BlockTool();
        }

        /// <summary>
        /// Runs the command of that name, in any case, as if typed: the command running before
        /// ends, and a tool takes the mouse from now on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCommandDrawEx(string name)
        {
            if (!StartCommand(name))
                return;
            DrawAreaTool command = drawTools[(int)drawTool];
            interpreter.SetCurrentCommand(command);
            command.InitialAction(interpreter);
        }

        /// <summary>
        /// Starts the command of a name: makes its tool the active one, or does at once what a
        /// command without a tool does. False for a name that is no command; then nothing changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartCommand(string name)
        {
            string command = name.ToLower();
            DrawToolType tool;
            if (commandTools.TryGetValue(command, out tool))
            {
                EndCommand();
                drawTool = tool;
                return true;
            }
            switch (command)
            {
                case "zoomwindow":
                    EndCommand();
                    activeDrawTool = new RubberbandInteraction.RubberbandRectTool(this);
                    return true;
                case "zoomprevious":
                    EndCommand();
                    viewHistory.Undo();
                    return true;
                case "insert":
                    EndCommand();
                    InsertBlockFromDialog();
                    return true;
                case "purge":
                    EndCommand();
                    using (Dialogs.Purge.PurgeForm purge = new Dialogs.Purge.PurgeForm(this))
                        purge.ShowDialog();
                    return true;
                case "undo":
                case "u":
                    EndCommand();
                    if (undoActions.Count > 0)
                        undoActions[undoActions.Count - 1].Undo();
                    return true;
                case "redo":
                    EndCommand();
                    if (redoActions.Count > 0)
                        redoActions[redoActions.Count - 1].Redo();
                    else
                        global::Commands.ExitCommand.TryExit("REDO", interpreter);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The insert dialog: OK inserts the block it names at its point, turned by its angle in
        /// degrees about Z and scaled by its factors; Pick leaves it waiting for a click.
        /// </summary>
        private void InsertBlockFromDialog()
        {
            PointEditor.PointEditorForm form = insertPick ?? new PointEditor.PointEditorForm(this);
            insertPick = null;
            if (form.ShowDialog() == DialogResult.Retry)
            {
                insertPick = form;
                return;
            }
            using (form)
            {
                if (form.DialogResult != DialogResult.OK || lastCommand == "")
                    return;
                Point3D scale = new Point3D(1, 1, 1);
                double factor;
                if (double.TryParse(form.ScaleXTextBox.Text, out factor))
                    scale.x = factor;
                if (double.TryParse(form.ScaleYTextBox.Text, out factor))
                    scale.y = factor;
                if (double.TryParse(form.ScaleZTextBox.Text, out factor))
                    scale.z = factor;
                sdMatrix turn = new sdMatrix();
                turn.Rotate(new Point3D(0, 0, 0), new Point3D(0, 0, 1), -form.RotationAngle);
                sdInsert insert = CreateInsert(blocks.Find(lastCommand));
                insert.SetTransform(form.CurrentPoint, scale, turn);
                insert.RegenAll();
                AddObject(insert);
                Refresh();
            }
        }

        /// <summary>Cancels the running command as Escape would, leaving the document idle.</summary>
        private void EndCommand()
        {
            if (insertPick != null)
            {
                insertPick.Dispose();
                insertPick = null;
            }
            if (activeDrawTool != null)
            {
                activeDrawTool.Cleanup();
                activeDrawTool = null;
            }
            CancelGripEdit();
            if (drawTool != DrawToolType.none)
            {
                drawTools[(int)drawTool].KeyDown(this, new KeyEventArgs(Keys.Escape));
                drawTool = DrawToolType.none;
            }
        }

        /// <summary>
        /// A press of the left button goes to the insert dialog waiting for its pick, the zoom
        /// window, the active tool, or, with no command running, to the grip under it; the block
        /// tool takes the right button too, which ends its selection. False when nothing took it.
        /// </summary>
        internal bool CommandMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left && drawTool != DrawToolType.AddBlock)
                return false;
            Point2D pixel = new Point2D(e.X, e.Y);
            objectSnap.Update(this, pixel);
            if (insertPick != null)
            {
                // The snap's world point is the click's, snapped when a snap is on.
                insertPick.XTextBox.Text = objectSnap.WorldPoint.x.ToString();
                insertPick.YTextBox.Text = objectSnap.WorldPoint.y.ToString();
                insertPick.ZTextBox.Text = objectSnap.WorldPoint.z.ToString();
                InsertBlockFromDialog();
                return true;
            }
            if (activeDrawTool != null)
            {
                // The rectangle's tool keeps its first corner in lastPoint2D until the second click.
                Point2D corner = lastPoint2D;
                activeDrawTool.OnMouseDown(e);
                if (activeDrawTool.IsComplete)
                    FinishZoomWindow(corner, pixel);
                return true;
            }
            if (drawTool == DrawToolType.none)
                return BeginGripEdit(pixel);
            drawTools[(int)drawTool].OnMouseDown(this, e);
            return true;
        }

        internal bool CommandMouseMove(MouseEventArgs e)
        {
            Point2D pixel = new Point2D(e.X, e.Y);
            if (objectSnap.SnapType != OSnapType.none)
                objectSnap.Update(this, pixel);
            // A tool waiting for points shows the cross with the pick box, the idle document the
            // pick box alone.
            CursorMode mode = drawTool == DrawToolType.none && activeDrawTool == null ? CursorMode.sdOrthogonalCursor : CursorMode.sdPerspectiveCursor;
            if (cursor.GetMode() != mode)
                cursor.SetMode(mode);
            cursor.HandleMouseMove(e);
            if (activeDrawTool != null)
            {
                activeDrawTool.MouseMove(e);
                return true;
            }
            if (gripObject != null)
            {
                cursorState.MoveRubberBand(pixel);
                return true;
            }
            if (drawTool == DrawToolType.none)
                return false;
            drawTools[(int)drawTool].OnMouseMove(this, e);
            return true;
        }

        internal bool CommandMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return false;
            if (activeDrawTool != null)
            {
                activeDrawTool.OnMouseUp(e);
                return true;
            }
            if (gripObject != null)
            {
                EndGripEdit(new Point2D(e.X, e.Y));
                return true;
            }
            if (drawTool == DrawToolType.none)
                return false;
            drawTools[(int)drawTool].OnMouseUp(this, e);
            return true;
        }

        /// <summary>
        /// A key pressed in the control: Escape, the key the tools answer, ends the running command
        /// and goes to the interpreter; any other key leaves the command running.
        /// </summary>
        internal void HandleKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;
            EndCommand();
            interpreter.KeyDown(e);
        }

        private void FinishZoomWindow(Point2D corner, Point2D opposite)
        {
            activeDrawTool.Cleanup();
            activeDrawTool = null;
            PushViewHistory();
            SetupFrameView();
            ActiveView.ZoomWindow(corner, opposite);
            Refresh();
        }

        /// <summary>
        /// A press on a grip of a selected entity starts dragging that vertex: a rubber line
        /// from it follows the cursor until the button is released.
        /// </summary>
        private bool BeginGripEdit(Point2D pixel)
        {
            foreach (sdBase entity in selection.SelectedObjs)
            {
                for (int i = 0; i < entity.VertexList.Count; i++)
                {
                    Point3D grip = GetWindowPoint(entity.VertexList[i]);
                    if (new Point3D(grip.x - pixel.x, grip.y - pixel.y, 0).Distance(new Point3D(0, 0, 0)) > GripSize)
                        continue;
                    gripObject = entity;
                    gripIndex = i;
                    gripLine = CreateLine(entity.VertexList[i], entity.VertexList[i]);
                    cursorState.CursorMoved += MoveGripLine;
                    List<sdBase> rubber = new List<sdBase>();
                    rubber.Add(gripLine);
                    cursorState.ReplaceRubberObjects(rubber);
                    return true;
                }
            }
            return false;
        }

        private void MoveGripLine(object sender, Point2D window)
        {
            gripLine.SetWindowVertex(1, window);
        }

        /// <summary>The vertex moves where the grip was released, as an action that can be undone.</summary>
        private void EndGripEdit(Point2D pixel)
        {
            sdBase entity = gripObject;
            Point3D target = objectSnap.SnapType != OSnapType.none ? objectSnap.WorldPoint : GetMapPoint(pixel);
            CancelGripEdit();
            PointEditing.VertexMoveTool move = new PointEditing.VertexMoveTool(entity, this, target, gripIndex);
            move.SetVertexPosition(true);
            move.Commit();
        }

        private void CancelGripEdit()
        {
            if (gripObject == null)
                return;
            cursorState.Reset();
            gripLine.Dispose();
            gripLine = null;
            gripObject = null;
        }

        /// <summary>The image placed by a tool becomes an action that can be undone.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterNewObject(sdImage image)
        {
            List<sdBase> added = new List<sdBase>();
            added.Add(image);
            new Drawing.Edits.SwapObjectsAction(added, new List<sdBase>(), this).Commit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Enable(DrawingState state)
        {
            flags[(int)state] = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disable(DrawingState state)
        {
            flags[(int)state] = false;
        }

        /// <summary>Whether the rubber-band rectangle is being drawn.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRubberbandMode(bool on)
        {
            if (on)
                Enable(DrawingState.RubberbandRect);
            else
                Disable(DrawingState.RubberbandRect);
        }

        /// <summary>The crosshair leaves the picture before a tool XOR-draws its first rubber band.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EraseCursor()
        {
            cursor.EraseRubberBand();
        }

        /// <summary>The outline of the rectangle between two window pixels, drawn as the caller set up.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawRubberbandLine(Point2D corner, Point2D opposite)
        {
            DrawInWindow(sdRender.PixelRectangle(corner, opposite), true);
        }

        /// <summary>The line between two window pixels, drawn as the caller set up.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawWindowLine(Point2D start, Point2D end)
        {
            Point3DList line = new Point3DList();
            line.Add(new Point3D(start.x, start.y, 0));
            line.Add(new Point3D(end.x, end.y, 0));
            DrawInWindow(line, false);
        }

        /// <summary>Draws in window pixels, y down, over the picture of the current frame.</summary>
        private void DrawInWindow(Point3DList points, bool closed)
        {
            SetupFrameView();
            renderer.DrawInPixels(points, closed);
            renderer.Flush();
        }

        /// <summary>XOR-draws the rubber-band objects over the picture of the current frame.</summary>
        internal void DrawRubberObjects(List<sdBase> objects)
        {
            SetupFrameView();
            renderer.EnableRubberBand();
            renderer.DrawFrontBuffer();
            foreach (sdBase entity in objects)
                entity.DrawWireObj(renderer);
            renderer.DisableRubberBand();
            renderer.DrawBackBuffer();
            renderer.Flush();
        }

        /// <summary>The cursor as polar tracking places it, while a tool tracks from its last point.</summary>
        internal Point2D TrackPolar(Point2D window)
        {
            if (!hasPolar || !polar.HasBasePoint)
                return window;
            Point3D origin = GetWindowPoint(polar.BasePoint);
            return sdPolar.Track(window, new Point2D(origin.x, origin.y), angleStep, objectSnap.CatchSize());
        }
    }
}
