/*
 * Draws a grip marker twice at the same point and size: first in blue, then in the draw area's
 * hover grip colour. A shared four-slot colour buffer is rewritten before each SetLineColor call.
 */
using Rendering;
namespace QuataFen.GripRendering
{
    using Common;
    using QuataFen.Objects;
    using QuataFen.sdGeometry;
    using System.ComponentModel;

    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal class GripRenderer : GripBase
    {
        /// <summary>
        /// RGBA line colour in the 0 to 1 range. Draw rewrites only the first three slots, so the
        /// fourth slot keeps the 0 set by the constructor.
        /// </summary>
        public float[] ColorBuffer;
        private sdDrawArea drawArea;

        public GripRenderer(sdDrawArea drawArea) {
            {
                System.ComponentModel.LicenseManager.Validate(typeof(GripRenderer));
            }
            this.ColorBuffer = new float[] { 0f, 1f, 0f, 0f };
            this.drawArea = drawArea;
        }

        public void Draw(sdRender renderer, Point3D position) {
            this.ColorBuffer[0] = 0f;
            this.ColorBuffer[1] = 0f;
            this.ColorBuffer[2] = 1f;
            renderer.SetLineColor(this.ColorBuffer);
            renderer.DrawGrip(position, this.drawArea.GripSize);
            // Byte channels are scaled into 0..1. For example, R = 255 gives 1.0 and R = 128 gives
            // about 0.502.
            this.ColorBuffer[0] = this.drawArea.GlobalVisualProperty.HoverGripColor.R / 255f;
            this.ColorBuffer[1] = this.drawArea.GlobalVisualProperty.HoverGripColor.G / 255f;
            this.ColorBuffer[2] = this.drawArea.GlobalVisualProperty.HoverGripColor.B / 255f;
            renderer.SetLineColor(this.ColorBuffer);
            renderer.DrawGrip(position, this.drawArea.GripSize);
        }
    }
}
