/*
 * A selection wrapper that draws a text entity's outlines under the object's transform, gives its
 * first vertex as a snap end point and recomputes its bounding sphere. UpdateBoundingSphere
 * combines the parent and own transforms, fills SphereCenter, BoundingRadius and the private
 * boundingExtent, and writes TransformData, which every draw method pushes onto the renderer. It
 * must run before drawing for those values to match the current transform. DrawBody and
 * DrawWithColor pass boundingExtent to the outline call, while DrawForSelect passes only the
 * radius. A static counter tallies constructed instances.
 */
using QuataFen.Objects;
using QuataFen.sdGeometry;
using Selection;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TextObjects
{
	[Serializable]
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class TextSelectObject : SelectableObject
	{
		public static int TextCount;

		/// <summary>
		/// Set only by UpdateBoundingSphere; it stays 0 until that runs.
		/// </summary>
		private double boundingExtent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextSelectObject(sdBase source, sdBase container) : base(source, container)
		{
			LicenseManager.Validate(typeof(TextSelectObject));
			TextSelectObject.TextCount = TextSelectObject.TextCount + 1;
			base.SourceObject = source;
			base.ContainerObject = container;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawForSelect(sdRender render)
		{
			if (base.IsFrozenEffective())
			{
				return;
			}
			sdText text = base.SelectedObject as sdText;
			if (!base.IsInView(render))
			{
				return;
			}
			render.PushMatrix();
			render.MultMatrix(base.TransformData);
			text.DrawOutlines(render, base.BoundingRadius);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawBody(sdRender render, bool useColor)
		{
			if (base.IsFrozenEffective())
			{
				return;
			}
			sdText text = base.SelectedObject as sdText;
			if (useColor)
			{
				// Uses the text's own line colour rather than the base SetColor.
				render.SetLineColor(text.LineColor.Components);
			}
			// No view test here, unlike DrawForSelect and DrawWithColor.
			render.PushMatrix();
			render.MultMatrix(base.TransformData);
			text.DrawOutlines(render, base.BoundingRadius, this.boundingExtent);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawWithColor(sdRender render, bool useColor)
		{
			if (base.IsFrozenEffective())
			{
				return;
			}
			sdText text = base.SelectedObject as sdText;
			if (!base.IsInView(render))
			{
				return;
			}
			if (useColor)
			{
				render.SetLineColor(text.LineColor.Components);
			}
			render.PushMatrix();
			render.MultMatrix(base.TransformData);
			text.DrawOutlines(render, base.BoundingRadius, this.boundingExtent);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool HasVisibleStroke()
		{
			// Returns true whatever the text holds.
			return true;
		}

		/// <summary>
		/// Leaves vertexNum unchanged, so text adds no extended vertices.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void CalExtendedVertexNum(ref int vertexNum)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void CollectSnapEnd(Point3DList snapPoints)
		{
			sdText text = base.SelectedObject as sdText;
			Point3D[] point3DArray = new Point3D[1];
			// Only VertexList[0] becomes a snap point, mapped through the object's transform.
			point3DArray[0] = text.VertexList[0];
			base.GetTransformMatrix().TransFormPts(point3DArray);
			snapPoints.Add(point3DArray[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void UpdateBoundingSphere(sdMatrix parentMatrix)
		{
			sdMatrix matrix = new sdMatrix();
			// With an identity own transform the parent's array is cloned, so later changes to
			// either matrix do not alias the other. Otherwise the own transform is cloned and then
			// combined with the parent by matrix4x4PreMultiply. Cloning keeps base.Transform's
			// array out of that call.
			if (base.Transform.IsIdentity())
			{
				matrix.mat = (double[,])parentMatrix.mat.Clone();
			}
			else
			{
				matrix.mat = (double[,])base.Transform.mat.Clone();
				parentMatrix.matrix4x4PreMultiply(parentMatrix.mat, matrix.mat);
			}
			base.SelectedObject.CalculateBoundingSphereMatrix(ref base.SphereCenter, ref base.BoundingRadius, ref this.boundingExtent, matrix);
			// A fresh 16-value array is filled by sdToglMatrix for the MultMatrix calls in the
			// draw methods.
			base.TransformData = new double[16];
			sdMatrix.sdToglMatrix(matrix.mat, base.TransformData);
		}
	}
}
