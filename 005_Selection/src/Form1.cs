/*
 * Shows three ways of picking entities in a QuataFen drawing: a window selection, a rectangle
 * selection over fixed world coordinates, and the control's own input mode. Load adds a circle, a
 * line and a text, fills the region corners, and binds the property grid to a SelectionSettings
 * whose CurSelMode and Filter drive both selection buttons. Each selection handler first paints
 * every entity white, then colors the hits red and refreshes the control. The selectAuto flag
 * links the buttons to the draw-after hook, so the red region outline appears only after the
 * automatic selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataFen.Professional;
using QuataFen.Objects;

namespace Selection
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set by the automatic selection and cleared by the window selection; read on every
        /// redraw.
        /// </summary>
        private bool selectAuto = false;
        /// <summary>
        /// Corners of the world rectangle from (-10,0) to (10,10), the same corners that the
        /// automatic selection converts for SelectRect.
        /// </summary>
        private QuataFen.sdGeometry.Point3DList regionSelection = new QuataFen.sdGeometry.Point3DList();

        private SelectionSettings settings = new SelectionSettings();

        public Form1()
        {
            InitializeComponent();
            this.Load += new EventHandler(Form1_Load);
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // AutoInput stays off until the Built In button sets it true; both selection buttons
            // set it back to false.
            this.quataFenCtrl.Document.AutoInput = false;
            this.quataFenCtrl.Document.AddCircle(new QuataFen.sdGeometry.Point3D(0, 0, 0), 10);
            this.quataFenCtrl.Document.AddLine(new QuataFen.sdGeometry.Point3D(-5, 1, 0), new QuataFen.sdGeometry.Point3D(8, 8, 0));
            this.quataFenCtrl.Document.AddText("QuataFen", new QuataFen.sdGeometry.Point3D(0, 0, 0), 5);

            this.quataFenCtrl.Document.OnDrawAfter += new sdDrawArea.DrawAfterEventHandler(Document_OnDrawAfter);

            regionSelection.Add(new QuataFen.sdGeometry.Point3D(-10, 0, 0));
            regionSelection.Add(new QuataFen.sdGeometry.Point3D(10, 0, 0));
            regionSelection.Add(new QuataFen.sdGeometry.Point3D(10, 10, 0));
            regionSelection.Add(new QuataFen.sdGeometry.Point3D(-10, 10, 0));

            this.propertyGrid1.SelectedObject = settings;
            // Runs after all entities are added, so all three are in view.
            this.quataFenCtrl.Document.ZoomAll();
        }


        private void Document_OnDrawAfter(object sender, sdRender render)
        {
            if (this.selectAuto)
            {
                render.SelectPen(System.Drawing.Color.Red, 0);
                render.DrawPolyline(regionSelection, true);
            }
        }

        private void butSelect_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl.Document.AutoInput = false;

            for (int i = 0; i < this.quataFenCtrl.Document.Entities.Count; i++)
            {
                this.quataFenCtrl.Document.Entities[i].LineColor.FromSystemColor(System.Drawing.Color.White);
            }

            this.selectAuto = false;

            // The mode comes from the property grid; if Filter is set, the result is narrowed to
            // sdCircle entities before coloring.
            sdSelect select = this.quataFenCtrl.Document.UtilityMethodEx.GetWindowSelect(settings.CurSelMode);

            if (settings.Filter)
            {
                sdFilterObject filter = new sdFilterObject();
                filter.Types.Add("sdCircle");

                select.ApplyFilter(filter);
            }

            for (int i = 0; i < select.SelectedObjs.Count; i++)
            {
                select.SelectedObjs[i].LineColor.FromSystemColor(System.Drawing.Color.Red);
            }

            this.quataFenCtrl.Refresh();
        }

        private void butAutoSelect_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl.Document.AutoInput = false;

            for (int i = 0; i < this.quataFenCtrl.Document.Entities.Count; i++)
            {
                this.quataFenCtrl.Document.Entities[i].LineColor.FromSystemColor(System.Drawing.Color.White);
            }

            this.selectAuto = true;

            sdSelect select = new sdSelect(this.quataFenCtrl.Document);
            // SelectRect takes 2D window points, so the world corners of regionSelection are
            // converted first; the hits then match the outlined area.
            QuataFen.sdGeometry.Point3D pnt1 = this.quataFenCtrl.Document.GetWindowPoint(new QuataFen.sdGeometry.Point3D(-10, 0, 0));
            QuataFen.sdGeometry.Point3D pnt2 = this.quataFenCtrl.Document.GetWindowPoint(new QuataFen.sdGeometry.Point3D(10, 10, 0));

            select.SelectRect(settings.CurSelMode, new QuataFen.sdGeometry.Point2D(pnt1), new QuataFen.sdGeometry.Point2D(pnt2));

            for (int i = 0; i < select.SelectedObjs.Count; i++)
            {
                select.SelectedObjs[i].LineColor.FromSystemColor(System.Drawing.Color.Red);
            }

            // MessageBox.Show blocks, so the count is shown before Refresh repaints the red
            // entities.
            MessageBox.Show("selected object count " + select.SelectedObjs.Count.ToString(), "selection", MessageBoxButtons.OK);

            this.quataFenCtrl.Refresh();
        }

        private void butBuildIn_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl.Document.AutoInput = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only colors are reset; selectAuto keeps its value, so an outline drawn after the
            // automatic selection stays after this refresh.
            for (int i = 0; i < this.quataFenCtrl.Document.Entities.Count; i++)
            {
                this.quataFenCtrl.Document.Entities[i].LineColor.FromSystemColor(System.Drawing.Color.White);
            }

            this.quataFenCtrl.Refresh();
        }
    }
}
