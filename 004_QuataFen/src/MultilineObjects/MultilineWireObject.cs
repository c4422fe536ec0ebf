/*
 * Draws a multiline entity as a selectable object for selection passes, coloured display and body
 * drawing, and turns its segments into pick lines. Each of the three draw methods returns at once
 * for frozen objects, and DrawForSelect and DrawWithColor also skip objects outside the view. When
 * BoundingRadius is below render.viewCenterX, those two draw a single point at SphereCenter
 * instead of the geometry. Otherwise the object's TransformData is pushed onto the renderer, the
 * multiline is drawn, and the matrix is popped, so every push stays paired with a pop. A static
 * counter tallies constructed instances.
 */
using QuataFen.Objects;
using QuataFen.sdGeometry;
using Selection;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MultilineObjects
{
	[Serializable]
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class MultilineWireObject : SelectableObject
	{
		/// <summary>
		/// Shared by all instances and incremented in the constructor; nothing in this class
		/// decrements it.
		/// </summary>
		public static int MultilineCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MultilineWireObject(sdBase source, sdBase container) : base(source, container)
		{
			// Validation runs first, so if it throws, the counter is not incremented and no fields
			// are set.
			LicenseManager.Validate(typeof(MultilineWireObject));
			MultilineWireObject.MultilineCount = MultilineWireObject.MultilineCount + 1;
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
			// The later mline calls rely on SelectedObject being an sdMline; for any other type
			// the cast yields null.
			sdMline mline = base.SelectedObject as sdMline;
			if (!base.IsInView(render))
			{
				return;
			}
			// Size cutoff: for example, a radius of 0.5 against a viewCenterX of 2 draws one point
			// and skips the transform and wire drawing.
			if (base.BoundingRadius < render.viewCenterX)
			{
				render.DrawAsPoint(base.SphereCenter);
				return;
			}
			// Pushing before MultMatrix confines the object's transform to this draw; PopMatrix
			// restores the caller's matrix.
			render.PushMatrix();
			render.MultMatrix(base.TransformData);
			mline.DrawWireObj(render);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawWithColor(sdRender render, bool useColor)
		{
			if (base.IsFrozenEffective())
			{
				return;
			}
			sdMline mline = base.SelectedObject as sdMline;
			if (!base.IsInView(render))
			{
				return;
			}
			if (useColor)
			{
				// Colour is set before the point fallback, so a collapsed object is also drawn in
				// its colour.
				base.SetColor(render);
			}
			if (base.BoundingRadius < render.viewCenterX)
			{
				render.DrawAsPoint(base.SphereCenter);
				return;
			}
			render.PushMatrix();
			render.MultMatrix(base.TransformData);
			mline.DrawWireObj(render);
			// After the unconditional wire draw, only a ByBlock line type with a missing start or
			// end pattern array switches to DrawElements. A ByBlock type with both arrays present,
			// a ByLayer type and any other type all call DrawWireObj a second time.
			if (mline.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock)
			{
				if (base.PatternStartPoints == null || base.PatternEndPoints == null)
				{
					mline.DrawElements(render);
				}
				else
				{
					mline.DrawWireObj(render);
				}
			}
			else if (mline.EntityLineType.ByLineType != QuataFen.Objects.Constants.ByType.ByLayer)
			{
				mline.DrawWireObj(render);
			}
			else
			{
				mline.DrawWireObj(render);
			}
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void DrawBody(sdRender render, bool useColor)
		{
			// Unlike the other two draw methods, there is no view test and no point fallback here,
			// so the full wire is drawn whenever the object is not frozen.
			if (base.IsFrozenEffective())
			{
				return;
			}
			sdMline mline = base.SelectedObject as sdMline;
			if (useColor)
			{
				base.SetColor(render);
			}
			render.PushMatrix();
			render.MultMatrix(base.TransformData);
			mline.DrawWireObj(render);
			if (mline.EntityLineType.ByLineType == QuataFen.Objects.Constants.ByType.ByBlock)
			{
				if (base.PatternStartPoints == null || base.PatternEndPoints == null)
				{
					mline.DrawElements(render);
				}
				else
				{
					mline.DrawWireObj(render);
				}
			}
			else if (mline.EntityLineType.ByLineType != QuataFen.Objects.Constants.ByType.ByLayer)
			{
				mline.DrawWireObj(render);
			}
			else
			{
				mline.DrawWireObj(render);
			}
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void PickExtra(sdRender render, ArrayList pickList)
		{
			sdMline mline = base.SelectedObject as sdMline;
			// Each consecutive vertex pair yields one pick segment, so n vertices give n−1
			// segments; with 0 or 1 vertex the bound is ≤ 0 and nothing is added.
			for (int i = 0; i < mline.VertexList.Count - 1; i++)
			{
				Point3D[] point3DArray = new Point3D[2];
				point3DArray[0] = mline.VertexList[i];
				point3DArray[1] = mline.VertexList[i + 1];
				// The two points go through the object's transform matrix before the pick line is
				// built, so picking uses transformed rather than local coordinates.
				base.GetTransformMatrix().TransFormPts(point3DArray);
				sdSelectLine selectLine = new sdSelectLine(point3DArray[0], point3DArray[1]);
				selectLine.PickExtra(render, pickList);
			}
		}

		/// <summary>
		/// Adds nothing to the vertex and colour buffers and leaves both counts unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void AddWireLine(float[] vertices, float[] colors, ref int vertexCount, ref int colorCount, sdMatrix matrix)
		{
		}
	}
}
