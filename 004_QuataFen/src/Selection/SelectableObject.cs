using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace Selection
{
    /// <summary>
    /// Selectable wrapper around a drawing object placed with a transform.
    /// </summary>
    [Serializable]
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    class SelectableObject : sdSelectBase
    {
        /// <summary>
        /// Stores count.
        /// </summary>
        public static int InstanceCount = 0;

        internal bool IsHighlighted = false;
        internal QuataFen.Objects.sdBase ContainerObject = null;
        internal QuataFen.Objects.sdBase SourceObject = null;
        internal QuataFen.Objects.sdBase SelectedObject = null;
        /// <summary>
        /// Transform is read by FillTriangleBuffers and UpdateBoundingSphere and is null after
        /// ClearReferences, so those calls need it set again first.
        /// </summary>
        internal QuataFen.sdGeometry.sdMatrix Transform;
        /// <summary>
        /// Sixteen values filled from the matrix by UpdateBoundingSphere; every draw path passes
        /// them to MultMatrix, so drawing before UpdateBoundingSphere has run has no transform to
        /// apply.
        /// </summary>
        internal double[] TransformData = null;
        /// <summary>
        /// Compared against the renderer's viewCenterX in the draw paths; below that value the
        /// object is drawn as a single point instead of its full geometry.
        /// </summary>
        internal double BoundingRadius = 0.0;
        /// <summary>
        /// Start and end points of the by-block line pattern, filled by GeneratePatternPoints; they
        /// are drawn as lines only when both this array and PatternEndPoints are set.
        /// </summary>
        internal QuataFen.sdGeometry.Point3D[] PatternStartPoints = null;
        internal QuataFen.sdGeometry.Point3D[] PatternEndPoints = null;

        /// <summary>
        /// Builds the transform matrix from the stored transform data.
        /// </summary>
        /// <returns>The transform matrix.</returns>
        internal QuataFen.sdGeometry.sdMatrix GetTransformMatrix()
        {
            // A fresh matrix is built on every call, so callers may transform points with it
            // without changing Transform.
            QuataFen.sdGeometry.sdMatrix matrix = new QuataFen.sdGeometry.sdMatrix();
            QuataFen.sdGeometry.sdMatrix.ArrayToMatrix(TransformData, matrix.mat);
            return matrix;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableObject"/> class.
        /// </summary>
        /// <param name="inputObj">The input obj.</param>
        /// <param name="containerObj">The obj.</param>
        public SelectableObject(QuataFen.Objects.sdBase inputObj, QuataFen.Objects.sdBase containerObj)
        {
            // Validation runs before the counter is incremented, so an instance that fails
            // validation is not counted.
            License license = LicenseManager.Validate(typeof(SelectableObject), this);
            InstanceCount++;

            SourceObject = inputObj;
            ContainerObject = containerObj;
        }

        /// <summary>
        /// Fills the point, color and normal buffers with the triangles of a 3D face.
        /// </summary>
        internal void FillTriangleBuffers(float[] inputPoints, float[] inputColors, float[] inputNormals, ref int pointIndex, ref int vertexCount, QuataFen.sdGeometry.sdMatrix inputMatrix)
        {
            // When the selected object is not a 3D face this method writes nothing and leaves both
            // counters unchanged.
            QuataFen.Objects.sd3DFace f = SelectedObject as QuataFen.Objects.sd3DFace;

            if (f != null)
            {
                sd3DFace sdface = f as sd3DFace;
                QuataFen.sdGeometry.Point3D normal = sdface.FaceNormal();

                QuataFen.sdGeometry.Point3D[] pp = null;
                sdface.GetGeneratedPoints(ref pp);

                // Points and normal are transformed in place with Transform, not with inputMatrix,
                // which this method never reads.
                Transform.TransFormPts(pp, pp.Length);
                Transform.TransFormPts(ref normal);
                for (int i = 0; i < pp.Length; i++)
                {
                    // Points, normals and colours share one index, so all three buffers need at
                    // least pointIndex plus three times the number of generated points entries.
                    int index = pointIndex;
                    inputPoints[index] = (float)pp[i].X;
                    inputPoints[index + 1] = (float)pp[i].Y;
                    inputPoints[index + 2] = (float)pp[i].Z;

                    inputNormals[index] = (float)normal.X;
                    inputNormals[index + 1] = (float)normal.Y;
                    inputNormals[index + 2] = (float)normal.Z;

                    inputColors[index] = sdface.LineColor.Components[0];
                    inputColors[index + 1] = sdface.LineColor.Components[1];
                    inputColors[index + 2] = sdface.LineColor.Components[2];

                    // vertexCount grows by one per point while pointIndex grows by three; for
                    // example four points add 4 and 12.
                    vertexCount += 1;
                    pointIndex += 3;
                }
            }
        }

        /// <summary>
        /// Draws an attribute object.
        /// </summary>
        /// <param name="arx">The renderer.</param>
        /// <param name="isbylayer">if set to <c>true</c> the object color is applied first.</param>
        internal void DrawAttributeObject(QuataFen.Objects.sdRender arx, bool isbylayer)
        {
            // The selected object must be an attribute; any other type leaves this reference null
            // and the colour or draw call that follows fails.
            QuataFen.Objects.sdAttribute attribute = SelectedObject as QuataFen.Objects.sdAttribute;

            if (isbylayer)
            {
                arx.SetLineColor(attribute.LineColor.Components);
            }

            // The push and pop pair confines TransformData to this one object so later draws see
            // the outer matrix unchanged.
            arx.PushMatrix();
            arx.MultMatrix(TransformData);
            attribute.DrawAttribute(arx);
            arx.PopMatrix();
        }

        /// <summary>
        /// Draws a text object.
        /// </summary>
        /// <param name="arx">The renderer.</param>
        internal void DrawTextObject(QuataFen.Objects.sdRender arx)
        {
            QuataFen.Objects.sdText text = SelectedObject as QuataFen.Objects.sdText;

            // Beyond the visibility check, this call records a Culled or Visible state that
            // PickExtra reads later.
            if (this.IsInView(arx) == false)
            {
                return;
            }

            arx.PushMatrix();
            arx.MultMatrix(TransformData);
            text.DrawOutlines(arx, BoundingRadius);
            arx.PopMatrix();
        }

        /// <summary>
        /// Draws nothing.
        /// </summary>
        /// <param name="arx">The renderer.</param>
        internal void DrawEmpty(QuataFen.Objects.sdRender arx)
        {
        }

        /// <summary>
        /// Draws a 3D face.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> the face color is applied first.</param>
        /// <param name="flag">if set to <c>true</c> [flag].</param>
        internal void Draw3DFace(QuataFen.Objects.sdRender arx, bool isbylayer, bool flag)
        {
            QuataFen.Objects.sd3DFace face = SelectedObject as QuataFen.Objects.sd3DFace;

            if (isbylayer)
            {
                arx.SetLineColor(face.LineColor.Components);
            }

            arx.PushMatrix();
            arx.MultMatrix(TransformData);
            face.DrawOffset(arx, new QuataFen.sdGeometry.Point3D(0, 0, 0), flag);
            arx.PopMatrix();
        }

        /// <summary>
        /// Draws a polyhatch.
        /// </summary>
        /// <param name="arx">The arx.</param>
        internal void DrawPolyhatch(QuataFen.Objects.sdRender arx)
        {

            QuataFen.Objects.sdPolyhatch hatch = SelectedObject as QuataFen.Objects.sdPolyhatch;

            if (this.IsInView(arx) == false)
            {
                return;
            }

            // An object whose bounding radius is below viewCenterX is drawn as a point at its
            // sphere centre and its pattern is skipped.
            if (BoundingRadius < arx.viewCenterX)
            {
                arx.DrawAsPoint(base.SphereCenter);
                return;
            }

            arx.PushMatrix();
            arx.MultMatrix(TransformData);

            hatch.DrawHatch(arx);
            arx.PopMatrix();
        }
        /// <summary>
        /// Draws the object body.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal virtual void DrawBody(QuataFen.Objects.sdRender arx, bool isbylayer)
        {

        }
        /// <summary>
        /// Draws the object for selection picking.
        /// </summary>
        /// <param name="renderer">The renderer.</param>
        internal virtual void DrawForSelect(QuataFen.Objects.sdRender renderer)
        {

        }
        /// <summary>
        /// Draws the object with its color.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal virtual void DrawWithColor(QuataFen.Objects.sdRender arx, bool isbylayer)
        {

        }
        /// <summary>
        /// Draws the reflection.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal virtual void DrawReflection(QuataFen.Objects.sdRender arx, bool isbylayer)
        {

        }
        /// <summary>
        /// Draws the shadow.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal virtual void DrawShadow(QuataFen.Objects.sdRender arx, bool isbylayer)
        {

        }
        /// <summary>
        /// Draws the outline.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <param name="isbylayer">if set to <c>true</c> [isbylayer].</param>
        internal virtual void DrawOutline(QuataFen.Objects.sdRender arx, bool isbylayer)
        {

        }

        /// <summary>
        /// Releases the held references.
        /// </summary>
        internal void ClearReferences()
        {
            Transform = null;
            SelectedObject = null;
            PatternStartPoints = null;
            PatternEndPoints = null;
        }

        /// <summary>
        /// Applies a transform.
        /// </summary>
        /// <param name="inMatrix">The matrix.</param>
        internal void ApplyTransform(QuataFen.sdGeometry.sdMatrix inMatrix)
        {
        }

        /// <summary>
        /// Gets the first point of the object in world coordinates.
        /// </summary>
        /// <returns>The transformed first point.</returns>
        internal QuataFen.sdGeometry.Point3D GetFirstPointWorld()
        {
            QuataFen.sdGeometry.Point3D point = SelectedObject.GetFirstPoint();
            this.GetTransformMatrix().TransFormPts(ref point);
            return point;
        }

        /// <summary>
        /// Regenerates the object when it is an attribute.
        /// </summary>
        internal virtual void RegenerateAttribute()
        {
            if (this.SelectedObject is QuataFen.Objects.sdAttribute)
            {
                QuataFen.Objects.sdAttribute att = this.SelectedObject as QuataFen.Objects.sdAttribute;
                att.RegenAll();
            }
        }

        /// <summary>
        /// Updates the bounding sphere and the transform data.
        /// </summary>
        /// <param name="matrix">The matrix.</param>
        internal virtual void UpdateBoundingSphere(QuataFen.sdGeometry.sdMatrix matrix)
        {
            QuataFen.sdGeometry.sdMatrix sdm = new QuataFen.sdGeometry.sdMatrix();

            // With an identity object transform the incoming matrix is copied as is; otherwise the
            // two are combined, and the clone keeps Transform itself unchanged.
            if (Transform.IsIdentity())
            {
                sdm.mat = (double[,])matrix.mat.Clone();
            }
            else
            {
                sdm.mat = (double[,])Transform.mat.Clone();
                matrix.matrix4x4PreMultiply(matrix.mat, sdm.mat);
            }
            double extent = 0;
            // The selected object fills the base sphere centre and BoundingRadius through this
            // call; the third output, extent, is discarded.
            SelectedObject.CalculateBoundingSphereMatrix(ref base.SphereCenter, ref BoundingRadius, ref extent, sdm);

            // A new array is allocated on every call rather than reused, so references to an
            // earlier TransformData still hold the old values.
            TransformData = new double[16];
            QuataFen.sdGeometry.sdMatrix.sdToglMatrix(sdm.mat, TransformData);
        }

        /// <summary>
        /// Checks whether the bounding sphere is in view and records the result.
        /// </summary>
        /// <param name="arx">The arx.</param>
        /// <returns></returns>
        internal bool IsInView(QuataFen.Objects.sdRender arx)
        {
            // The state set here is what PickExtra checks, so picking depends on IsInView having
            // run during a draw beforehand.
            if (!arx.frustumCuller.IsSphereInside((float)base.SphereCenter.x, (float)base.SphereCenter.y, (float)base.SphereCenter.z, (float)BoundingRadius))
            {
                base.ViewState = QuataFen.Objects.Constants.SelectState.Culled;
                return false;
            }
            else
            {
                base.ViewState = QuataFen.Objects.Constants.SelectState.Visible;
            }
            return true;
        }

        /// <summary>
        /// Determines whether the bounding sphere lies inside the given surface.
        /// </summary>
        /// <param name="surface">The surface.</param>
        /// <returns></returns>
        internal override bool InFrustumEx(Culling.IRenderSurface surface)
        {
            if (!surface.IntersectsSphere(base.SphereCenter.x, base.SphereCenter.y, base.SphereCenter.z, BoundingRadius))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Generates the line pattern points of a by-block object.
        /// </summary>
        internal void GeneratePatternPoints()
        {
            // Patterns are generated only for by-block line types and only when the source object
            // supplies a pattern; otherwise both arrays keep their previous values.
            if (SelectedObject.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock && SourceObject.EntityLineType.DashPattern != null)
            {
                SelectedObject.GeneratePatternPointsHoldObj(ref PatternStartPoints, ref PatternEndPoints, SourceObject.EntityLineType.DashPattern, SourceObject.LineTypeScale);
            }
        }

        /// <summary>
        /// Draws the object in its pick color and adds it to the selection.
        /// </summary>
        internal override void PickExtra(QuataFen.Objects.sdRender arx, ArrayList Selection)
        {
            // Culled objects are skipped here and never reach the selection list.
            if (base.ViewState == QuataFen.Objects.Constants.SelectState.Culled)
            {
               return;
            }
            this.SetID();
            // Channels run from 0 to 255 and are scaled into 0 to 1; for example 51 becomes 0.2.
            arx.SetLineColor(new float[] { base.PickColor[0] / 255.0f, base.PickColor[1] / 255.0f, base.PickColor[2] / 255.0f });

            // TooSmall objects still take part in picking, drawn as a single point in the pick
            // colour.
            if (base.ViewState == QuataFen.Objects.Constants.SelectState.TooSmall)
            {
                arx.DrawAsPoint(base.SphereCenter);
            }
            else
            {
                DrawForSelect(arx);
            }

            Selection.Add(this);
        }

        /// <summary>
        /// Gets for maximum minimum cal points.
        /// </summary>
        /// <param name="v">The v.</param>
        public virtual void GetForMakMinCalPts(QuataFen.sdGeometry.Point3DList v)
        {
            if (SelectedObject == null)
            {
                return;
            }

            // The one-element array is passed by ref, so the selected object may replace it with
            // an array of any length.
            QuataFen.sdGeometry.Point3D[] point3ds = new QuataFen.sdGeometry.Point3D[1];
            SelectedObject.GetForMakMinCalPts(ref point3ds);
            this.GetTransformMatrix().TransFormPts(point3ds);

            v.AddRange(point3ds);
        }

        /// <summary>
        /// Updates the extreme points of the object as seen through the culler.
        /// </summary>
        internal virtual void GetMaxMinWorld(Handles.DistanceMarker pMin, Handles.DistanceMarker pMax,
            Handles.DistanceMarker uMin, Handles.DistanceMarker uMax,
            Culling.FrustumCuller culler)
        {
            if (SelectedObject == null)
            {
                return;
            }
            if (SelectedObject.Frozen)
            {
                return;
            }

            QuataFen.sdGeometry.Point3D[] point3ds = new QuataFen.sdGeometry.Point3D[1];
            SelectedObject.GetForMakMinCalPts(ref point3ds);
            this.GetTransformMatrix().TransFormPts(point3ds);

            // For each projected point MaxP and MinP are tracked against separate markers: pMin
            // and pMax follow MaxP, uMin and uMax follow MinP.
            double MaxP = 0;
            double MinP = 0;
            for (int i = 0, s = point3ds.Length; i < s; i++)
            {
                QuataFen.sdGeometry.Point3D p = point3ds[i];
                culler.PlaneDistances(ref p, ref MaxP, ref MinP);

                // The markers are only lowered or raised, so callers must seed the minimum markers
                // high and the maximum markers low before the first call.
                if (MaxP < pMin.Distance)
                {
                    pMin.Position = p;
                    pMin.Distance = MaxP;
                }
                if (MaxP >  pMax.Distance)
                {
                    pMax.Position = p;
                    pMax.Distance = MaxP;
                }
                if (MinP < uMin.Distance)
                {
                    uMin.Position = p;
                    uMin.Distance = MinP;
                }
                if (MinP > uMax.Distance)
                {
                    uMax.Position = p;
                    uMax.Distance = MinP;
                }
            }
        }

        /// <summary>
        /// Renders the specified arx.
        /// </summary>
        /// <param name="arx">The arx.</param>
        internal override void DrawSelectBaseObject(QuataFen.Objects.sdRender arx)
        {
            DrawBody(arx, true);
        }

        /// <summary>
        /// Determines whether the object has a stroke wider than a plain line.
        /// </summary>
        /// <returns></returns>
        internal virtual bool HasVisibleStroke()
        {
            if (SelectedObject.PenWidth > 1)
            {
                return true;
            }

            QuataFen.Objects.sdBase _m = SelectedObject;

            // A by-block object counts as having a visible stroke when either pattern array is
            // set, even if only one of them is.
            if (_m.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock)
            {
                if (this.PatternStartPoints != null || this.PatternEndPoints != null)
                {
                    return true;
                }
            }
            else if (_m.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByLayer)
            {
                // Errors while reading the layer's line type are logged and swallowed, and the
                // method then returns false.
                try
                {
                    if (_m.Layer.LineType != null)
                    {
                        if (_m.Layer.LineType.DashPattern != null)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception e1)
                {
                    new App.Logging.ErrorLogger(e1);
                }
            }
            else
            {
                if (_m.PatternStartPoints != null || _m.PatternEndPoints != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the color the object is displayed with.
        /// </summary>
        /// <returns></returns>
        internal virtual float[] GetDisplayColor()
        {
            // In this case the source object's colour is resolved into its own array, and that
            // array is returned as is.
            if (SelectedObject.IsColorByBlock())
            {
                SourceObject.LineColor.GetComponents(ref SourceObject.LineColor.Components);
                return SourceObject.LineColor.Components;
            }
            
            if (
                SelectedObject.LineColor.ByColor == QuataFen.Objects.Constants.ByType.ByLayer
                && SelectedObject.LayerName == StringTable.StringTable.aml(1122)
                )
            {
                // When the source object is also the container, the container's layer colour is
                // used; otherwise the source object's layer colour is used.
                if (SourceObject == ContainerObject)
                {
                    return ContainerObject.Layer.LineColor.Components;
                }
                else
                {
                    return SourceObject.Layer.LineColor.Components;
                }
            }
            else
            {
                return SelectedObject.LineColor.Components;
            }
           
        }

        /// <summary>
        /// Applies the display color to the renderer.
        /// </summary>
        /// <param name="arx">The arx.</param>
        internal virtual void SetColor(QuataFen.Objects.sdRender arx)
        {
            float[] sColor = GetDisplayColor();
            // The flag on the draw area decides which of the renderer's two colour calls receives
            // the same colour.
            if (arx.drawArea.UseMaterialColor)
            {
                arx.SetMaterialColor(sColor);
            }
            else
            {
                arx.SetLineColor(sColor);
            }
        }

        /// <summary>
        /// Determines whether the object is frozen, taking its layer and block into account.
        /// </summary>
        /// <returns></returns>
        internal virtual bool IsFrozenEffective()
        {
            bool frozen = false;
            if (SelectedObject.IsColorByBlock())
            {
                frozen = this.SourceObject.Frozen;
            }
            else  
            {
                // The layer name is compared with a different string table entry here than in
                // GetDisplayColor.
                if (
                    SelectedObject.LineColor.ByColor == QuataFen.Objects.Constants.ByType.ByLayer
                    && SelectedObject.LayerName == StringTable.StringTable.aml(1128)
                    )
                {
                    if (SourceObject == ContainerObject)
                    {
                        frozen = this.ContainerObject.Layer.Frozen;
                    }
                    else
                    {
                        frozen = this.SourceObject.Layer.Frozen;
                    }
                }
                else
                {
                    frozen = SelectedObject.Frozen;
                }
            }

            return frozen;
        }

        /// <summary>
        /// Adds the wire lines.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <param name="colors">The colors.</param>
        /// <param name="vertexIndex">The vertex index.</param>
        /// <param name="vertexCount">The vertex count.</param>
        internal virtual void AddWireLine(float[] vertices, float[] colors, ref int vertexIndex, ref int vertexCount, QuataFen.sdGeometry.sdMatrix inputMatrix)
        {

        }

        /// <summary>
        /// Adds the number of extra vertices needed for the line segments.
        /// </summary>
        /// <param name="ExtendedVertexNum">The extended vertex num.</param>
        internal virtual void CalExtendedVertexNum(ref int ExtendedVertexNum)
        {
            // An empty vertex list adds nothing, and so does an object whose line type supplies a
            // pattern.
            if (SelectedObject.VertexList.Count == 0)
            {
                return;
            }
            if (SelectedObject.EntityLineType.DashPattern != null)
            {
                return;
            }
            // Two entries per segment between consecutive vertices; for example 5 vertices add (5
            // - 1) * 2 = 8.
            ExtendedVertexNum = ExtendedVertexNum + (SelectedObject.VertexList.Count - 1) * 2;
        }

        /// <summary>
        /// For text only the first vertex, moved into world coordinates, becomes a snap end point;
        /// other object types add nothing.
        /// </summary>
        internal override void CollectSnapEnd(QuataFen.sdGeometry.Point3DList ArrayPoint)
        {
            if (this.SelectedObject is QuataFen.Objects.sdText)
            {
                QuataFen.sdGeometry.Point3D[] p = new QuataFen.sdGeometry.Point3D[2];
                // The second array slot is left empty and only p[0] is passed on.
                p[0] = this.SelectedObject.VertexList[0];
                GetTransformMatrix().TransFormPts(p);
                ArrayPoint.Add(p[0]);
            }
        }
    }
}
