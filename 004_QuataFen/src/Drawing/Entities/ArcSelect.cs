/*
 * Selectable wrapper for an arc entity that draws it for picking and for display, and writes its
 * segments into a shared wire-line vertex buffer. Each draw method returns early when the object
 * is effectively frozen. The picking and coloured paths also skip objects outside the view and
 * draw a single point when the arc is small relative to render.viewCenterX. Otherwise the arc is
 * drawn inside a pushed matrix multiplied by TransformData, and ByBlock line types use the
 * precomputed pattern segments when both arrays exist. CalExtendedVertexNum sizes the buffer that
 * AddWireLine later fills.
 */
using System;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using Selection;
using Constants = QuataFen.Objects.Constants;

namespace Drawing.Entities
{
    [Serializable]
    class ArcSelect : SelectableObject
    {
        /// <summary>
        /// Static counter shared by all instances; every constructor call increments it, and
        /// nothing here decrements it.
        /// </summary>
        public static int ArcCount = 0;

        public ArcSelect(QuataFen.Objects.sdBase source, QuataFen.Objects.sdBase container)
            :base(source,container)
        {
            ArcSelect.ArcCount ++;
            this.SourceObject = source;
            this.ContainerObject = container;
        }

        internal override void DrawForSelect(sdRender render)
        {
            if (IsFrozenEffective())
            {
                return;
            }

            // The wrapped entity is read as an sdArc for its DrawArc call.
            sdArc dbArc = SelectedObject as sdArc;
            if (!this.IsInView(render))
            {
                return;
            }
            // When BoundingRadius is below render.viewCenterX, the full arc is skipped and a
            // single call with SphereCenter is made instead.
            if (this.BoundingRadius < render.viewCenterX)
            {
                render.DrawAsPoint(this.SphereCenter);
                return;
            }

            // Push and Pop bracket the draw so that TransformData does not carry over to later
            // objects.
            render.PushMatrix();
            render.MultMatrix(this.TransformData);
            dbArc.DrawArc(render);
            render.PopMatrix();
        }

        internal override void DrawBody(sdRender render, bool useColor)
        {
            if (IsFrozenEffective())
            {
                return;
            }

            sdArc dbArc = SelectedObject as sdArc;

            // When useColor is false, whatever colour is already set on render is used.
            if (useColor)
            {
                SetColor(render);
            }
            render.PushMatrix();
            render.MultMatrix(this.TransformData);
            // Only ByBlock can use the pattern segments; ByLayer and every other case call
            // DrawArc.
            if (dbArc.EntityLineType.ByLineType == Constants.ByType.ByBlock)
            {
                // Both pattern arrays are required, and if either is null the plain arc is drawn
                // instead.
                if (this.PatternStartPoints != null && this.PatternEndPoints != null)
                {
                    render.DrawLines(this.PatternStartPoints, this.PatternEndPoints);
                }
                else
                {
                    dbArc.DrawArc(render);
                }
            }
            else if (dbArc.EntityLineType.ByLineType == Constants.ByType.ByLayer)
            {
                dbArc.DrawArc(render);
            }
            else
            {
                dbArc.DrawArc(render);
            }
            render.PopMatrix();
        }

        internal override void DrawWithColor(sdRender render, bool useColor)
        {
            if (IsFrozenEffective())
            {
                return;
            }

            sdArc dbArc = SelectedObject as sdArc;
            if (!this.IsInView(render))
            {
                return;
            }
            // The colour is set before the small-size check, so the single point is also drawn in
            // this colour.
            if (useColor)
            {
                SetColor(render);
            }
            if (this.BoundingRadius < render.viewCenterX)
            {
                render.DrawAsPoint(this.SphereCenter);
                return;
            }
            render.PushMatrix();
            render.MultMatrix(this.TransformData);
            if (dbArc.EntityLineType.ByLineType == Constants.ByType.ByBlock)
            {
                if (this.PatternStartPoints != null && this.PatternEndPoints != null)
                {
                    render.DrawLines(this.PatternStartPoints, this.PatternEndPoints);
                }
                else
                {
                    dbArc.DrawArc(render);
                }
            }
            else if (dbArc.EntityLineType.ByLineType == Constants.ByType.ByLayer)
            {
                dbArc.DrawArc(render);
            }
            else
            {
                dbArc.DrawArc(render);
            }

            render.PopMatrix();
        }

        internal override bool HasVisibleStroke()
        {
            // Arcs always report a visible stroke.
            return true;
        }

        /// <summary>
        /// Reserves two vertices per segment, with segments = PointCount - 1, and adds nothing while
        /// highlighted.
        /// </summary>
        internal override void CalExtendedVertexNum(ref int count)
        {
            if (IsHighlighted)
            {
                return;
            }
            // For example, a PointCount of 33 gives 32 segments and adds 64 to count.
            count += (sdArc.PointCount - 1) * 2;
        }

        internal override void AddWireLine(float[] tmpVertex, float[] tmpColors,
            ref int nVertices, ref int count,
            sdMatrix objMatrix)
        {
            // This method checks SelectedObject.Frozen directly, not IsFrozenEffective as the draw
            // methods do.
            if (SelectedObject.Frozen)
            {
                return;
            }
            float[] color = GetDisplayColor();
            Point3D[] points = null;
            // The generated points are transformed by objMatrix before their coordinates are
            // copied out.
            SelectedObject.GetGeneratedPoints(ref points);
            objMatrix.TransFormPts(points);
            // Each consecutive pair of points writes one segment as six floats (two xyz vertices)
            // at nVertices, with the first three colour components copied twice at the same
            // offsets in tmpColors. For example, five points give four segments, so nVertices
            // grows by 24 floats.
            for (int i = 0; i < points.Length - 1; i++)
            {
                int offset = nVertices;
                tmpVertex[offset] = (float)points[i].x;
                tmpVertex[offset + 1] = (float)points[i].y;
                tmpVertex[offset + 2] = (float)points[i].Z;
                tmpVertex[offset + 3] = (float)points[i + 1].x;
                tmpVertex[offset + 4] = (float)points[i + 1].y;
                tmpVertex[offset + 5] = (float)points[i + 1].Z;
                Array.Copy(color, 0, tmpColors, offset, 3);
                Array.Copy(color, 0, tmpColors, offset + 3, 3);
                nVertices += 6;
            }
            // count advances by two vertices per segment, which matches CalExtendedVertexNum when
            // points.Length equals sdArc.PointCount.
            count += 2 * (points.Length - 1);
        }

    }
}
