using System;
using System.ComponentModel;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace EllipseSelections
{
    /// <summary>
    /// Selectable wrapper around an ellipse.
    /// </summary>
    [Serializable]
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    class SelectableEllipse : Selection.SelectableObject
    {
        /// <summary>
        /// Stores count.
        /// </summary>
        public static int count = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableEllipse"/> class.
        /// </summary>
        /// <param name="inputObj">The input obj.</param>
        /// <param name="containerObj">The obj.</param>
        public SelectableEllipse(QuataFen.Objects.sdBase inputObj, QuataFen.Objects.sdBase containerObj)
            : base(inputObj, containerObj)
        {
            License license = LicenseManager.Validate(typeof(SelectableEllipse), this);
            count++;

            SourceObject = inputObj;
            ContainerObject = containerObj;
        }

        /// <summary>
        /// Draws for select.
        /// </summary>
        /// <param name="arx">The arx.</param>
        internal override void DrawForSelect(QuataFen.Objects.sdRender arx)
        {
            // Frozen ellipses return before IsInView, so their recorded state is not updated.
            if (this.IsFrozenEffective())
            {
                return;
            }

            // The selected object must be an ellipse; any other type leaves this reference null
            // and drawing it fails.
            QuataFen.Objects.sdEllipse ellipse = SelectedObject as QuataFen.Objects.sdEllipse;

            if (this.IsInView(arx) == false)
            {
                return;
            }

            // Below the size threshold only a point at the sphere centre is drawn for picking.
            if (BoundingRadius < arx.viewCenterX)
            {
                arx.DrawAsPoint(base.SphereCenter);
                return;
            }

            arx.PushMatrix();
            arx.MultMatrix(TransformData);
            
            ellipse.DrawEllipse(arx);
            arx.PopMatrix();
        }

        /// <summary>
        /// Draws the ellipse with its color.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal override void DrawWithColor(QuataFen.Objects.sdRender arx, bool isbylayer)
        {
            if (this.IsFrozenEffective())
            {
                return;
            }

            QuataFen.Objects.sdEllipse ellipse = SelectedObject as QuataFen.Objects.sdEllipse;

            if (this.IsInView(arx) == false)
            {
                return;
            }

            // The colour is set before the size test, so a too-small ellipse is drawn as a point
            // in its display colour; circles skip this case entirely.
            if (isbylayer)
            {
                this.SetColor(arx);
            }

            if (BoundingRadius < arx.viewCenterX)
            {
                arx.DrawAsPoint(base.SphereCenter);
                return;
            }

            arx.PushMatrix();
            arx.MultMatrix(TransformData);

            // By-block ellipses draw their dashes only when both pattern arrays are present; every
            // other case draws the full ellipse.
            if (ellipse.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock)
            {
                if (this.PatternStartPoints != null && this.PatternEndPoints != null)
                {
                    arx.DrawLines(this.PatternStartPoints, this.PatternEndPoints);
                }
                else
                {
                    ellipse.DrawEllipse(arx);
                }
            }
            else if (ellipse.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByLayer)
            {
                ellipse.DrawEllipse(arx);
            }
            else
            {
                ellipse.DrawEllipse(arx);
            }

            arx.PopMatrix();
        }

        /// <summary>
        /// Draws the ellipse body.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal override void DrawBody(QuataFen.Objects.sdRender arx, bool isbylayer)
        {
            if (this.IsFrozenEffective())
            {
                return;
            }

            QuataFen.Objects.sdEllipse ellipse = SelectedObject as QuataFen.Objects.sdEllipse;

            // This pass has no visibility or size test, so every ellipse that is not frozen is
            // drawn.
            if (isbylayer)
            {
                this.SetColor(arx);
            }
            
            arx.PushMatrix();
            arx.MultMatrix(TransformData);

            if (ellipse.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock)
            {
                if (this.PatternStartPoints != null && this.PatternEndPoints != null)
                {
                    arx.DrawLines(this.PatternStartPoints, this.PatternEndPoints);
                }
                else
                {
                    ellipse.DrawEllipse(arx);
                }
            }
            else if (ellipse.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByLayer)
            {
                ellipse.DrawEllipse(arx);
            }
            else
            {
                ellipse.DrawEllipse(arx);
            }

            arx.PopMatrix();
        }

        /// <summary>
        /// Determines whether the object has a stroke wider than a plain line.
        /// </summary>
        /// <returns></returns>
        internal override bool HasVisibleStroke()
        {
            // ellipse has so many segments to represent it.
            return true;
        }

        /// <summary>
        /// Adds no extra vertices.
        /// </summary>
        /// <param name="ExtendedVertexNum">The extended vertex num.</param>
        internal override void CalExtendedVertexNum(ref int ExtendedVertexNum)
        {
        }

        /// <summary>
        /// Adds the ellipse center as snap point.
        /// </summary>
        /// <param name="ArrayPoint">The array point.</param>
        internal override void CollectSnapCenter(QuataFen.sdGeometry.Point3DList ArrayPoint)
        {
            QuataFen.Objects.sdEllipse ell = this.SelectedObject as QuataFen.Objects.sdEllipse;
            QuataFen.sdGeometry.Point3D[] p = new QuataFen.sdGeometry.Point3D[1];
            // The first vertex of the ellipse is taken as its centre and transformed into world
            // coordinates.
            p[0] = ell.VertexList[0];
            this.GetTransformMatrix().TransFormPts(p);
            ArrayPoint.Add(p[0]);
        }
    }
}
