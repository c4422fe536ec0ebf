using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace CircleSelections
{
    /// <summary>
    /// Selectable wrapper around a circle.
    /// </summary>
    [Serializable]
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    class SelectableCircle : Selection.SelectableObject
    {
        /// <summary>
        /// Stores count.
        /// </summary>
        public static int CircleCount = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableCircle"/> class.
        /// </summary>
        /// <param name="inputObj">The input obj.</param>
        /// <param name="containerObj">The obj.</param>
        public SelectableCircle(QuataFen.Objects.sdBase inputObj, QuataFen.Objects.sdBase containerObj)
            : base(inputObj, containerObj)
        {
            // The base constructor has already validated and counted this object, so the base
            // counter and CircleCount both grow by one for each circle.
            License license = LicenseManager.Validate(typeof(SelectableCircle), this);
            CircleCount++;

            // These assignments repeat what the base constructor has already set.
            SourceObject = inputObj;
            ContainerObject = containerObj;
        }

        /// <summary>
        /// Draws for select.
        /// </summary>
        /// <param name="arx">The arx.</param>
        internal override void DrawForSelect(QuataFen.Objects.sdRender arx)
        {
            // Frozen circles are skipped before IsInView runs, so their recorded visibility state
            // stays as it was.
            if (IsFrozenEffective())
            {
                return;
            }

            // The selected object must be a circle; any other type leaves this reference null and
            // drawing it fails.
            QuataFen.Objects.sdCircle circle = SelectedObject as QuataFen.Objects.sdCircle;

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
            circle.DrawCircle(arx);
            arx.PopMatrix();
        }

        /// <summary>
        /// Draws the circle body.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal override void DrawBody(QuataFen.Objects.sdRender arx, bool isbylayer)
        {
            if (this.IsFrozenEffective())
            {
                return;
            }

            QuataFen.Objects.sdCircle circle = SelectedObject as QuataFen.Objects.sdCircle;

            if (isbylayer)
            {
                // The colour is applied before the matrix push, which affects only the transform
                // and does not restore colour.
                this.SetColor(arx);
            }
           
            arx.PushMatrix();
            arx.MultMatrix(TransformData);

            // By-block circles use the pre-generated dashes only when both pattern arrays exist;
            // all other cases draw the full circle.
            if (circle.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock)
            {
                if (this.PatternStartPoints != null && this.PatternEndPoints != null)
                {
                    arx.DrawLines(this.PatternStartPoints, this.PatternEndPoints);
                }
                else
                {
                    circle.DrawCircle(arx);
                }
            }
            else if (circle.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByLayer)
            {
                circle.DrawCircle(arx);
            }
            else
            {
                circle.DrawCircle(arx);
            }

            arx.PopMatrix();
        }

        /// <summary>
        /// Draws the circle with its color.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal override void DrawWithColor(QuataFen.Objects.sdRender arx, bool isbylayer)
        {
            if (this.IsFrozenEffective())
            {
                return;
            }

            QuataFen.Objects.sdCircle circle = SelectedObject as QuataFen.Objects.sdCircle;

            if (this.IsInView(arx) == false)
            {
                return;
            }

            // Unlike DrawForSelect, circles that are too small draw nothing at all in this pass.
            if (BoundingRadius < arx.viewCenterX)
            {
                return;
            }

            if (isbylayer)
            {
                this.SetColor(arx);
            }
            
            arx.PushMatrix();
            arx.MultMatrix(TransformData);

            if (circle.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock)
            {
                if (this.PatternStartPoints != null && this.PatternEndPoints != null)
                {
                    arx.DrawLines(this.PatternStartPoints, this.PatternEndPoints);
                }
                else
                {
                    circle.DrawCircle(arx);
                }
            }
            else if (circle.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByLayer)
            {
                circle.DrawCircle(arx);
            }
            else
            {
                circle.DrawCircle(arx);
            }
            arx.PopMatrix();
        }

        /// <summary>
        /// Determines whether the object has a stroke wider than a plain line.
        /// </summary>
        /// <returns></returns>
        internal override bool HasVisibleStroke()
        {
            // circle has so many segments to represent it.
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
        /// Adds the circle center as snap point.
        /// </summary>
        /// <param name="ArrayPoint">The array point.</param>
        internal override void CollectSnapCenter(QuataFen.sdGeometry.Point3DList ArrayPoint)
        {
            QuataFen.Objects.sdCircle cir = this.SelectedObject as QuataFen.Objects.sdCircle;
            QuataFen.sdGeometry.Point3D[] p = new QuataFen.sdGeometry.Point3D[1];
            // The circle's first vertex is its centre, moved into world coordinates before it is
            // added.
            p[0] = cir.VertexList[0];
            this.GetTransformMatrix().TransFormPts(p);
            ArrayPoint.Add(p[0]);
        }

        internal override void GetIntersectPoints(QuataFen.Objects.sdSelectBase other, System.Collections.Generic.List<SnapPoints.SnapPoint> pList)
        {
        }
    }
}
