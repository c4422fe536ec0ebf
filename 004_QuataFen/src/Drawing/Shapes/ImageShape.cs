/*
 * Wraps an image object so it can be drawn in both normal and selection passes. Each draw method
 * does nothing when the shape is frozen, reads the image as sdImage from SelectedObject, and draws
 * it inside a render matrix that is pushed, multiplied by TransformData, then popped.
 * DrawForSelect and DrawWithColor also skip shapes outside the view, and draw the shape as a
 * single point when BoundingRadius is below render.viewCenterX. DrawBody draws the image in full
 * with no such checks.
 */
namespace Drawing.Shapes
{
    using QuataFen.Objects;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Common;
    using RuntimeSupport;
    using Selection;

    [Serializable, LicenseProvider(typeof(LicenseKeyProvider))]
    internal class ImageShape : SelectableObject
    {
        /// <summary>
        /// Incremented once per constructor call and never decremented here, so it counts
        /// constructions, not live instances.
        /// </summary>
        public static int InstanceCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ImageShape()
        {
            Bootstrapper.YmHxBIozQysQa();
        }

        /// <summary>
        /// Registers one more instance in InstanceCount, after a license check that runs before
        /// any other constructor work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageShape(sdBase source, sdBase container)
            : base(source, container)
        {
            // Validate throws LicenseException when no valid license is found, so the counter and
            // properties below are set only after a successful check.
            LicenseManager.Validate(typeof(ImageShape));
            Bootstrapper.YmHxBIozQysQa();
            InstanceCount++;
            // Stores the same objects that were also passed to the base constructor.
            this.SourceObject = source;
            this.ContainerObject = container;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawForSelect(sdRender render)
        {
            if (!this.IsFrozenEffective())
            {
                sdImage currentImage = this.SelectedObject as sdImage;
                if (this.IsInView(render))
                {
                    // Picks full drawing or a point marker; for example, a radius of 0.5 against a
                    // viewCenterX of 2 takes the point branch at SphereCenter.
                    if (this.BoundingRadius >= render.viewCenterX)
                    {
                        // The PopMatrix after drawing restores the transform, so later shapes are
                        // not drawn with this shape's TransformData.
                        render.PushMatrix();
                        render.MultMatrix(this.TransformData);
                        currentImage.DrawForSelect(render);
                        render.PopMatrix();
                    }
                    else
                    {
                        render.DrawAsPoint(((sdSelectBase)this).SphereCenter);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawWithColor(sdRender render, bool useColor)
        {
            if (!this.IsFrozenEffective())
            {
                sdImage currentImage = this.SelectedObject as sdImage;
                if (this.IsInView(render))
                {
                    // The color is set before the size branch, so the point marker also uses the
                    // image's line color.
                    if (useColor)
                    {
                        render.SetLineColor(currentImage.LineColor.Components);
                    }
                    if (this.BoundingRadius >= render.viewCenterX)
                    {
                        render.PushMatrix();
                        render.MultMatrix(this.TransformData);
                        currentImage.DrawImage(render);
                        render.PopMatrix();
                    }
                    else
                    {
                        render.DrawAsPoint(((sdSelectBase)this).SphereCenter);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawBody(sdRender render, bool useColor)
        {
            if (!this.IsFrozenEffective())
            {
                sdImage currentImage = this.SelectedObject as sdImage;
                if (useColor)
                {
                    render.SetLineColor(currentImage.LineColor.Components);
                }
                // There is no view or size check here, so an unfrozen image is always drawn in
                // full.
                render.PushMatrix();
                render.MultMatrix(this.TransformData);
                currentImage.DrawImage(render);
                render.PopMatrix();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool HasVisibleStroke()
        {
            return true;
        }

        /// <summary>
        /// Leaves vertexCount unchanged, so image shapes add no extended vertices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void CalExtendedVertexNum(ref int vertexCount)
        {
        }
    }
}
