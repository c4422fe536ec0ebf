/*
 * Represents a dimension arrowhead drawn through a block insert, and also keeps a three-point
 * triangle for direct filling. SetBlockName creates the Insert from a named block, and PlaceInsert
 * positions, scales and orients it. The drawing and DXF methods then act on that Insert and skip
 * their work while it is null. SetDrawArea retargets the insert and later block lookups, and
 * ReleaseResources clears the arrays and disposes the Insert.
 */
using System.Windows.Forms;
using QuataFen;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using System.Drawing;
using System.IO;
using System.Collections;
using Tao.OpenGl;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DimensionArrows
{
	#region Class ArrowInsert
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class ArrowInsert
	{
		internal sdInsert Insert;
		internal bool IsLocked;
		internal Point3D[] Vertices;
		internal Point3D Start;
		internal Point3D End;
		internal Point3D Origin;
		internal float[] colorComponents;
		internal sdBase Dimension;

		private Color color;
		private sdMatrix orientation;
		private sdDrawArea drawArea;
		private string blockName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BlockName()
		{
			return blockName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBlockName(string name)
		{
			// An unknown name leaves the current block and Insert untouched. Otherwise the old
			// insert is disposed before a new one is created.
			if (drawArea.Blocks.Find(name) == null)
				return;
			blockName = name;
			if (Insert != null)
			{
				Insert.Dispose(true);
			}
			sdBlock block = drawArea.Blocks.Find(blockName);
			Insert = drawArea.CreateInsert(block);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Color Color()
		{
			return color;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetColor(Color value)
		{
			color = value;
			colorComponents[0] = color.R / 255f;
			colorComponents[1] = color.G / 255f;
			colorComponents[2] = color.B / 255f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrowInsert(sdBase dimension, QuataFen.Objects.sdDrawArea area)
		{
			LicenseManager.Validate(typeof(ArrowInsert));
			RuntimeSupport.Bootstrapper.Initialize();
			// Insert stays null until SetBlockName succeeds.
			Vertices = new Point3D[3];
			color = default(Color);
			colorComponents = new float[4];
			orientation = new sdMatrix();
			Dimension = dimension;
			Point3D origin = new Point3D(0.0, 0.0, 0.0);
			double val = 0.18;
			Vertices[0] = new Point3D(0.0, 0.0, 0.0);
			Vertices[1] = new Point3D(0.166, 1.0, 0.0);
			Vertices[2] = new Point3D(-0.166, 1.0, 0.0);
			sdMatrix matrix = new sdMatrix();
			matrix.SetIdentity();
			matrix.Scale(val, val, val, origin);
			sdMatrix.TransformPoints(Vertices, matrix.mat, 3);
			drawArea = area;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PickOutline(QuataFen.Objects.sdRender render, ArrayList picked)
		{
			sdSelectLine line = null;
			line = new sdSelectLine(Vertices[0], Vertices[1]);
			line.PickExtra(render, picked);
			line = new sdSelectLine(Vertices[1], Vertices[2]);
			line.PickExtra(render, picked);
			line = new sdSelectLine(Vertices[2], Vertices[0]);
			line.PickExtra(render, picked);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RescaleGeometry(double scale)
		{
			// Rebuilds the unit triangle, then scales, orients and moves it to Origin, so repeated
			// calls do not compound.
			Point3D origin = new Point3D(0.0, 0.0, 0.0);
			Vertices[0] = new Point3D(0.0, 0.0, 0.0);
			Vertices[1] = new Point3D(0.166, 1.0, 0.0);
			Vertices[2] = new Point3D(-0.166, 1.0, 0.0);
			sdMatrix matrix = new sdMatrix();
			matrix.SetIdentity();
			matrix.Scale(scale, scale, scale, origin);
			matrix.matrix4x4PreMultiply(orientation.mat, matrix.mat);
			matrix.Translate(Origin.x, Origin.y, Origin.z);
			sdMatrix.TransformPoints(Vertices, matrix.mat, 3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void PlaceInsert(Point3D start, Point3D end, Point3D origin, Color arrowColor, double scale)
		{
			Start = start;
			End = end;
			Origin = origin;
			SetColor(arrowColor);
			sdMatrix matrix = new sdMatrix();
			// The y axis is the cross product of End and Start, whereas SetAxes passes End
			// directly. Vertices are not recomputed here.
			Point3D yAxis = sdMath.CrossProduct(End, Start);
			sdMath.GetMatrixAy(Start, yAxis, matrix);
			orientation = matrix;
			if (Insert != null)
			{
				Insert.SetTransform(Origin, new Point3D(scale, scale, scale), orientation);
				Insert.RegenAll();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReplaceInsertTransform(sdMatrix matrix, Point3D scale)
		{
			if (Insert != null)
			{
				// The matrix argument is replaced by the insert's current matrix, and the first
				// vertex stays the insertion point, so only scale comes from the caller.
				matrix = Insert.GetMatrix();
				Insert.SetTransform(Insert.VertexList[0], scale, matrix);
				Insert.RegenAll();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ApplyInsertMatrix(sdMatrix matrix)
		{
			if (Insert != null)
			{
				Insert.ApplyMatrix(matrix);
				Insert.RefreshGeometry();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetAxes(Point3D start, Point3D end, Point3D origin, Color arrowColor)
		{
			Start = start;
			End = end;
			Origin = origin;
			SetColor(arrowColor);
			sdMatrix matrix = new sdMatrix();
			sdMath.GetMatrixAy(Start, End, matrix);
			orientation = matrix;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetDrawArea(sdDrawArea area)
		{
			if (Insert != null)
			{
				Insert.SetDocument(area);
			}
			drawArea = area;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DrawInsert(QuataFen.Objects.sdRender render)
		{
			if (Insert != null)
			{
				Insert.DrawOriginal(render, false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void MoveInsert(Point3D offset)
		{
			// Requires Insert from SetBlockName; with a null Insert this throws
			// NullReferenceException.
			Insert.Move(offset);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void WriteDxfEntity(StreamWriter writer, DxfOutput.DxfWriteContext context)
		{
			// A block holding a single solid is written as a solid; any other block is written as
			// the insert itself. Dimension must be an sdDimBase, or the as cast yields null and
			// the style lookup throws.
			if (Insert != null && Insert.Block.Entities.Count == 1 && Insert.Block.Entities[0] is sdSolid)
			{
				sdSolid sdSolid = Insert.Block.Entities[0].Clone() as sdSolid;
				sdSolid.LayerName = drawArea.ActiveLayerStr;
				sdSolid.ApplyMatrix(Insert.GetMatrix());
				// The increment is post-increment: with MaxHandle 64, the solid gets handle 64 and
				// the context moves on to 65.
				sdSolid.Handle = context.MaxHandle++;
				Color savedColor = sdSolid.LineColor.RGBColor;
				sdSolid.LineColor.RGBColor = (Dimension as sdDimBase).DimStyle.DimLineColor.RGBColor;
				sdSolid.LineColor.ByColor = (Dimension as sdDimBase).DimStyle.DimLineColor.ByColor;
				// Each vertex is saved before its z is zeroed through the backing array, and the
				// saved values are written back after WriteDxf.
				Point3D[] savedVertices = new Point3D[sdSolid.VertexList.Count];
				for (int i = 0; i < sdSolid.VertexList.Count; i++)
				{
					savedVertices[i] = sdSolid.VertexList[i];
					sdSolid.VertexList._array[i].z = 0.0;
				}
				sdSolid.WriteDxf(writer, context);
				for (int j = 0; j < sdSolid.VertexList.Count; j++)
				{
					sdSolid.VertexList[j] = savedVertices[j];
				}
				sdSolid.LineColor.RGBColor = savedColor;
				sdSolid.Dispose(true);
			}
			else if (Insert != null)
			{
				// The insert gets the next handle and the dimension style colour; its previous RGB
				// colour is restored after writing.
				Insert.Handle = context.MaxHandle++;
				Color savedColor2 = Insert.LineColor.RGBColor;
				Insert.LineColor.RGBColor = (Dimension as sdDimBase).DimStyle.DimLineColor.RGBColor;
				Insert.LineColor.ByColor = (Dimension as sdDimBase).DimStyle.DimLineColor.ByColor;
				Insert.WriteDxf(writer, context);
				Insert.LineColor.RGBColor = savedColor2;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RenderInsert(QuataFen.Objects.sdRender render, bool selected)
		{
			if (Insert != null)
			{
				Insert.DrawVertices(render, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DrawGlyph(QuataFen.Objects.sdRender render)
		{
			render.PushMatrix();
			render.FillPolygon(Vertices, colorComponents);
			render.PopMatrix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DrawOriented(QuataFen.Objects.sdRender render, Point3D xAxis, Point3D yAxis, Point3D position, float[] colors)
		{
			// Like DrawGlyph, but oriented by xAxis and yAxis, placed at position and coloured by
			// colors. PopMatrix restores the render transform.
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
		internal void ExpandBounds(ref Point3D max, ref Point3D min, QuataFen.Objects.sdRender render)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReleaseResources()
		{
			// The Insert is disposed as well, and later calls that use Vertices or colorComponents
			// throw.
			Vertices = null;
			colorComponents = null;
			orientation = null;
			if (Insert != null)
			{
				Insert.Dispose(true);
			}
		}
	}
	#endregion Class ArrowInsert
}
