/*
 * Wraps an sdRay so it can be selected, drawn and picked. Each draw method returns at once when
 * the object is effectively frozen. DrawForSelect and DrawWithColor also skip rays outside the
 * view and draw a single point at SphereCenter when BoundingRadius is below the render's
 * viewCenterX. Otherwise the wire form is drawn under TransformData between a matrix push and pop.
 * Picking splits the ray into line segments between consecutive vertices.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using Selection;

namespace RayDrawing
{
	[Serializable]
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal class SelectableRay : SelectableObject
	{
		/// <summary>
		/// Incremented by every constructor call and not decremented in this class.
		/// </summary>
		public static int RayCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectableRay(sdBase source, sdBase container)
			: base(source, container)
		{
			LicenseManager.Validate(typeof(SelectableRay));
			RayCount++;
			SourceObject = source;
			ContainerObject = container;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawForSelect(sdRender render)
		{
			if (IsFrozenEffective())
			{
				return;
			}
			sdRay sdRay = SelectedObject as sdRay;
			if (IsInView(render))
			{
				// Returns before PushMatrix, so the matrix stack stays balanced in the point case.
				if (BoundingRadius < render.viewCenterX)
				{
					render.DrawAsPoint(SphereCenter);
					return;
				}
				render.PushMatrix();
				render.MultMatrix(TransformData);
				sdRay.DrawWireObj(render);
				render.PopMatrix();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawWithColor(sdRender render, bool useColor)
		{
			if (IsFrozenEffective())
			{
				return;
			}
			sdRay sdRay = SelectedObject as sdRay;
			if (!IsInView(render))
			{
				return;
			}
			if (useColor)
			{
				// The color is set before the size check, so the point form is drawn in it too.
				SetColor(render);
			}
			if (BoundingRadius < render.viewCenterX)
			{
				render.DrawAsPoint(SphereCenter);
				return;
			}
			render.PushMatrix();
			render.MultMatrix(TransformData);
			sdRay.DrawWireObj(render);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawBody(sdRender render, bool useColor)
		{
			if (IsFrozenEffective())
			{
				return;
			}
			// Unlike the other draw methods, there is no view or size check here, so the full wire
			// form is drawn whenever the object is not frozen.
			sdRay sdRay = SelectedObject as sdRay;
			if (useColor)
			{
				SetColor(render);
			}
			render.PushMatrix();
			render.MultMatrix(TransformData);
			sdRay.DrawWireObj(render);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void PickExtra(sdRender render, ArrayList picked)
		{
			sdRay sdRay = SelectedObject as sdRay;
			// A ray with n vertices yields n-1 segments, each mapped by the object's transform
			// before picking; fewer than two vertices give none.
			for (int i = 0; i < sdRay.VertexList.Count - 1; i++)
			{
				Point3D[] array = new Point3D[2]
				{
					sdRay.VertexList[i],
					sdRay.VertexList[i + 1]
				};
				GetTransformMatrix().TransFormPts(array);
				sdSelectLine sdSelectLine = new sdSelectLine(array[0], array[1]);
				sdSelectLine.PickExtra(render, picked);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void AddWireLine(float[] vertices, float[] colors, ref int vertexIndex, ref int colorIndex, sdMatrix matrix)
		{
		}
	}
}
