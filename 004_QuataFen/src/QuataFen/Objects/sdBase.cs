using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Runtime.CompilerServices;
using Display;
using DxfOutput;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// The base of every drawing entity. VertexList holds the points that define the entity;
    /// Regen builds from them the points it is drawn from (GetGeneratedPoints), which is also
    /// what its extents and bounding sphere are computed from. Moving, rotating and other
    /// transforms go through ApplyMatrix.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdBase
    {
        internal sdDrawArea drawArea;
        internal sdLayer layer;
        internal string layerName = "0";
        internal Point3DList vertexList = new Point3DList();
        internal Point3D boundingCenter;
        internal double boundingRadius;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdBase()
        {
            LicenseManager.Validate(typeof(sdBase));
            LineColor = new sdColor();
            LineTypeScale = 1.0;
            PenWidth = 1;
        }

        #region Owner, layer and style

        [Browsable(false)]
        public sdDrawArea Document
        {
            get { return drawArea; }
            set { drawArea = value; }
        }

        [Browsable(false)]
        public sdDrawArea DrawArea
        {
            get { return drawArea; }
            set { drawArea = value; }
        }

        [Browsable(false)]
        public sdDrawArea OwnerArea
        {
            get { return drawArea; }
            set { drawArea = value; }
        }

        /// <summary>
        /// The layer is looked up by name in the owning drawing; a name the drawing lacks is added
        /// to its layers.
        /// </summary>
        [TypeConverter(typeof(LayerNameConverter))]
        public string LayerName
        {
            get { return layerName; }
            set
            {
                layerName = value;
                layer = drawArea == null ? null : drawArea.Layers.Find(value) ?? drawArea.Layers.Add(value);
            }
        }

        [Browsable(false)]
        public sdLayer OwnerLayer
        {
            get
            {
                if (layer == null && drawArea != null)
                    layer = drawArea.Layers.Find(layerName);
                return layer;
            }
            set
            {
                layer = value;
                layerName = value.Name;
            }
        }

        [Browsable(false)]
        public sdLayer Layer
        {
            get { return OwnerLayer; }
            set { OwnerLayer = value; }
        }

        [Editor(typeof(ColorEditors.ColorPickerEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ColorNameConverter))]
        public sdColor LineColor { get; set; }

        [Editor(typeof(LineTypeEditors.LineTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyValueConverter))]
        public sdLineType LineType { get; set; }

        [Browsable(false)]
        public sdLineType EntityLineType
        {
            get { return LineType; }
            set { LineType = value; }
        }

        public double LineTypeScale { get; set; }
        public int PenWidth { get; set; }
        public bool Frozen { get; set; }
        public bool IsSelect { get; set; }
        public bool Closed { get; set; }
        public int Handle { get; set; }
        public string Label { get; set; }
        [Browsable(false)]
        public sdBase SourceObject { get; set; }
        [Browsable(false)]
        public object PatternStartPoints { get; set; }
        [Browsable(false)]
        public object PatternEndPoints { get; set; }
        [Browsable(false)]
        public object DashPattern { get; set; }

        /// <summary>The entity's own frame: origin and the ends of its X, Y and Z axes.</summary>
        [Browsable(false)]
        public Point3D[] Frame { get; set; }

        /// <summary>True when the entity takes its colour from the block it is inserted with.</summary>
        public bool IsColorByBlock()
        {
            return LineColor.ByColor == ByType.ByBlock;
        }

        #endregion

        #region Vertices and geometry

        [Browsable(false)]
        public Point3DList VertexList
        {
            get { return vertexList; }
            set { vertexList = value; }
        }

        public void AddVertex(Point3D point)
        {
            vertexList.Add(point);
            Regen();
        }

        public Point3D GetVertex(int index)
        {
            return vertexList[index];
        }

        public Point3D GetFirstPoint()
        {
            return vertexList[0];
        }

        public void SetWorldVertex(int index, Point3D point)
        {
            if (index == vertexList.Count)
                vertexList.Add(point);
            else
                vertexList[index] = point;
            Regen();
        }

        public void SetWindowVertex(int index, Point2D point)
        {
            SetWorldVertex(index, drawArea.GetMapPoint(point));
        }

        /// <summary>
        /// Rebuilds what the entity is drawn from after its defining points or settings changed;
        /// entities whose drawing is their vertex list have nothing more to build.
        /// </summary>
        public virtual void Regen()
        {
            CalculateBoundingSphere();
        }

        /// <summary>Regenerates the entity and everything it is made of.</summary>
        public virtual void RegenAll()
        {
            Regen();
        }

        public void Update(bool regenerate)
        {
            if (regenerate)
                RegenAll();
            if (drawArea != null)
                drawArea.RefreshScene();
        }

        /// <summary>The points the entity is drawn from, in world coordinates.</summary>
        public virtual void GetGeneratedPoints(ref Point3D[] points)
        {
            points = vertexList.ToArray();
        }

        /// <summary>Transforms the defining points and the frame, then regenerates.</summary>
        public virtual void ApplyMatrix(sdMatrix matrix)
        {
            matrix.TransFormPts(vertexList._array, vertexList.Count);
            if (Frame != null)
                matrix.TransFormPts(Frame, Frame.Length);
            Regen();
        }

        public void Move(Point3D offset)
        {
            sdMatrix matrix = new sdMatrix();
            matrix.Translate(offset.X, offset.Y, offset.Z);
            ApplyMatrix(matrix);
        }

        public void Rotate(Point3D axisStart, Point3D axisEnd, double angle)
        {
            sdMatrix matrix = new sdMatrix();
            matrix.Rotate(axisStart, axisEnd, angle);
            ApplyMatrix(matrix);
        }

        #endregion

        #region Extents

        /// <summary>The points the extents of the entity are taken from.</summary>
        internal virtual void GetForMakMinCalPts(ref Point3D[] Allpts)
        {
            GetGeneratedPoints(ref Allpts);
        }

        public void CalculateBoundingSphere()
        {
            Point3D[] points = null;
            GetForMakMinCalPts(ref points);
            if (points == null || points.Length == 0)
            {
                boundingRadius = 0;
                return;
            }
            Point3D min = points[0], max = points[0];
            for (int i = 1; i < points.Length; i++)
            {
                min = new Point3D(Math.Min(min.x, points[i].x), Math.Min(min.y, points[i].y), Math.Min(min.z, points[i].z));
                max = new Point3D(Math.Max(max.x, points[i].x), Math.Max(max.y, points[i].y), Math.Max(max.z, points[i].z));
            }
            boundingCenter = min.midPoint(max);
            boundingRadius = boundingCenter.Distance(max);
        }

        public void PreCalculateBoundingSphere(sdRender render, int pass)
        {
            CalculateBoundingSphere();
        }

        public bool InFrustum(sdRender render)
        {
            return render.frustumCuller.IntersectsSphere(boundingCenter.x, boundingCenter.y, boundingCenter.z, boundingRadius);
        }

        /// <summary>
        /// The bounding sphere of the entity placed by matrix: centre, radius, and the radius
        /// before scaling.
        /// </summary>
        public void CalculateBoundingSphereMatrix(ref Point3D center, ref double radius, ref double localRadius, sdMatrix matrix)
        {
            CalculateBoundingSphere();
            localRadius = boundingRadius;
            Point3D[] ends = { boundingCenter, new Point3D(boundingCenter.x + boundingRadius, boundingCenter.y, boundingCenter.z) };
            matrix.TransFormPts(ends, 2);
            center = ends[0];
            radius = ends[0].Distance(ends[1]);
        }

        #endregion

        #region Drawing

        /// <summary>Puts the entity in the arrange list it is drawn from: plain wires by default.</summary>
        internal virtual void AddArrangeObject(ArrangeContext geom)
        {
            geom.Wires.Add(this);
        }

        /// <summary>Draws the generated points as one polyline, closed when the entity is.</summary>
        internal virtual void DrawWireObj(sdRender render)
        {
            Point3D[] points = null;
            GetGeneratedPoints(ref points);
            render.DrawPolyline(new Point3DList(points), Closed);
        }

        internal virtual void Draw(sdRender render)
        {
            DrawWireObj(render);
        }

        internal virtual void DrawForSelect(sdRender render)
        {
            DrawWireObj(render);
        }

        internal virtual void DrawMoveObject(sdRender render)
        {
            DrawWireObj(render);
        }

        internal virtual void DrawOriginal(sdRender render, bool color)
        {
            if (color)
                render.SetLineColor(LineColor.Components);
            DrawWireObj(render);
        }

        internal virtual void DrawPrint(sdRender render)
        {
            DrawWireObj(render);
        }

        /// <summary>The entity as a selected one, in its own colour.</summary>
        internal virtual void DrawSelectObj(sdRender render)
        {
            render.SetLineColor(LineColor.Components);
            DrawWireObj(render);
        }

        internal virtual void DrawXor(sdRender render)
        {
            DrawWireObj(render);
        }

        #endregion

        #region Copy and release

        /// <summary>A copy with its own vertices, frame and colour, owned by the same drawing.</summary>
        public virtual sdBase Clone()
        {
            sdBase copy = (sdBase)MemberwiseClone();
            copy.vertexList = new Point3DList(vertexList.ToArray());
            if (Frame != null)
                copy.Frame = (Point3D[])Frame.Clone();
            copy.LineColor = new sdColor();
            copy.LineColor.ByColor = LineColor.ByColor;
            copy.LineColor.ColorIndex = LineColor.ColorIndex;
            copy.LineColor.RGBColor = LineColor.RGBColor;
            return copy;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        internal virtual void Dispose(bool disposing)
        {
            vertexList.Clear();
            drawArea = null;
        }

        #endregion


        #region Wire buffers

        /// <summary>
        /// Adds the vertices the entity takes in a wire buffer: two per segment of its generated
        /// points, none when its line type has a dash pattern.
        /// </summary>
        public void CalExtendedVertexNum(ref int count)
        {
            Point3D[] points = WirePoints();
            if (points != null)
                count += 2 * WireSegments(points);
        }

        public void AddWireLine(float[] positions, float[] colors, ref int offset, ref int count)
        {
            AddWireLine(positions, colors, ref offset, ref count, null);
        }

        /// <summary>
        /// Writes each segment as two xyz vertices placed by matrix, with the line colour at the
        /// same offsets; offset advances by floats, count by vertices.
        /// </summary>
        public void AddWireLine(float[] positions, float[] colors, ref int offset, ref int count, sdMatrix matrix)
        {
            Point3D[] points = WirePoints();
            if (points == null)
                return;
            points = (Point3D[])points.Clone();
            if (matrix != null)
                matrix.TransFormPts(points);
            int segments = WireSegments(points);
            for (int i = 0; i < segments; i++)
            {
                Point3D a = points[i];
                Point3D b = points[(i + 1) % points.Length];
                positions[offset] = (float)a.x;
                positions[offset + 1] = (float)a.y;
                positions[offset + 2] = (float)a.z;
                positions[offset + 3] = (float)b.x;
                positions[offset + 4] = (float)b.y;
                positions[offset + 5] = (float)b.z;
                Array.Copy(LineColor.Components, 0, colors, offset, 3);
                Array.Copy(LineColor.Components, 0, colors, offset + 3, 3);
                offset += 6;
            }
            count += 2 * segments;
        }

        private Point3D[] WirePoints()
        {
            if (LineType != null && LineType.DashPattern != null)
                return null;
            Point3D[] points = null;
            GetGeneratedPoints(ref points);
            if (points == null || points.Length < 2)
                return null;
            return points;
        }

        private int WireSegments(Point3D[] points)
        {
            return Closed ? points.Length : points.Length - 1;
        }

        /// <summary>
        /// The dashes of the generated points under pattern (segment lengths, dashes positive,
        /// gaps negative, dots 0) drawn at scale.
        /// </summary>
        public void GeneratePatternPointsHoldObj(ref Point3D[] starts, ref Point3D[] ends, object pattern, double scale)
        {
            double[] dashes = (double[])((double[])pattern).Clone();
            for (int i = 0; i < dashes.Length; i++)
                dashes[i] *= scale;
            Point3D[] points = null;
            GetGeneratedPoints(ref points);
            Point3DList startList = new Point3DList();
            Point3DList endList = new Point3DList();
            if (points != null && points.Length > 1)
                sdMath.ApplyDashPattern(dashes, points, Closed, startList, endList);
            starts = startList.ToArray();
            ends = endList.ToArray();
        }

        #endregion

        #region Files

        /// <summary>
        /// Writes the entity as one DXF record: its name under group 0, then Handle under group 5,
        /// which the caller has set from the context, then its own groups. Each kind of entity
        /// writes its own record; an entity drawn as the polyline through its vertices is written
        /// as a 3D POLYLINE with a VERTEX record for each of them and its SEQEND, these under the
        /// context's next handles.
        /// </summary>
        internal virtual void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "POLYLINE");
            context.WriteString(100, "AcDb3dPolyline");
            context.WriteInt(66, 1);
            context.WriteCoordinates(10, 0, 0, 0);
            context.WriteInt(70, 8 | (Closed ? 1 : 0));
            for (int i = 0; i < vertexList.Count; i++)
            {
                context.WriteString(0, "VERTEX");
                context.NextHandle();
                context.WriteString(100, "AcDbEntity");
                context.WriteString(8, layerName);
                context.WriteString(100, "AcDbVertex");
                context.WriteString(100, "AcDb3dPolylineVertex");
                context.WriteCoordinates(10, vertexList[i].x, vertexList[i].y, vertexList[i].z);
                context.WriteInt(70, 32);
            }
            WriteDxfEnd(context);
        }

        /// <summary>
        /// The groups every entity record starts with: name, handle, layer, line type and colour
        /// number, and the true colour when the entity's own colour is not one of the palette.
        /// </summary>
        internal void WriteDxfHead(DxfWriteContext context, string name)
        {
            context.WriteString(0, name);
            context.WriteHexValue(5, Handle);
            context.WriteString(100, "AcDbEntity");
            context.WriteString(8, layerName);
            if (LineType != null)
                context.WriteString(6, LineType.Name);
            int index = context.GetColorIndex(LineColor, drawArea);
            context.WriteInt(62, index);
            if (LineColor.ByColor == ByType.ByOwn && sdColor.Palette[index].ToArgb() != LineColor.RGBColor.ToArgb())
                context.WriteInt(420, LineColor.RGBColor.ToArgb() & 0xFFFFFF);
        }

        /// <summary>The SEQEND record that closes the VERTEX records following a POLYLINE.</summary>
        internal void WriteDxfEnd(DxfWriteContext context)
        {
            context.WriteString(0, "SEQEND");
            context.NextHandle();
            context.WriteString(100, "AcDbEntity");
            context.WriteString(8, layerName);
        }

        /// <summary>
        /// Writes what every entity has, after the version of this part: layer, colour, line type
        /// and its scale, pen width, frozen and closed, the vertices and the frame. Each kind of
        /// entity then writes its own part.
        /// </summary>
        internal virtual void WriteBinary(BinaryWriter writer)
        {
            writer.Write((short)1);
            writer.Write(layerName);
            LineColor.WriteBinary(writer);
            writer.Write(LineType != null);
            if (LineType != null)
                LineType.WriteBinary(writer);
            writer.Write(LineTypeScale);
            writer.Write(PenWidth);
            writer.Write(Frozen);
            writer.Write(Closed);
            DrawingFile.WritePoints(writer, vertexList.ToArray());
            DrawingFile.WritePoints(writer, Frame);
        }

        /// <summary>
        /// Reads what WriteBinary wrote. The entity belongs to no drawing yet: the layer is only
        /// named, and is looked up once the entity is part of one.
        /// </summary>
        internal virtual void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            DrawingFile.ReadVersion(reader);
            layerName = reader.ReadString();
            layer = null;
            LineColor = new sdColor();
            LineColor.ReadBinary(reader);
            LineType = null;
            if (reader.ReadBoolean())
            {
                LineType = new sdLineType();
                LineType.ReadBinary(reader);
            }
            LineTypeScale = reader.ReadDouble();
            PenWidth = reader.ReadInt32();
            Frozen = reader.ReadBoolean();
            Closed = reader.ReadBoolean();
            vertexList = new Point3DList(DrawingFile.ReadPoints(reader) ?? new Point3D[0]);
            Frame = DrawingFile.ReadPoints(reader);
        }

        #endregion
    }
}
