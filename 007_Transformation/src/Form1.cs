/*
 * Hosts a QuataFen drawing control, loads a DXF file into it once the control has loaded, and
 * outlines the model's bounding box with red polylines. AddBoundingBox stores the box in a field,
 * and Document_OnDrawAfter reads that field after each draw to label the box's min and max
 * corners. Mouse moves convert screen positions to world coordinates for the status bar and steer
 * the magnifier, and mouse-up shows a single selection in the property grid. The panel buttons
 * switch view direction, shading, projection and interactive commands, and open, save, export or
 * print the document.
 */
using QuataFen.Professional;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using System.IO;

using Constants = QuataFen.Objects.Constants;
namespace Transformation
{
    public partial class Form1 : Form
    {
        Transform trans = null;
        /// <summary>
        /// Passed with magnifierSize to SetMagnifierScale on every mouse move while the magnifier
        /// is on.
        /// </summary>
        float calibarateSize = 50;
        /// <summary>
        /// In mouse coordinates; half of it offsets the magnifier from the cursor, and the
        /// truncated int is its size.
        /// </summary>
        double magnifierSize = 200;
        public Form1()
        {
            InitializeComponent();
            // Document setup runs in the control's own Load event rather than here in the form
            // constructor.
            this.quataFenCtrl1.Load += new EventHandler(quataFenCtrl1_Load);
        }
 

        private void quataFenCtrl1_Load(object sender, EventArgs e)
        {
            this.quataFenCtrl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.quataFenCtrl1_MouseUp);
            //set font path
            string fontPath = Path.Combine(Environment.CurrentDirectory, "Font");
            // Adds a Font folder under the working directory to the document's support path before
            // the next line picks a font by file name.
            this.quataFenCtrl1.Document.SupportPath.Add(fontPath);
            this.quataFenCtrl1.Document.ActiveTextStyle.ChangeFont("simplex.shx", "", Constants.CodePageEnum.BIG5, 1.0f, 0.0f);
            //open file
             string fileName = "MB_A-KlasseDim.dxf";
            // Resolved against the current working directory, not the executable's folder, so
            // starting the program from elsewhere changes which file is looked for.
            fileName = Path.Combine(Environment.CurrentDirectory, fileName);
            this.quataFenCtrl1.Document.OpenFile(fileName);
            // Projection is set before ZoomAll, so the zoom fits the model under the projection in
            // use.
            this.quataFenCtrl1.Document.ActiveView.Projection = QuataFen.Objects.Constants.ProjType.Orthographic;
            this.quataFenCtrl1.Document.ZoomAll();
            this.quataFenCtrl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.quataFenCtrl1_MouseMove);
            this.quataFenCtrl1.BackgroundColor.BottomColor = Color.FromArgb(255, 255, 255);
            this.quataFenCtrl1.BackgroundColor.TopColor = Color.FromArgb(121, 153, 164);
            this.quataFenCtrl1.Document.UseAxis3D = true;
            this.quataFenCtrl1.Document.ActiveView.Fly = true;
            // The handler reads box, which AddBoundingBox on the next line assigns.
            this.quataFenCtrl1.Document.OnDrawAfter +=new sdDrawArea.DrawAfterEventHandler(Document_OnDrawAfter);
            AddBoundingBox();
        }

        /// <summary>
        /// Adds four closed polylines: the bottom face at min z, the top face at max z, and the
        /// side faces at min x and max x. The two faces in z give 8 edges and each side face adds
        /// its 2 vertical edges, so all 12 box edges are drawn. Every call adds a new set of
        /// polylines.
        /// </summary>
        private void AddBoundingBox()
        {
            box = this.quataFenCtrl1.Document.GetBoundingBox();
            // The active color is red while the box is built, so the new polylines take it; it is
            // left blue afterwards for whatever is added next.
            quataFenCtrl1.Document.ActiveLineColor.FromSystemColor(Color.Red);
            sdPolyline pln = null;
            Point3DList pl = new Point3DList();
            pl.Add(new Point3D(box.min));
            pl.Add(new Point3D(box.min.x, box.max.y, box.min.z));
            pl.Add(new Point3D(box.max.x, box.max.y, box.min.z));
            pl.Add(new Point3D(box.max.x, box.min.y, box.min.z));
            pln = this.quataFenCtrl1.Document.AddPolyline(pl);
            pln.Closed = true;
            pl.Clear();
            pl.Add(new Point3D(box.min.x, box.min.y, box.max.z));
            pl.Add(new Point3D(box.min.x, box.max.y, box.max.z));
            pl.Add(new Point3D(box.max.x, box.max.y, box.max.z));
            pl.Add(new Point3D(box.max.x, box.min.y, box.max.z));
            pln = this.quataFenCtrl1.Document.AddPolyline(pl);
            pln.Closed = true;
            pl.Clear();
            pl.Add(new Point3D(box.min.x, box.min.y, box.min.z));
            pl.Add(new Point3D(box.min.x, box.min.y, box.max.z));
            pl.Add(new Point3D(box.min.x, box.max.y, box.max.z));
            pl.Add(new Point3D(box.min.x, box.max.y, box.min.z));
            pln = this.quataFenCtrl1.Document.AddPolyline(pl);
            pln.Closed = true;
            pl.Clear();
            pl.Add(new Point3D(box.max.x, box.min.y, box.min.z));
            pl.Add(new Point3D(box.max.x, box.min.y, box.max.z));
            pl.Add(new Point3D(box.max.x, box.max.y, box.max.z));
            pl.Add(new Point3D(box.max.x, box.max.y, box.min.z));
            pln = this.quataFenCtrl1.Document.AddPolyline(pl);
            pln.Closed = true;
            pl.Clear();
            // Sets the bitmap font size used by the corner labels in Document_OnDrawAfter.
            this.quataFenCtrl1.Document.ActiveBitmapFont.ChangeBitmapSize(10);
            this.quataFenCtrl1.Document.ActiveLineColor.FromSystemColor(Color.Blue);
        }

        /// <summary>
        /// Assigned in AddBoundingBox and read on every draw to place the labels.
        /// </summary>
        sdBox box = null;
        private void Document_OnDrawAfter(object sender, sdRender render)
        {
            // Called by the document after its normal drawing, so the labels sit on top at the box
            // corners in world space.
            render.DrawBitmapText("Bound min", box.min, this.quataFenCtrl1.Document.ActiveBitmapFont);
            render.DrawBitmapText("Bound max", box.max, this.quataFenCtrl1.Document.ActiveBitmapFont);
        }

        private void quataFenCtrl1_MouseUp(object sender, MouseEventArgs e)
        {
            List<sdBase> objs = this.quataFenCtrl1.Document.Selections.SelectedObjs;
            // Only an exactly single selection is shown; with none or several the grid keeps
            // showing its previous object.
            if (objs.Count == 1)
            {
                this.propertyGrid1.SelectedObject = objs[0];
            }
        }

        private void quataFenCtrl1_MouseMove(object sender, MouseEventArgs e)
        {
            Point3D p1 = new Point3D(e.X, e.Y, 0);
            Point2D p2 = new Point2D(e.X, e.Y);
            // Maps the screen point to world coordinates.
            p1 = this.quataFenCtrl1.Document.GetMapPoint(p2);
            // For a cursor at (120, 45) this reads "120  45 world " followed by X, Y and Z, each
            // with two decimals.
            toolStripStatusLabel1.Text = e.X + "  " + e.Y + " world " + p1.X.ToString("0.00") + " " + p1.Y.ToString("0.00") + " " + p1.Z.ToString("0.00");

            if (this.quataFenCtrl1.Document.ActiveView.EnableMagnifierView)
            {
                // With magnifierSize 200 and the cursor at (300, 400), the magnifier is placed at
                // (200, 500), 100 left of the cursor and 100 further down in screen coordinates.
                this.quataFenCtrl1.Document.ActiveView.SetMagnifierPos(new Point2D(p2.X - magnifierSize/2, p2.Y + magnifierSize/2));
                this.quataFenCtrl1.Document.ActiveView.SetMagnifierScale(p2, calibarateSize, (int)magnifierSize);
                // Redraws on every mouse move only while the magnifier is enabled.
                this.quataFenCtrl1.Document.Refresh();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            quataFenCtrl1.Document.SetCommandDrawEx("ZoomWindow");
        }

        private void butZoomPrevious_Click(object sender, EventArgs e)
        {
            quataFenCtrl1.Document.SetCommandDrawEx("ZoomPrevious");
        }
        private void button3_Click(object sender, EventArgs e)
        {
            // The orbit pivots about the world origin rather than the model's center.
            this.quataFenCtrl1.Document.Rotate3DCtr = new Point3D(0, 0,0);
            // Starts an interactive command; the mouse then drives the orbit inside the control.
            quataFenCtrl1.Document.SetCommandDrawEx("3dorbit");

        }

        private void button4_Click(object sender, EventArgs e)
        {
            quataFenCtrl1.Document.SetCommandDrawEx("pan");
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // Fits the whole model into the view; Refresh repaints the control with the new zoom.
            this.quataFenCtrl1.Document.ZoomAll();
            this.quataFenCtrl1.Refresh();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void butTop_Click(object sender, EventArgs e)
        {
            // Each view button sets one fixed direction and repaints; the Back button uses REAR.
            this.quataFenCtrl1.Document.ActiveView.View = Constants.ViewMode.TOP;
            this.quataFenCtrl1.Refresh();
        }

        private void buBottom_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = Constants.ViewMode.BOTTOM;
            this.quataFenCtrl1.Refresh();
        }

        private void butLeft_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = Constants.ViewMode.LEFT;
            this.quataFenCtrl1.Refresh();
        }

        private void butRight_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = Constants.ViewMode.RIGHT;
            this.quataFenCtrl1.Refresh();
        }

        private void butFront_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = Constants.ViewMode.FRONT;
            this.quataFenCtrl1.Refresh();

        }

        private void butBack_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = Constants.ViewMode.REAR;
            this.quataFenCtrl1.Refresh();
        }

        private void butImage_Click(object sender, EventArgs e)
        {
            // The 1200x1200 image is rendered before the dialog opens, so it is rendered even when
            // the user cancels.
            System.Drawing.Image image = this.quataFenCtrl1.Document.RenderGraphic.SaveImage(null, 1200, 1200);
            SaveFileDialog savefile = new SaveFileDialog();
            if (savefile.ShowDialog() == DialogResult.OK)
            {
                image.Save(savefile.FileName);
            }
            // Both the dialog and the rendered image are disposed whether or not a file was saved.
            savefile.Dispose();
            image.Dispose();
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            // The print form gets the live document and is shown modally, so the main form waits
            // until it closes.
            PrintSave.FormPrint print = new PrintSave.FormPrint(this.quataFenCtrl1.Document);
            print.ShowDialog();
            print.Dispose();
        }

        private void butGouraud_Click(object sender, EventArgs e)
        {
            // Each shading button sets exactly one of the last three flags: the fourth for
            // Gouraud, the third for flat, the second for wire; the first is always false.
            this.quataFenCtrl1.Document.SetShade(false, false, false, true);
            this.quataFenCtrl1.Refresh();
        }

        private void butShade_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.SetShade(false, false, true, false);
            this.quataFenCtrl1.Refresh();
        }

        private void butWire_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.SetShade(false, true, false, false);
            this.quataFenCtrl1.Refresh();
        }

        private void chkMagnifier_CheckedChanged(object sender, EventArgs e)
        {
            // MouseMove checks this flag before moving the magnifier, so unchecking stops the
            // per-move refreshes.
            this.quataFenCtrl1.Document.ActiveView.EnableMagnifierView = this.chkMagnifier.Checked;
            this.quataFenCtrl1.Refresh();
        }

        private void butOrtho_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.Projection = Constants.ProjType.Orthographic;
            this.quataFenCtrl1.Refresh();
        }

        private void butPerspective_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.Projection = Constants.ProjType.Perspective;
            this.quataFenCtrl1.Refresh();
        }

        private void btOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog Openfile = new OpenFileDialog())
            {
                Openfile.ShowHelp = false;
                // The filter order fixes FilterIndex: 1 is DXF, 2 is Simple Draw, 3 is 3DS.
                Openfile.Filter = @"DXF version 2000|*.dxf|Simple Draw|*.sd|3D studion max|*.3ds";
                Openfile.AddExtension = true;
                if (DialogResult.OK == Openfile.ShowDialog(this))
                {
                    // Clears the current document before loading. The display settings below
                    // repeat those made in quataFenCtrl1_Load.
                    this.quataFenCtrl1.Document.NewDocument();
                    DateTime startTime = DateTime.Now;
                    this.quataFenCtrl1.Document.OpenFile(Openfile.FileName);
                    this.quataFenCtrl1.BackgroundColor.BottomColor = Color.FromArgb(255, 255, 255);
                    this.quataFenCtrl1.BackgroundColor.TopColor = Color.FromArgb(121, 153, 164);
                    this.quataFenCtrl1.Document.UseAxis3D = true;
                    this.quataFenCtrl1.Document.ActiveView.Fly = true;
                    // ZoomAll runs after the file is read, so the new model's extents fill the
                    // view.
                    this.quataFenCtrl1.Document.ZoomAll();
                    this.quataFenCtrl1.Refresh();
                }
            }
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog SaveFile = new SaveFileDialog())
            {
                SaveFile.ShowHelp = false;
                SaveFile.Filter = @"DXF version 2000|*.dxf|Simple Draw|*.sd";
                SaveFile.AddExtension = true;
                if (DialogResult.OK == SaveFile.ShowDialog(this))
                {
                    // FilterIndex is 1-based and follows the two-entry filter above: 1 writes DXF
                    // 2000, 2 writes the .sd format, and any other value saves nothing.
                    switch (SaveFile.FilterIndex)
                    {
                        case 1:
                            this.quataFenCtrl1.Document.SaveDxf(SaveFile.FileName, QuataFen.Objects.DXFVersion.ver2000);
                            break;
                        case 2:
                            this.quataFenCtrl1.Document.SaveFile(SaveFile.FileName);
                            break;
                    }
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Computes the box again from the document's current contents and adds a fresh
            // outline; earlier outlines stay in the document.
            this.AddBoundingBox();
            quataFenCtrl1.Refresh();
        }
    }
}
