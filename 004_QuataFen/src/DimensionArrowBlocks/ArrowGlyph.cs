/*
 * Models a filled triangular arrowhead for a dimension, stored as world-space vertices with an RGB
 * fill. SetDirection and SetPlacement store the start, end and origin, set the colour, and build
 * an orientation matrix from start and end. SetPlacement then calls RescaleGeometry, which places
 * the triangle using that matrix and Origin. The drawing, picking and bounds methods read Vertices
 * and colorComponents as the last placement left them. The static CreateArrowBlock separately
 * registers an arrowhead block in a draw area.
 */
using System.Windows.Forms;
using QuataFen;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Tao.OpenGl;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DimensionArrowBlocks {
	#region Class ArrowGlyph
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class ArrowGlyph {
		internal bool IsFlagged;
		/// <summary>
		/// Holds four points: the fourth repeats the third. Picking and the bounds methods read
		/// only the first three, while drawing passes all four.
		/// </summary>
		internal Point3D[] Vertices;
		internal Point3D Start;
		internal Point3D End;
		internal Point3D Origin;
		/// <summary>
		/// Holds the RGB fill in the range 0..1, written by SetColor. Index 3 is never assigned in
		/// this class and keeps the 0 it was allocated with.
		/// </summary>
		internal float[] colorComponents;
		internal sdBase Dimension;
		
		private Color color;
		private sdMatrix orientation;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Color Color() {
			return color;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetColor(Color value) {
			color = value;
			// Each byte channel maps to 0..1; for example, R = 255 gives 1.0 and R = 128 gives
			// about 0.502.
			colorComponents[0] = color.R / 255f;
			colorComponents[1] = color.G / 255f;
			colorComponents[2] = color.B / 255f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrowGlyph(sdBase dimension) {
			LicenseManager.Validate(typeof(ArrowGlyph));
			RuntimeSupport.Bootstrapper.Initialize();
			// The template has its tip at the origin and its base at y = 1 with half-width 0.166.
			// It is scaled by 0.18 on all three axes, so (0.166, 1, 0) moves to about (0.030,
			// 0.18, 0). No orientation or origin is applied here.
			Vertices = new Point3D[4];
			color = default(Color);
			colorComponents = new float[4];
			orientation = new sdMatrix();
			Dimension = dimension;
			Point3D origin = new Point3D(0.0, 0.0, 0.0);
			double val = 0.18;
			Vertices[0] = new Point3D(0.0, 0.0, 0.0);
			Vertices[1] = new Point3D(0.166, 1.0, 0.0);
			Vertices[2] = new Point3D(-0.166, 1.0, 0.0);
			Vertices[3] = new Point3D(-0.166, 1.0, 0.0);
			sdMatrix matrix = new sdMatrix();
			matrix.SetIdentity();
			matrix.Scale(val, val, val, origin);
			sdMatrix.TransformPoints(Vertices, matrix.mat, 4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CreateArrowBlock(string name, QuataFen.Objects.sdDrawArea area, double size) {
			// Builds an arrowhead that points along +x, with its tip at the origin and its base at
			// x = -1. The fourth point repeats the tip to close the outline. With size 2.5, the
			// base corners land at (-2.5, ±0.415).
			Point3D[] array = new Point3D[4];
			Point3D origin = new Point3D(0.0, 0.0, 0.0);
			array[0] = new Point3D(0.0, 0.0, 0.0);
			array[1] = new Point3D(-1.0, 0.166, 0.0);
			array[2] = new Point3D(-1.0, -0.166, 0.0);
			array[3] = new Point3D(0.0, 0.0, 0.0);
			sdMatrix matrix = new sdMatrix();
			matrix.SetIdentity();
			matrix.Scale(size, size, size, origin);
			sdMatrix.TransformPoints(array, matrix.mat, 4);
			Point3DList vertexList = new Point3DList(array);
			List<sdBase> list = new List<sdBase>();
			sdSolid item = area.AddSolid(vertexList);
			// ByBlock lets each insert of the block decide the solid's line colour.
			item.LineColor.ByColor = QuataFen.Objects.Constants.ByType.ByBlock;
			list.Add(item);
			area.AddBlock(list, name, new Point3D(0.0, 0.0, 0.0), QuataFen.Objects.Constants.AddBlockType.retain);
			// Erasing and purging come after AddBlock has received the solid in the list.
			item.SetErased(true);
			area.PurgeErased();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PickOutline(QuataFen.Objects.sdRender render, ArrayList picked) {
			// Each of the triangle's three edges is tested as a pick line, and each may add to
			// picked.
			sdSelectLine line = null;
			line = new sdSelectLine(Vertices[0], Vertices[1]);
			line.PickExtra(render, picked);
			line = new sdSelectLine(Vertices[1], Vertices[2]);
			line.PickExtra(render, picked);
			line = new sdSelectLine(Vertices[2], Vertices[0]);
			line.PickExtra(render, picked);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RescaleGeometry(double scale) {
			// Rebuilds from the unit template rather than from the current vertices, so repeated
			// calls do not compound. The scale, the stored orientation and a translation to Origin
			// form one matrix.
			Point3D origin = new Point3D(0.0, 0.0, 0.0);
			Vertices[0] = new Point3D(0.0, 0.0, 0.0);
			Vertices[1] = new Point3D(0.166, 1.0, 0.0);
			Vertices[2] = new Point3D(-0.166, 1.0, 0.0);
			Vertices[3] = Vertices[2];
			sdMatrix matrix = new sdMatrix();
			matrix.SetIdentity();
			matrix.Scale(scale, scale, scale, origin);
			matrix.matrix4x4PreMultiply(orientation.mat, matrix.mat);
			matrix.Translate(Origin.x, Origin.y, Origin.z);
			sdMatrix.TransformPoints(Vertices, matrix.mat, 4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetPlacement(Point3D start, Point3D end, Point3D origin, Color arrowColor, double scale) {
			Start = start;
			End = end;
			Origin = origin;
			SetColor(arrowColor);
			sdMatrix matrix = new sdMatrix();
			sdMath.GetMatrixAy(Start, End, matrix);
			orientation = matrix;
			RescaleGeometry(scale);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetDirection(Point3D start, Point3D end, Point3D origin, Color arrowColor) {
			Start = start;
			End = end;
			Origin = origin;
			SetColor(arrowColor);
			sdMatrix matrix = new sdMatrix();
			sdMath.GetMatrixAy(Start, End, matrix);
			orientation = matrix;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DrawVertices(QuataFen.Objects.sdRender render, bool outlineOnly) {
			if(outlineOnly)
				render.DrawPolygon(Vertices);
			else
				render.FillPolygon(Vertices, colorComponents);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DrawGlyph(QuataFen.Objects.sdRender render) {
			render.PushMatrix();
			render.FillPolygon(Vertices, colorComponents);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DrawOriented(QuataFen.Objects.sdRender render, Point3D xAxis, Point3D yAxis, Point3D position, float[] colors) {
			// Fills Vertices in a frame built from xAxis and yAxis, inverted and moved to
			// position. The fill uses the caller's colors rather than colorComponents.
			sdMatrix axes = new sdMatrix();
			sdMath.GetMatrixAy(xAxis, yAxis, axes);
			sdMatrix inverse = axes.Inverse();
			render.PushMatrix();
			render.Translate(position.X, position.Y, position.Z);
			render.MultMatrix44(inverse.mat);
			render.FillPolygon(Vertices, colors);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ExpandBounds(ref Point3D max, ref Point3D min, QuataFen.Objects.sdRender render) {
			// Projects the three corners to screen space and widens max and min in place through
			// ref.
			Point3D[] array = new Point3D[3];
			array[0] = new Point3D(Vertices[0]);
			array[1] = new Point3D(Vertices[1]);
			array[2] = new Point3D(Vertices[2]);
			for (int i = 0; i < 3; i++) {
				Point3D projected = render.WorldToScreen(array[i]);
				if (max.X < projected.X) {
					max.X = projected.X;
				}
				else if (min.X > projected.X) {
					min.X = projected.X;
				}
				if (max.Y < projected.Y) {
					max.Y = projected.Y;
				}
				else if (min.Y > projected.Y) {
					min.Y = projected.Y;
				}
				if (max.Z < projected.Z) {
					max.Z = projected.Z;
				}
				else if (min.Z > projected.Z) {
					min.Z = projected.Z;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ExtendExtents(Handles.DistanceMarker minX, Handles.DistanceMarker maxX, Handles.DistanceMarker minY, Handles.DistanceMarker maxY, Culling.FrustumCuller culler) {
			// For each corner, PlaceDistances is replaced by PlaneDistances filling w and h. Each
			// marker keeps the most extreme distance seen and the corner that produced it, and one
			// corner may update several markers.
			int num = 3;
			double w = 0.0;
			double h = 0.0;
			for (int i = 0; i < num; i++) {
				Point3D point = Vertices[i];
				culler.PlaneDistances(ref point, ref w, ref h);
				if (w < minX.Distance) {
					minX.Position = point;
					minX.Distance = w;
				}
				if (w > maxX.Distance) {
					maxX.Position = point;
					maxX.Distance = w;
				}
				if (h < minY.Distance) {
					minY.Position = point;
					minY.Distance = h;
				}
				if (h > maxY.Distance) {
					maxY.Position = point;
					maxY.Distance = h;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReleaseResources() {
			// After this, SetColor, RescaleGeometry, drawing and picking dereference null arrays
			// and throw.
			Vertices = null;
			colorComponents = null;
			orientation = null;
		}
	}
	#endregion Class ArrowGlyph
}
