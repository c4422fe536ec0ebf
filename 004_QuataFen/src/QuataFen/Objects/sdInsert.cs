using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using DxfOutput;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Interface;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A block placed in the drawing. The frame Frame holds the ends of the insert's X, Y and
    /// Z axes and, last, the insertion point, which is also VertexList[0]; the axes' lengths are
    /// the scale factors and MirrorSigns the mirror sign of each axis. Regen places a copy of every
    /// entity of the block with that transform; those placed entities are what is drawn and what
    /// the extents are taken from.
    /// </summary>
    public class sdInsert : sdBase, IRegenAll
    {
        public Point3D MirrorSigns;

        private List<sdBase> placedEntities = new List<sdBase>();
        private sdMatrix transform = new sdMatrix();

        public sdInsert()
        {
            MirrorSigns = new Point3D(1, 1, 1);
            Attributes = new List<sdAttribute>();
        }

        [Browsable(false)]
        public sdBlock Block { get; set; }

        /// <summary>The name of the inserted block; naming another block of the drawing inserts that one.</summary>
        [TypeConverter(typeof(BlockNameConverter))]
        public string BlockName
        {
            get { return Block == null ? "" : Block.Name; }
            set
            {
                AssignBlock(drawArea.Blocks.Find(value));
                Regen();
            }
        }

        [Browsable(false)]
        public List<sdAttribute> Attributes { get; set; }
        [Browsable(false)]
        public object TEnAJU2kq { get; set; }

        public void AssignBlock(sdBlock block)
        {
            Block = block;
        }

        public void SetBlock(sdBlock block)
        {
            AssignBlock(block);
        }

        /// <summary>
        /// Starts the frame at basePoint: unit axes, given as vectors from the base point until the
        /// caller has scaled and turned them and added the base point.
        /// </summary>
        public void InitializeOCSAxis(Point3D basePoint)
        {
            Frame = new Point3D[] { new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(0, 0, 1), basePoint };
        }

        /// <summary>
        /// Places the insert at insertionPoint with the axes of matrix, each of them scaled by the
        /// factor of scale; only the directions of the matrix's axes are used.
        /// </summary>
        public void SetTransform(Point3D insertionPoint, Point3D scale, sdMatrix matrix)
        {
            double[] factors = { scale.x, scale.y, scale.z };
            Point3D[] frame = new Point3D[4];
            for (int axis = 0; axis < 3; axis++)
            {
                Point3D direction = new Point3D(matrix.mat[0, axis], matrix.mat[1, axis], matrix.mat[2, axis]);
                direction.Normalize();
                frame[axis] = insertionPoint + direction * factors[axis];
            }
            frame[3] = insertionPoint;
            Frame = frame;
            if (vertexList.Count == 0)
                vertexList.Add(insertionPoint);
            else
                vertexList[0] = insertionPoint;
        }

        /// <summary>The transform from block to drawing coordinates.</summary>
        public sdMatrix GetMatrix()
        {
            sdMatrix matrix = new sdMatrix();
            if (Frame == null)
                return matrix;
            Point3D origin = Frame[3];
            double[] mirror = { MirrorSigns.x, MirrorSigns.y, MirrorSigns.z };
            for (int axis = 0; axis < 3; axis++)
            {
                Point3D column = sdMath.Vector(Frame[axis], origin) * mirror[axis];
                matrix.mat[0, axis] = column.x;
                matrix.mat[1, axis] = column.y;
                matrix.mat[2, axis] = column.z;
            }
            matrix.mat[0, 3] = origin.x;
            matrix.mat[1, 3] = origin.y;
            matrix.mat[2, 3] = origin.z;
            return matrix;
        }

        public void CalculateTransform()
        {
            transform = GetMatrix();
        }

        /// <summary>
        /// Places a copy of every entity of the block with the insert's transform; entities drawn
        /// by block take the insert's colour and line type.
        /// </summary>
        public void BuildEntities()
        {
            placedEntities = new List<sdBase>();
            if (Block != null)
            {
                foreach (sdBase entity in Block.Entities)
                {
                    sdBase placed = entity.Clone();
                    if (drawArea != null)
                        placed.drawArea = drawArea;
                    placed.ApplyMatrix(transform);
                    placedEntities.Add(placed);
                }
            }
            SetBlockColor(LineColor.RGBColor);
            SetBlockLineType();
        }

        /// <summary>The placed entities drawn by block are drawn in color.</summary>
        public void SetBlockColor(Color color)
        {
            foreach (sdBase placed in placedEntities)
            {
                if (placed.IsColorByBlock())
                    placed.LineColor.RGBColor = color;
            }
        }

        /// <summary>The placed entities whose line type is by block take the insert's line type.</summary>
        public void SetBlockLineType()
        {
            foreach (sdBase placed in placedEntities)
            {
                if (placed.LineType != null && placed.LineType.ByLineType == ByType.ByBlock)
                    placed.LineType = LineType;
            }
        }

        public override void Regen()
        {
            CalculateTransform();
            BuildEntities();
            base.Regen();
        }

        /// <summary>Regenerates the block's entities, then places them again.</summary>
        public override void RegenAll()
        {
            if (Block != null)
            {
                foreach (sdBase entity in Block.Entities)
                    entity.RegenAll();
            }
            Regen();
        }

        public void RefreshGeometry()
        {
            Regen();
        }

        /// <summary>Makes the insert and its placed entities part of area.</summary>
        public void SetDocument(sdDrawArea area)
        {
            drawArea = area;
            foreach (sdBase placed in placedEntities)
                placed.drawArea = area;
        }

        public void AttachToDrawArea(sdDrawArea area)
        {
            SetDocument(area);
        }

        public void SetDrawArea(sdDrawArea area)
        {
            SetDocument(area);
        }

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            points = CollectPoints(false);
        }

        internal override void GetForMakMinCalPts(ref Point3D[] Allpts)
        {
            Allpts = CollectPoints(true);
        }

        private Point3D[] CollectPoints(bool extents)
        {
            Point3DList all = new Point3DList();
            foreach (sdBase placed in placedEntities)
            {
                Point3D[] points = null;
                if (extents)
                    placed.GetForMakMinCalPts(ref points);
                else
                    placed.GetGeneratedPoints(ref points);
                if (points != null)
                    all.AddRange(points);
            }
            return all.ToArray();
        }

        /// <summary>Draws every placed entity in its own colour.</summary>
        internal override void DrawWireObj(sdRender render)
        {
            DrawOriginal(render, true);
        }

        internal override void DrawOriginal(sdRender render, bool color)
        {
            foreach (sdBase placed in placedEntities)
                placed.DrawOriginal(render, color);
        }

        /// <summary>A copy of the insert with its own placed entities and attribute list.</summary>
        public override sdBase Clone()
        {
            sdInsert copy = (sdInsert)base.Clone();
            copy.Attributes = new List<sdAttribute>(Attributes);
            copy.placedEntities = new List<sdBase>();
            copy.Regen();
            return copy;
        }

        /// <summary>
        /// After the wire buffers were rebuilt, the placed entities drawn by block take the
        /// insert's current colour and line type.
        /// </summary>
        public void ApplyByBlockProperties()
        {
            SetBlockColor(LineColor.RGBColor);
            SetBlockLineType();
        }

        /// <summary>
        /// An INSERT record: the block's name, the insertion point in the object coordinate system
        /// of the plane of the insert's X and Y axes, the scale of each axis with its mirror sign
        /// and the turn of the X axis. The attributes are not written.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Point3D origin = Frame[3];
            Point3D normal = sdCircle.FrameAxis(Frame, 2);
            Point3D insertion = sdCircle.ToOcs(origin, normal);
            WriteDxfHead(context, "INSERT");
            context.WriteString(100, "AcDbBlockReference");
            context.WriteString(2, Block != null ? Block.Name : Label ?? "");
            context.WriteCoordinates(10, insertion.x, insertion.y, insertion.z);
            context.WriteDouble(41, origin.Distance(Frame[0]) * MirrorSigns.x);
            context.WriteDouble(42, origin.Distance(Frame[1]) * MirrorSigns.y);
            context.WriteDouble(43, origin.Distance(Frame[2]) * MirrorSigns.z);
            context.WriteDouble(50, sdCircle.OcsAngle(sdCircle.FrameAxis(Frame, 0), normal));
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
        }

        /// <summary>
        /// The block's name, the mirror signs and the attributes; the block is looked up by name
        /// once the file has been read.
        /// </summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(Block != null ? Block.Name : Label ?? "");
            DrawingFile.WritePoint(writer, MirrorSigns);
            writer.Write(Attributes.Count);
            foreach (sdAttribute attribute in Attributes)
                DrawingFile.WriteEntity(writer, attribute);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            Label = reader.ReadString();
            file.AddInsert(this);
            MirrorSigns = DrawingFile.ReadPoint(reader);
            Attributes = new List<sdAttribute>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                Attributes.Add((sdAttribute)file.ReadEntity(reader));
        }

        /// <summary>The attributes read with the insert become part of its drawing and are laid out again.</summary>
        public void RegenAttributes()
        {
            foreach (sdAttribute attribute in Attributes)
            {
                attribute.drawArea = drawArea;
                attribute.Regen();
            }
            CalculateBoundingSphere();
        }

        /// <summary>Draws the placed entities, each in its own colour when color is set.</summary>
        public void DrawVertices(sdRender render, bool color)
        {
            DrawOriginal(render, color);
        }
    }
}
