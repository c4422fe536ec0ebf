using System.Runtime.CompilerServices;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;
using System.Windows.Forms;

namespace QuataFen.Objects
{
    /// <summary>
    /// A drawing tool of the document's tool table: the document hands it the mouse and the keys
    /// while it is the active tool, and the interpreter the typed text. ActiveVertex (VertexCount in
    /// the tools that name it so) is the vertex of the pending entity that follows the cursor, -1
    /// when there is none; HelperLine (activeLine) the helper line from the last point to the
    /// cursor; LastPoint (Beg) the last point placed.
    /// </summary>
    public class DrawAreaTool
    {
        public sdBase activeLine { get; set; }
        public Point3D Beg { get; set; }
        public SelectMode CCursor { get; set; }
        public sdBase HelperLine { get; set; }
        public int ActiveVertex { get; set; }
        public Point3D LastPoint { get; set; }
        public int VertexCount { get; set; }
        public SelectMode DragMode { get; set; }

        /// <summary>
        /// Cleared by a press that the tool handles and set again when the button is released;
        /// the tools name it in three ways.
        /// </summary>
        public bool m_bEnded { get; set; }
        public bool saveflag { get; set; }
        public bool PressEnded { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawAreaTool()
        {
            ActiveVertex = -1;
            VertexCount = -1;
            m_bEnded = saveflag = PressEnded = true;
        }

        /// <summary>A helper line of the drawing, not listed among its entities.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdLine CreateLine(Point3D start, Point3D end, sdDrawArea doc)
        {
            return doc.CreateLine(start, end);
        }

        /// <summary>
        /// Polar tracking follows the points this tool places from now on, when the document has
        /// it enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnablePolar(sdDrawArea doc)
        {
            doc.hasPolar = doc.EnablePolar;
            doc.Polar.Clear();
        }

        /// <summary>
        /// Typed text as a point: two numbers give z = 0, three numbers x, y and z, each
        /// separated by one space; anything else is refused and leaves the point as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPoint(ref Point3D point, string text)
        {
            string[] tokens = text.Split(new char[] { ' ' }, 100);
            if (tokens.Length != 2 && tokens.Length != 3)
                return false;
            double[] values = new double[3];
            for (int i = 0; i < tokens.Length; i++)
            {
                if (!double.TryParse(tokens[i], out values[i]))
                    return false;
            }
            point = new Point3D(values[0], values[1], values[2]);
            return true;
        }

        /// <summary>The interpreter starts the tool as a command.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void InitialAction(sdInterpreter inter)
        {
            Initialize(inter.doc);
        }

        /// <summary>
        /// Ends what the tool was drawing: the rubber band and polar tracking stop and the drawing
        /// is shown without them. The tool stays the active one, ready to start again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeDrawing(sdDrawArea doc)
        {
            doc.cursorState.Reset();
            doc.hasPolar = false;
            doc.Polar.Clear();
            ActiveVertex = -1;
            VertexCount = -1;
            DragMode = SelectMode.none;
            CCursor = SelectMode.none;
            doc.Refresh();
        }

        /// <summary>Puts the tool back to its start, before its first point.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize(sdDrawArea doc)
        {
            ActiveVertex = -1;
            VertexCount = -1;
            DragMode = SelectMode.none;
            CCursor = SelectMode.none;
            HelperLine = null;
            activeLine = null;
            m_bEnded = saveflag = PressEnded = true;
        }

        /// <summary>Typed text other than a command name; a tool that takes none ignores it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void InputText(string Text, sdInterpreter inter)
        {
        }

        /// <summary>A key pressed in the control; a tool that takes none ignores it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void KeyDown(sdDrawArea doc, KeyEventArgs e)
        {
        }

        /// <summary>A press of the left button in the control; a tool that takes none ignores it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnMouseDown(sdDrawArea doc, MouseEventArgs e)
        {
        }

        /// <summary>The cursor moves over the control; a tool that takes none ignores it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnMouseMove(sdDrawArea doc, MouseEventArgs e)
        {
        }

        /// <summary>The left button is released: the press is over.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnMouseUp(sdDrawArea doc, MouseEventArgs e)
        {
            m_bEnded = saveflag = PressEnded = true;
        }
    }
}
