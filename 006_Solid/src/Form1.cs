/*
 * Builds a demo window around a QuataFen 3D control in which buttons create solids, combine
 * selected solids, and switch view, shading and projection. Every handler works on the control's
 * single Document: it adds or changes objects, then calls ZoomAll and/or Refresh so the result is
 * drawn. Only the form's Load handler and the gear button reset the document; the other shape
 * buttons add to whatever is already there. Mouse tracking shows screen and world coordinates in
 * the status bar and drives the magnifier view when it is enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using QuataFen.sdGeometry;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Solid;

using PrintSave;
namespace Solid
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Load and the two mouse handlers are attached here in code rather than in the designer,
        /// after InitializeComponent has created quataFenCtrl1.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.Form1_Load);
            this.quataFenCtrl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.quataFenCtrl1_MouseDoubleClick);
            this.quataFenCtrl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.quataFenCtrl1_MouseMove);
        }

        /// <summary>
        /// Passed on each mouse move as the float argument of SetMagnifierScale; magnifierSize is
        /// cast to int for the third argument, so 200.0 becomes 200.
        /// </summary>
        float calibarateSize = 50;
        double magnifierSize = 200;
        /// <summary>
        /// Reports the cursor on every move, e.g. pixel (120, 45) mapping to world (3.5, -2, 0)
        /// gives "120  45 world 3.50 -2.00 0.00".
        /// </summary>
        void quataFenCtrl1_MouseMove(object sender, MouseEventArgs e)
        {
            Point3D pc = new Point3D(e.X, e.Y, 0);
            Point2D pt = new Point2D(e.X, e.Y);
            pc = this.quataFenCtrl1.Document.GetMapPoint(pt);
            toolStripStatusLabel1.Text = e.X + "  " + e.Y + " world " + pc.X.ToString("0.00") + " " + pc.Y.ToString("0.00") + " " + pc.Z.ToString("0.00");

            // The magnifier needs a redraw on every move because its scale is set from the current
            // cursor point; when it is off, nothing is redrawn here.
            if (this.quataFenCtrl1.Document.ActiveView.EnableMagnifierView)
            {
               
                this.quataFenCtrl1.Document.ActiveView.SetMagnifierScale(pt,calibarateSize, (int)(magnifierSize));
                this.quataFenCtrl1.Document.Refresh();
            }
            
        }
        /// <summary>
        /// Only a middle-button double click fits the drawing to the window; other buttons are left
        /// to the control.
        /// </summary>
        private void quataFenCtrl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Middle) 
            {
                this.quataFenCtrl1.Document.ZoomAll();
                this.quataFenCtrl1.Document.Refresh();
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            ClearExisting();
        }


        /// <summary>
        /// Starts a new document and then reapplies the two background gradient colours and the
        /// white line colour, which later drawing uses.
        /// </summary>
        private void ClearExisting()
        {
            this.quataFenCtrl1.Document.NewDocument();
            //BackColor
            this.quataFenCtrl1.BackgroundColor.BottomColor = Color.FromArgb(255,255,255);
            this.quataFenCtrl1.BackgroundColor.TopColor = Color.FromArgb(121, 153, 164);

            this.quataFenCtrl1.Document.ActiveLineColor.FromSystemColor(Color.White);
        }


        /// <summary>
        /// Builds a toothed ring and a matching cut-out plate, then moves the plate away. The tooth
        /// is a four-point outline between x = -145 and -115, wider at the inner end (±10) than at
        /// the outer end (±5), extruded by 50.
        /// </summary>
        private void butGear_Click(object sender, EventArgs e)
        {
            ClearExisting();

            sdLwPolyline poly1 = this.quataFenCtrl1.Document.CreateLwPolyline();
            poly1.AddVertex(new Point3D(-145, -5, 0));
            poly1.AddVertex(new Point3D(-145, 5, 0));
            poly1.AddVertex(new Point3D(-115, 10, 0));
            poly1.AddVertex(new Point3D(-115, -10, 0));
            
            sd3dSolid solid1 = this.quataFenCtrl1.Document.AddSolidExtruded(poly1,50);
            
            // Revolves the tooth into 20 copies spread over 360 degrees about the Z axis through
            // the origin, i.e. one every 18 degrees.
            List<sd3dSolid> result1 = this.quataFenCtrl1.Document.AddMultipleRevolveSolid(solid1, 20, 360.0, new Point3D(0, 0, 0), new Point3D(0,0,1));

            sdCircle c1 = this.quataFenCtrl1.Document.CreateCircle(new Point3D(0, 0, 0), 95);
            sdCircle c2 = this.quataFenCtrl1.Document.CreateCircle(new Point3D(0, 0, 0), 120);
           
            sd3dSolid solid2 = this.quataFenCtrl1.Document.AddSolidExtruded(c1, 50);
            sd3dSolid solid3 =this.quataFenCtrl1.Document.AddSolidExtruded(c2,50);
            // Subtracting the radius-95 disk from the radius-120 disk leaves a ring 25 thick; the
            // first argument is the body that is kept.
            sd3dSolid solidResult1 = this.quataFenCtrl1.Document.AddSolidSubtract(solid3, solid2);

            // The original tooth is appended so that the union below includes it together with the
            // revolved copies.
            result1.Add(solid1);
            sd3dSolid resultUnion1 = this.quataFenCtrl1.Document.AddSolidUnion(solidResult1, result1);

            sdCircle c3 = this.quataFenCtrl1.Document.CreateCircle(new Point3D(0, 0, 0), 180);
            sd3dSolid solid4 = this.quataFenCtrl1.Document.AddSolidExtruded(c3, 50);


            // The radius-95 disk is built again because the earlier solid2 has already been used
            // in the first subtraction.
            solid2 = this.quataFenCtrl1.Document.CreateSolidExtruded(c1,50);

            // The radius-180 disk minus the radius-95 disk gives a plate ring; the toothed union
            // is then cut from that plate, so the plate's inner edge follows the teeth.
            sd3dSolid solidResult2 = this.quataFenCtrl1.Document.AddSolidSubtract(solid4, solid2,false,true);

            sd3dSolid solidResult3 = this.quataFenCtrl1.Document.AddSolidSubtract(solidResult2, resultUnion1,false,true);


            // Shifts the plate 400 along Y so that it sits beside the toothed ring instead of
            // overlapping it.
            solidResult3.Move(new Point3D(0,400,0));

            this.quataFenCtrl1.Document.ZoomAll();
            quataFenCtrl1.Refresh();
        }

        /// <summary>
        /// These primitive buttons add to the current document without clearing it, so repeated
        /// clicks stack more solids; positions are offset so that the shapes sit apart.
        /// </summary>
        private void butSphere_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.AddSolidSphere(new Point3D(0, 0, 0), 10);
            this.quataFenCtrl1.Document.ZoomAll();
            quataFenCtrl1.Refresh();

        }

        private void butCone_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.AddSolidCone(new Point3D(0, 15, 0), 10, 10, 20);
            this.quataFenCtrl1.Document.ZoomAll();
            quataFenCtrl1.Refresh();
        }

        private void butBox_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.AddSolidBox(new Point3D(20, 20, 0), 10,10, 10);
            this.quataFenCtrl1.Document.ZoomAll();
            quataFenCtrl1.Refresh();
        }

        private void butCylinder_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.AddSolidCylinder(new Point3D(0,-20,0), 10,20,20);

            this.quataFenCtrl1.Document.ZoomAll();
            quataFenCtrl1.Refresh();
        }

        private void butTorus_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.AddSolidTorus(new Point3D(-20, -20, 0), 10, 5, 20, 20);
            this.quataFenCtrl1.Document.ZoomAll();
            quataFenCtrl1.Refresh();
        }

        /// <summary>
        /// SetShade takes four flags with exactly one set; here the second one (wire), while the
        /// flat and Gouraud buttons set the third and fourth.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.SetShade(false,true,false,false);
            quataFenCtrl1.Refresh();
        }

        private void butShade_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.SetShade(false, false,true,false);
            quataFenCtrl1.Refresh();
        }

        private void butGouraud_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.SetShade(false, false, false, true);
            quataFenCtrl1.Refresh();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ZoomAll();
            quataFenCtrl1.Refresh();
        }

        /// <summary>
        /// Zoom window, orbit and pan are started as named interactive commands; the control then
        /// handles the mouse input that follows.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.SetCommandDrawEx("ZoomWindow");
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // The orbit centre is fixed at the world origin, where the demo shapes are built.
            this.quataFenCtrl1.Document.Rotate3DCtr = new Point3D(0, 0, 0);
            this.quataFenCtrl1.Document.SetCommandDrawEx("3dorbit");
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.SetCommandDrawEx("pan");
        }

        /// <summary>
        /// The image is rendered at 1200 × 1200 before the dialog opens, and it is disposed whether
        /// or not the user saves it.
        /// </summary>
        private void butImage_Click(object sender, EventArgs e)
        {
            System.Drawing.Image img = this.quataFenCtrl1.Document.RenderGraphic.SaveImage(null,1200,1200);
     
            System.Windows.Forms.SaveFileDialog sf=new System.Windows.Forms.SaveFileDialog();
            if (sf.ShowDialog() == DialogResult.OK) 
            {
                img.Save(sf.FileName);
            }
            sf.Dispose();
            img.Dispose();
        }

        /// <summary>
        /// The print dialog receives the same Document object that the control shows.
        /// </summary>
        private void butPrint_Click(object sender, EventArgs e)
        {
            FormPrint fp = new FormPrint(quataFenCtrl1.Document);
            fp.ShowDialog();
            fp.Dispose();
        }

        private void butTop_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = ViewMode.TOP;
            quataFenCtrl1.Refresh();
        }

        private void butLeft_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView. View=  ViewMode.LEFT;
            quataFenCtrl1.Refresh();
        }

        private void butFront_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = ViewMode.FRONT;
            quataFenCtrl1.Refresh();
        }

        private void buBottom_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = ViewMode.BOTTOM;
            quataFenCtrl1.Refresh();
        }

        private void butRight_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = ViewMode.RIGHT;
            quataFenCtrl1.Refresh();
        }

        private void butBack_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.View = ViewMode.REAR;
            quataFenCtrl1.Refresh();
        }

        private void butOrtho_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.Projection = ProjType.Orthographic;
            quataFenCtrl1.Refresh();
        }

        private void butPerspective_Click(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.Projection = ProjType.Perspective;
            quataFenCtrl1.Refresh();
        }

        private void chkMagnifier_CheckedChanged(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.EnableMagnifierView = chkMagnifier.Checked;
            quataFenCtrl1.Refresh();
        }

        /// <summary>
        /// Gathers only the selected objects that are solids; anything else is ignored. At least
        /// two are needed: the first is the base and the rest are passed as the list joined to it.
        /// </summary>
        private void butUnion_Click(object sender, EventArgs e)
        {
            List<sd3dSolid> outList = new List<sd3dSolid>();
            for (int i = 0; i < quataFenCtrl1.Document.Selections.SelectedObjs.Count; i++)
            {
                sd3dSolid solid = quataFenCtrl1.Document.Selections.SelectedObjs[i] as sd3dSolid;
                if (solid != null)
                    outList.Add(solid);
            }
            if (outList.Count >= 2)
            {
                sd3dSolid d1 = outList[0];

                outList.RemoveAt(0);
                
                quataFenCtrl1.Document.AddSolidUnion(d1, outList);
                quataFenCtrl1.Refresh();
            }
        }

        /// <summary>
        /// Runs only when exactly two objects are selected and both are solids; the first selected
        /// is the body kept and the second is removed from it.
        /// </summary>
        private void butSubtraction_Click(object sender, EventArgs e)
        {
            if (quataFenCtrl1.Document.Selections.SelectedObjs.Count == 2)
            {
                sd3dSolid solid1 = quataFenCtrl1.Document.Selections.SelectedObjs[0] as sd3dSolid ;
                sd3dSolid solid2 = quataFenCtrl1.Document.Selections.SelectedObjs[1]as sd3dSolid;
                if ((solid1 != null) && (solid2 != null))
                {
                    // Times the subtraction with wall-clock time and writes the elapsed seconds to
                    // the console, e.g. 250 ms prints 0.25.
                    DateTime dt = System.DateTime.Now;
                    quataFenCtrl1.Document.AddSolidSubtract(solid1, solid2);
                    DateTime dt2 = System.DateTime.Now;
                    TimeSpan ts = dt2 - dt;
                    string time = (ts.TotalMilliseconds / 1000.0).ToString();

                    System.Console.WriteLine("Subtractioin " + time);
                    quataFenCtrl1.Refresh();
                }
            }
        }

        private void butIntersection_Click(object sender, EventArgs e)
        {
            if (quataFenCtrl1.Document.Selections.SelectedObjs.Count == 2)
            {
                sd3dSolid solid1 = quataFenCtrl1.Document.Selections.SelectedObjs[0] as sd3dSolid;
                sd3dSolid solid2 = quataFenCtrl1.Document.Selections.SelectedObjs[1] as sd3dSolid;
                if ((solid1 != null) && (solid2 != null))
                {
                    // On a non-null result, both inputs are removed and the result is added
                    // explicitly; on null the selection is left unchanged but the view is still
                    // refreshed.
                    sd3dSolid d3 = quataFenCtrl1.Document.AddSolidIntersect(solid1, solid2);
                    if (d3 != null) 
                    {
                        quataFenCtrl1.Document.RemoveObj(solid1);
                        quataFenCtrl1.Document.RemoveObj(solid2);
                        quataFenCtrl1.Document.AddObject(d3);
                    }
                    quataFenCtrl1.Refresh();
                }
            }
            
        }

        /// <summary>
        /// Only the view flag is changed; no refresh is requested here.
        /// </summary>
        private void chkFly_CheckedChanged(object sender, EventArgs e)
        {
            this.quataFenCtrl1.Document.ActiveView.Fly = chkFly.Checked;
        }

        /// <summary>
        /// Builds a threaded bolt along the Z axis from a helical thread, a shank with a tip, a
        /// bevelled neck and a head, all joined in one union.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            sdPolyline poly = this.quataFenCtrl1.Document.CreatePolyline();
            // 44/7 ≈ 6.2857 is used as a full turn in radians; split into 20 slices, each step is
            // ≈ 0.314 rad.
            double angle = 44.0/7.0;
            int slice = 20;
            angle = angle/slice;
            double ra = 2;
            double r = 0;
            double step = 0.2;
            // 8 turns of 20 points give 160 helix vertices at radius 2. z rises 0.2 per vertex, so
            // 4 per turn, and reaches 159 × 0.2 = 31.8; the angle restarts from 0 at each turn.
            for (int j = 0; j < 8; j++) 
            {
                for (int i = 0; i < slice; i++)
                {
                    double a = i * angle;
                    Point3D pt = new Point3D(0, 0, 0);
                    pt.X = ra * Math.Cos(a);
                    pt.Y = ra * Math.Sin(a);
                    pt.z = r;
                    poly.AddVertex(pt);
                    r += step;
                }
            }

            // The triangle (0,0), (2,1), (2,-1) is the thread cross-section, extruded along the
            // helix vertex list.
            sdLwPolyline dLw1 = this.quataFenCtrl1.Document.CreateLwPolyline();
            dLw1.AddVertex(new Point3D(0, 0, 0));
            dLw1.AddVertex(new Point3D(2, 1, 0));
            dLw1.AddVertex(new Point3D(2, -1, 0));
            sd3dSolid solidRev1 = this.quataFenCtrl1.Document.AddSolidExtruded(dLw1, poly.VertexList);
            // Only the helix's vertex list is needed for the sweep, so the polyline is disposed
            // once the thread solid exists.
            poly.Dispose();
            solidRev1.Move(new Point3D(0,0,1));
            // The shank is a cylinder of radius 1.5 and height 34 from the origin, capped at z =
            // 34 by a cone.
            sd3dSolid solidCylinder1 = this.quataFenCtrl1.Document.AddSolidCylinder(Point3D.Zero, 1.5,34.0,10);
            sd3dSolid solidCone1 = this.quataFenCtrl1.Document.AddSolidCone(new Point3D(0,0,34), 1.5,2,10);
            // dc is the neck length and bevel the height of the tapered part below z = 0. angle2 =
            // atan(3 / 0.5) = atan(6) ≈ 80.5 degrees, passed to the extrusion in degrees.
            double dc = 6;
            double bevel = 3;
            double angle2 = Math.Atan(bevel /0.5);
            sdCircle circle1 = this.quataFenCtrl1.Document.CreateCircle(new Point3D(0,0,0),2);
            // The neck cylinder starts at z = -(6 + 3) = -9 so that it ends where the bevel
            // begins.
            sd3dSolid solidCylinder2 = this.quataFenCtrl1.Document.AddSolidCylinder(new Point3D(0,0,-(dc+bevel)), 2,dc,20);
            sd3dSolid solidCone2 = this.quataFenCtrl1.Document.AddSolidExtruded(circle1,bevel, sdMath.ToDegree(angle2));
            
            // The bevel is moved down by its own height to fill the gap between the neck and z =
            // 0.
            solidCone2.Move( new Point3D(0,0,-bevel));
            // The head is made from a radius-4 cylinder unioned with a tapered radius-4 disk
            // lifted by 2, then trimmed by intersection with a second radius-4 cylinder.
            sd3dSolid solidCylinder3 = this.quataFenCtrl1.Document.AddSolidCylinder(new Point3D(0,0,0),4,2,6);
            circle1 = this.quataFenCtrl1.Document.CreateCircle(new Point3D(0,0,0),4);
            sd3dSolid solidCyl4 = this.quataFenCtrl1.Document.AddSolidExtruded(circle1,1,80);
            solidCyl4.Move(new Point3D(0,0,2));
            sd3dSolid solidUnion1 = this.quataFenCtrl1.Document.AddSolidUnion(solidCylinder3,solidCyl4);
            sd3dSolid solidCyl5 = this.quataFenCtrl1.Document.AddSolidCylinder(new Point3D(0,0,0),4,3,6);
            sd3dSolid solidIntersect1 = this.quataFenCtrl1.Document.AddSolidIntersect(solidUnion1, solidCyl5);
            
            // The head is flipped 180 degrees about the X axis through the origin so that it faces
            // downward, then moved to z = -9 under the neck.
            solidIntersect1.Rotate(Point3D.Zero, Point3D.UnitX, 180);
            solidIntersect1.Move(new Point3D(0,0,-(dc+bevel)));
           
            // All parts except the head go into the list joined to the head, so the bolt ends as
            // one solid.
            List<sd3dSolid> soldSets = new List<sd3dSolid>();
            soldSets.Add(solidRev1);
            soldSets.Add(solidCylinder1);
            soldSets.Add(solidCone1);
            soldSets.Add(solidCylinder2);
            soldSets.Add(solidCone2);
            this.quataFenCtrl1.Document.AddSolidUnion(solidIntersect1, soldSets);

            quataFenCtrl1.Refresh();
        }
    }
}
