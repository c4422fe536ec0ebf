/*
 * Captures the drawing to an image with two clicks. The first click records a start point, and
 * each later mouse move draws a rubber line from it to the cursor. The second click renders the
 * whole drawing's world extents, padded, at the printer capture size and shows the result in a
 * modal preview, then clears the state so the next click starts over. hasStartPoint and
 * rubberSegment carry the state between events, and Escape calls InitializeDrawing.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace App.Tools.Capture
{
    internal class ImageCaptureTool : DrawAreaTool
    {
        /// <summary>
        /// True between the first and second click.
        /// </summary>
        private bool hasStartPoint;

        /// <summary>
        /// The segment drawn on the last move, kept so the next move can draw it again before
        /// replacing it; null until the first move after a start point.
        /// </summary>
        private RubberbandInteraction.RubberSegment rubberSegment;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageCaptureTool()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(sdDrawArea doc)
        {
            // Clearing both fields before base initialization makes the tool always begin waiting
            // for a first click.
            this.hasStartPoint = false;
            this.rubberSegment = null;
            doc.Disable(DrawingState.DrawSelectObjectOnly);
            doc.Disable(DrawingState.RubberbandRect);
            base.Initialize(doc);
            doc.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseDown(sdDrawArea doc, MouseEventArgs e)
        {
            Point2D ptCur = new Point2D(e.X, e.Y);
            doc.Enable(DrawingState.RubberbandRect);
            // Set on every click, and mouse moves draw from this point.
            doc.lastPoint2D = ptCur;
            if (this.hasStartPoint)
            {
                doc.Disable(DrawingState.RubberbandRect);
                doc.Refresh();
                doc.hasLightMaps = true;
                sdBox box = new sdBox();
                // The capture region is the drawing's world extents, not the rectangle between the
                // two clicks.
                doc.GetMaxMinWorld(ref box.max, ref box.min);
                double pixelSize = doc.GlobalVisualProperty.PixelSize;
                // Each side is widened by ZOOM_GAP pixels in world units. For a pixel size of 0.5
                // that is 2.0, so max grows by 2.0 and min shrinks by 2.0 in x and y.
                double ZOOM_GAP = 4.0;
                box.max.x += pixelSize * ZOOM_GAP;
                box.max.y += pixelSize * ZOOM_GAP;
                box.min.x -= pixelSize * ZOOM_GAP;
                box.min.y -= pixelSize * ZOOM_GAP;
                Image img = doc.RenderGraphic.SaveImage(box, doc.PrinterAtt.CaptureWidth, doc.PrinterAtt.CaptureHeight, true);
                // A null render result skips the preview and goes straight to the reset.
                if (img != null)
                {
                    using (doc.capturePreview = new DrawAreaRenderState(this, doc))
                    {
                        doc.capturePreview.SetImage(img as Bitmap);
                        // ShowDialog blocks until the preview closes, and only then is the image
                        // disposed.
                        doc.capturePreview.ShowDialog();
                        doc.capturePreview.Dispose();
                        img.Dispose();
                        img = null;
                    }
                }
                // hasLightMaps stays true only while the image is rendered and previewed.
                doc.hasLightMaps = false;
                // The next click picks a new start point.
                this.hasStartPoint = false;
                this.rubberSegment = null;
                return;
            }
            // First click: the point is stored and the next click will capture.
            doc.startPoint2D = ptCur;
            this.hasStartPoint = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseUp(sdDrawArea doc, MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMouseMove(sdDrawArea doc, MouseEventArgs e)
        {
            // Each move's line drawing sits between EnableRubberBand with DrawFrontBuffer and
            // DisableRubberBand with DrawBackBuffer.
            doc.RenderGraphic.EnableRubberBand();
            doc.RenderGraphic.DrawFrontBuffer();
            if (this.hasStartPoint)
            {
                Point2D ptCur = new Point2D(e.X, e.Y);
                if (this.rubberSegment == null)
                {
                    this.rubberSegment = new RubberbandInteraction.RubberSegment(doc.lastPoint2D, ptCur);
                }
                else
                {
                    // The previous segment is drawn once more before the new one is stored and
                    // drawn.
                    doc.DrawWindowLine(this.rubberSegment.Start, this.rubberSegment.End);
                    this.rubberSegment = new RubberbandInteraction.RubberSegment(doc.lastPoint2D, ptCur);
                }
                doc.DrawWindowLine(doc.lastPoint2D, ptCur);
            }
            doc.RenderGraphic.DisableRubberBand();
            doc.RenderGraphic.DrawBackBuffer();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void KeyDown(sdDrawArea doc, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                this.InitializeDrawing(doc);
            }
        }
    }
}
