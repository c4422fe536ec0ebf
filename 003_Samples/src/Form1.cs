/*
 * Drives a drawing control from a row of buttons: each drawing handler adds entities through
 * quataFenCtrl.Document, then calls ZoomAll and Refresh so the result is fitted to the view and
 * repainted at once. Selection and editing form a loop: releasing the mouse on the control copies
 * the document's current selection into propertyGrid1, and any value edited there triggers a
 * repaint, because the grid writes straight into those same objects. The Clear button starts a new
 * document, and Zoom All only refits and repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using QuataFen.Objects;
using QuataFen.sdGeometry;

using Constants = QuataFen.Objects.Constants;
namespace Samples
{
    public partial class Form1 : Form
    {

        public Form1()
        {
            InitializeComponent();
            // Subscribe only after InitializeComponent, since quataFenCtrl is created there.
            // Hooking up earlier would throw a NullReferenceException.
            quataFenCtrl.MouseUp += new MouseEventHandler(quataFenCtrl_MouseUp);
        }

        #region utilities
        /// <summary>
        /// Runs on every mouse release over the control, whether or not the selection changed;
        /// passing the whole selection as an array lets the grid show and edit the properties
        /// shared by several selected objects at once.
        /// </summary>
        private void quataFenCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            propertyGrid1.SelectedObjects = quataFenCtrl.Document.Selections.SelectedObjs.ToArray();
        }
        #endregion

        #region draw

        private void btArc_Click(object sender, EventArgs e)
        {
            // The returned arc is kept so its line color can be set after the arc has been added
            // to the document.
            sdArc arc = quataFenCtrl.Document.AddArc(new Point3D(0, 10, 0), 0, 270.0, 10.0);
            arc.LineColor.FromSystemColor(Color.FromArgb(255, 0, 0));
            // ZoomAll comes before Refresh so the repaint already uses the refitted view; every
            // drawing handler below repeats this pair in this order.
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btCircle_Click(object sender, EventArgs e)
        {
            sdCircle c = quataFenCtrl.Document.AddCircle(new Point3D(0, 0, 0), 10);
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btEllipse_Click(object sender, EventArgs e)
        {
            sdEllipse ellipse = quataFenCtrl.Document.AddEllipse(new Point3D(0, 0, 0), 20, 10, 0.0);
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btText_Click(object sender, EventArgs e)
        {
            sdText t = quataFenCtrl.Document.AddText("Simple Draw", new Point3D(0, 0, 0), 10);
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btMText_Click(object sender, EventArgs e)
        {
            // The @ prefix keeps every backslash literal, so the MText formatting codes reach
            // AddMText unchanged instead of being read as C# escapes.
            string text = @"\P{\fTimes New Roman|b0|i0|c0|p18;Simple Draw\P\PASSOCIATES}";

            sdMText textm = quataFenCtrl.Document.AddMText(text, new Point3D(0, 10, 0), 1);
            // The height is assigned after AddMText, not through its last argument (1), and
            // RegenAll follows that change before ZoomAll runs.
            textm.Height = 10;
            textm.RegenAll();

            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btLine_Click(object sender, EventArgs e)
        {
            sdLine l = quataFenCtrl.Document.AddLine(new Point3D(0, 0, 0), new Point3D(10, 0, 0));
            l.Move(new Point3D(0, 10, 0));

            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btPolyline_Click(object sender, EventArgs e)
        {
            // The polyline starts empty and vertices are appended in order, giving two segments:
            // (0,0)→(10,10)→(20,10).
            sdPolyline polyline = quataFenCtrl.Document.AddPolyline();
            polyline.AddVertex(new Point3D(0, 0, 0));
            polyline.AddVertex(new Point3D(10, 10, 0));
            polyline.AddVertex(new Point3D(20, 10, 0));
            
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btLwpolyline_Click(object sender, EventArgs e)
        {
            sdLwPolyline polyline = quataFenCtrl.Document.AddLwPolyline();
            polyline.AddVertex(new Point3D(0, 0, 0));
            polyline.AddVertex(new Point3D(10, 0, 0));
            polyline.AddVertex(new Point3D(10, 10, 0));
            // LineSections is indexed only after the three vertices exist; SetValue(1,1,0) touches
            // the first section alone, and Closed is set last, after every vertex is in place.
            polyline.LineSections[0].SetValue(1,1,0);
            polyline.Closed = true;
            
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btRay_Click(object sender, EventArgs e)
        {
            sdRay ray = quataFenCtrl.Document.AddRay(new Point3D(0, 0, 0), new Point3D(10, 0, 0));

            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btPoint_Click(object sender, EventArgs e)
        {
            // Both settings live on the Document, not on the point, and must be set before
            // AddPoint; they are not restored afterwards, so they stay in effect once this handler
            // returns.
            quataFenCtrl.Document.ActivePointSize = 10;
            quataFenCtrl.Document.ActivePointStyle = 2;
            sdPoint point = quataFenCtrl.Document.AddPoint(new Point3D(0, 0, 0));

            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btPolygon_Click(object sender, EventArgs e)
        {
            Point3DList pl = new Point3DList();
            pl.Add(new Point3D(0, 0, 0));//array index=0
            pl.Add(new Point3D(10, 0, 0));//array index=1
            pl.Add(new Point3D(10, 10, 0));//array index=2
            // Only three corners are passed, so despite the Polygon label the solid built here is
            // the triangle (0,0), (10,0), (10,10).
            quataFenCtrl.Document.AddSolid(pl);
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void bt3DFace_Click(object sender, EventArgs e)
        {
            quataFenCtrl.Document.Add3DFace(new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0),new Point3D(0,10,0));
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btImage_Click(object sender, EventArgs e)
        {
            // The file name is relative, so it resolves against the process's current directory;
            // each click calls TextureMng.Add again with the same path.
            sdTextureItem texture = quataFenCtrl.Document.TextureMng.Add(@"droidPhoto.png");
            quataFenCtrl.Document.AddImage(texture, new Point3D(0, -10, 0), 5.0, 0);
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btPolyhatch_Click(object sender, EventArgs e)
        {
            sdPolyhatch polyhhatch = quataFenCtrl.Document.AddPolyhatch();
            // Index 1 is the second entry of HatchPatterns, so the collection must hold at least
            // two patterns.
            polyhhatch.HatchPattern = quataFenCtrl.Document.HatchPatterns[1];
            Point3DList pl = new Point3DList();
            pl.Add(new Point3D(0, 0, 0));//array index=0
            pl.Add(new Point3D(10, 0, 0));//array index=1
            pl.Add(new Point3D(10, 10, 0));//array index=2
            pl.Add(new Point3D(0, 10, 0));//array index=3
            // The square path is added with 0 and the circle path below with 1, so the two
            // boundaries are told apart by this second argument.
            polyhhatch.AddPolyPath(pl, 0);

            Point3DList plcircle = sdCircle.GetCirclePoint(20, new Point3D(0, 0, 0), 10.0);
            polyhhatch.AddPolyPath(plcircle, 1);

            // RegenAll runs only after both paths are added; the color change and the rotation
            // come after it.
            polyhhatch.RegenAll();
            polyhhatch.LineColor.FromSystemColor(Color.Red);
            polyhhatch.Rotate(new Point3D(0, 0, 0), new Point3D(0,1,0), 45);
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btPolyface_Click(object sender,EventArgs e)
        {
            Point3DList pl = new Point3DList();
            pl.Add(new Point3D(0, 0, 0));
            pl.Add(new Point3D(10, 0, 0));
            pl.Add(new Point3D(10, 10, 0));
            pl.Add(new Point3D(0, 10, 0));
            pl.Add(new Point3D(10, 0, 10));
            pl.Add(new Point3D(10, 10, 10));

            // The six points become the vertex list; the face indices below run from 1 to 6 over
            // six points, so they count from one.
            sdPolyface polyface = quataFenCtrl.Document.AddPolyface(pl);

            polyface.AddFace(new Face3d(1, 2, 3, 4));
            // Indices 2,3,6,5 select (10,0,0), (10,10,0), (10,10,10) and (10,0,10), a face lying
            // in the plane x = 10.
            polyface.AddFace(new Face3d(2, 3, 6, 5));
            // Normals are recomputed only after both faces exist and before shading is switched
            // on.
            polyface.ReComputeFaceAndVertexNormal();
            polyface.ShadedOn = true;
            polyface.LineColor.FromSystemColor(Color.Magenta);
            polyface.Transparency = 100;
            
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
            
        }

        private void btInsert_Click(object sender, EventArgs e)
        {
            sdText text = quataFenCtrl.Document.AddText("text", new Point3D(0, 0, 0), 10);
            sdCircle circle = quataFenCtrl.Document.AddCircle(new Point3D(10, 0, 0), 10);
            sdLine linearhor = quataFenCtrl.Document.AddLine(new Point3D(10, 10, 0), new Point3D(20, 10, 0));
            sdLine linearver = quataFenCtrl.Document.AddLine(new Point3D(15, 5, 0), new Point3D(15, 20, 0));
            sdDimRotated dimRot = quataFenCtrl.Document.AddRotatedDimension(new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(5, 0, 0), 0);
            sdLine linearver2 = quataFenCtrl.Document.AddLine(new Point3D(15, 0, 0), new Point3D(15, 20, 0));
            sdEllipse ellipse = quataFenCtrl.Document.AddEllipse(new Point3D(0, 0, 0), 30, 45, 30);
            string text1 = @"\P{\fTimes New Roman|b0|i0|c0|p18;NORTHBAY\P\PPARTNERS}";
            sdMText textm = quataFenCtrl.Document.AddMText(text1, new Point3D(0, 50, 0), 1);

            // The entities are first added to the document one by one and then gathered here; the
            // order of this list differs from the order they were created in.
            List<sdBase> objlist = new List<sdBase>();
            objlist.Add(linearver2);
            objlist.Add(dimRot);
            objlist.Add(linearhor);
            objlist.Add(linearver);
            objlist.Add(text);
            objlist.Add(circle);
            objlist.Add(textm);
            objlist.Add(ellipse);

            sdBlock block = quataFenCtrl.Document.AddBlock(objlist, "testing", new Point3D(0, 0, 0), Constants.AddBlockType.delete);
            // Only a non-null block gets an insert; ZoomAll and Refresh still run if AddBlock
            // returns null.
            if (block != null)
            {
                sdInsert insert = quataFenCtrl.Document.AddInsert(block);
                insert.RegenAll();
            }

            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }
        private void btZoomAll_Click(object sender,EventArgs e)
        {
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void btClear_Click(object sender,EventArgs e)
        {
            // No ZoomAll follows here, and propertyGrid1 is not cleared, so it keeps showing the
            // last selection until the next mouse release.
            quataFenCtrl.Document.NewDocument();
            quataFenCtrl.Refresh();
        }

        private void butLeader_Click(object sender, EventArgs e)
        {
            sdLeader leader = quataFenCtrl.Document.AddLeader(new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0));
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void butAngDim_Click(object sender, EventArgs e)
        {
            sdDimAngular adim = quataFenCtrl.Document.AddAngularDimension(new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0), new Point3D(0, 10, 0));
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void butRotDim_Click(object sender, EventArgs e)
        {
            sdDimRotated rdim = quataFenCtrl.Document.AddRotatedDimension(new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(5,5,0)/*Dimension line location*/, 0);
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void butConLine_Click(object sender, EventArgs e)
        {
            sdConstructionLine cline = quataFenCtrl.Document.AddConstructionLine(new Point3D(0, 0, 0), new Point3D(10, 0, 0));
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }

        private void butMLine_Click(object sender, EventArgs e)
        {
            // Four vertices appended in order give three segments: (0,0)→(10,0)→(10,10)→(20,10).
            sdMline mline = quataFenCtrl.Document.AddMline();
            mline.AddVertex(new Point3D(0, 0, 0));
            mline.AddVertex(new Point3D(10, 0, 0));
            mline.AddVertex(new Point3D(10, 10, 0));
            mline.AddVertex(new Point3D(20, 10, 0));
            quataFenCtrl.Document.ZoomAll();
            quataFenCtrl.Refresh();
        }
        #endregion

        /// <summary>
        /// The grid has already written the new value into the selected object, so a repaint is all
        /// that is needed; no ZoomAll runs, so the view is not refitted after an edit.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            quataFenCtrl.Refresh();
        }
    }
}
