using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace BlockInsertion
{
    /// <summary>
    /// Defines a block from the selected objects through the block dialog. BlockName is the
    /// block's name, AddMode what becomes of the objects, PickMode what a click in the drawing
    /// does while the dialog is away: pick the base point (insert), or select the objects as the
    /// control's own picking does until a right click ends the selection (definition).
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class BlockTool : DrawAreaTool
    {
        private Point3D basePoint;

        /// <summary>Set when the dialog hands the drawing to the tool for a pick.</summary>
        private bool isPicking;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BlockTool()
        {
            LicenseManager.Validate(typeof(BlockTool));
            basePoint = new Point3D(0, 0, 0);
            BlockName = "";
            AddMode = AddBlockType.convert;
        }

        public string BlockName { get; set; }
        public AddBlockType AddMode { get; set; }
        public InsertMode PickMode { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitialAction(sdInterpreter inter)
        {
            base.InitialAction(inter);
            ShowDialog(inter.doc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(sdDrawArea doc)
        {
            base.Initialize(doc);
            isPicking = true;
        }

        /// <summary>The click the dialog waits for: the base point, or the end of the selection.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseDown(sdDrawArea doc, MouseEventArgs e)
        {
            if (PickMode == InsertMode.definition && e.Button == MouseButtons.Left)
            {
                doc.PickMouseDown(e);
                return;
            }
            if (e.Button != (PickMode == InsertMode.insert ? MouseButtons.Left : MouseButtons.Right))
                return;
            if (PickMode == InsertMode.insert)
            {
                basePoint = doc.Osnap.SnapType != OSnapType.none ? doc.Osnap.WorldPoint : doc.GetMapPoint(new Point2D(e.X, e.Y));
            }
            ShowDialog(doc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseMove(sdDrawArea doc, MouseEventArgs e)
        {
            if (PickMode == InsertMode.definition)
                doc.PickMouseMove(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseUp(sdDrawArea doc, MouseEventArgs e)
        {
            base.OnMouseUp(doc, e);
            if (PickMode == InsertMode.definition)
                doc.PickMouseUp(e);
        }

        /// <summary>
        /// Shows the dialog until it is answered: OK defines the block from the selection at the
        /// base point it shows, and the tool hands control back; a pick leaves the tool waiting
        /// for its click.
        /// </summary>
        private void ShowDialog(sdDrawArea doc)
        {
            isPicking = false;
            DialogResult result;
            Point3D shownPoint = new Point3D(0, 0, 0);
            using (BlockInsertForm form = new BlockInsertForm(this, doc, basePoint, AddMode))
            {
                form.BlockNameBox.Text = BlockName;
                result = form.ShowDialog();
                if (!isPicking)
                {
                    form.ApplySelectedMode();
                    AddMode = form.SelectedAddMode;
                    BlockName = form.BlockNameBox.Text;
                    double.TryParse(form.xCoordinateBox.Text, out shownPoint.x);
                    double.TryParse(form.yCoordinateBox.Text, out shownPoint.y);
                    double.TryParse(form.zCoordinateBox.Text, out shownPoint.z);
                }
            }
            if (isPicking)
                return;
            if (result == DialogResult.OK)
            {
                basePoint = shownPoint;
                doc.AddBlock(new List<sdBase>(doc.Selections.SelectedObjs), BlockName, basePoint, AddMode);
                doc.Selections.Initialize();
            }
            doc.drawTools[(int)DrawToolType.none].Initialize(doc);
            doc.Refresh();
        }
    }
}
