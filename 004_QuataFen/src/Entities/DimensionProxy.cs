/*
 * Lets a dimension object be drawn and picked through the selection framework.
 * UpdateBoundingSphere combines the parent matrix with the object's own Transform, fills the
 * bounding centre, radius and extent, and keeps the combined matrix as a 16-element array. Each
 * full draw pushes that array onto the render's matrix stack, lets the dimension draw itself with
 * those bounds, and pops it again. The draw variants differ only in which of three checks they
 * apply first: the frozen test, view culling and the small-size point fallback.
 */
using System;

namespace Entities
{
    [Serializable]
    internal class DimensionProxy : Selection.SelectableObject
    {
        public static int ProxyInstanceCount;
        /// <summary>
        /// Third bounds value, filled by CalculateBoundingSphereMatrix together with the centre and
        /// radius and passed on to DrawDimension.
        /// </summary>
        private double boundingExtent;
        public DimensionProxy(QuataFen.Objects.sdBase source, QuataFen.Objects.sdBase container) : base(source, container)
        {
            DimensionProxy.ProxyInstanceCount++;
            base.SourceObject = source;
            base.ContainerObject = container;
        }
        internal override void DrawForSelect(QuataFen.Objects.sdRender render)
        {
            QuataFen.Objects.sdDimBase dimension = this.SelectedObject as QuataFen.Objects.sdDimBase;
            if (!this.IsInView(render)) return;
            // When the bounding radius is below render.viewCenterX, a single
            // point at the centre is drawn instead of the full dimension.
            if (this.BoundingRadius < render.viewCenterX)
            {
                render.DrawPoint(this.BoundingCenter);
                return;
            }
            // Push and pop bracket the draw so the transform applied here does not carry over to
            // objects drawn afterwards.
            render.PushMatrix();
            render.MultMatrix(this.TransformData);
            dimension.DrawDimension(render, false, this.BoundingRadius, this.boundingExtent);
            render.PopMatrix();
        }
        /// <summary>
        /// Draws the full dimension whenever the object is not frozen, with no view culling and no
        /// point fallback.
        /// </summary>
        internal override void DrawBody(QuataFen.Objects.sdRender render, bool highlight)
        {
            if (this.IsFrozenEffective()) return;
            QuataFen.Objects.sdDimBase dimension = this.SelectedObject as QuataFen.Objects.sdDimBase;
            render.PushMatrix();
            render.MultMatrix(this.TransformData);
            dimension.DrawDimension(render, highlight, this.BoundingRadius, this.boundingExtent);
            render.PopMatrix();
        }
        internal override void DrawWithColor(QuataFen.Objects.sdRender render, bool highlight)
        {
            if (this.IsFrozenEffective()) return;
            QuataFen.Objects.sdDimBase dimension = this.SelectedObject as QuataFen.Objects.sdDimBase;
            if (!this.IsInView(render)) return;
            if (this.BoundingRadius < render.viewCenterX)
            {
                render.DrawPoint(this.BoundingCenter);
                return;
            }
            render.PushMatrix();
            render.MultMatrix(this.TransformData);
            dimension.DrawDimension(render, highlight, this.BoundingRadius, this.boundingExtent);
            render.PopMatrix();
        }
        /// <summary>
        /// Draws unconditionally: no frozen check, no view test and no point fallback.
        /// </summary>
        internal void DrawDirect(QuataFen.Objects.sdRender render, bool highlight)
        {
            QuataFen.Objects.sdDimBase dimension = this.SelectedObject as QuataFen.Objects.sdDimBase;
            render.PushMatrix();
            render.MultMatrix(this.TransformData);
            dimension.DrawDimension(render, highlight, this.BoundingRadius, this.boundingExtent);
            render.PopMatrix();
        }
        internal override void UpdateBoundingSphere(QuataFen.sdGeometry.sdMatrix parentMatrix)
        {
            QuataFen.sdGeometry.sdMatrix matrix = new QuataFen.sdGeometry.sdMatrix();
            // With an identity own transform the parent matrix is used alone. Cloning gives a
            // separate array, so later writes into matrix.mat leave the parent's array untouched.
            if (this.Transform.IsIdentity()) matrix.mat = (double[,]) parentMatrix.mat.Clone();
            else
            {
                matrix.mat = (double[,]) this.Transform.mat.Clone();
                parentMatrix.matrix4x4PreMultiply(parentMatrix.mat, matrix.mat);
            }

            this.SelectedObject.CalculateBoundingSphereMatrix(ref this.BoundingCenter, ref this.BoundingRadius, ref this.boundingExtent, matrix);
            this.TransformData = new double[16];
            QuataFen.sdGeometry.sdMatrix.MatrixToArray(matrix.mat, this.TransformData);
        }
        internal override bool HasVisibleStroke() { return true; }
        /// <summary>
        /// Adds nothing to the count, so a dimension contributes no extended vertices.
        /// </summary>
        internal override void CalExtendedVertexNum(ref int count) { }
    }
}
