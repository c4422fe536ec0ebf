using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using QuataFen.Objects.Collections;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// The library's own drawing file (.sd): its version, then the layers, line types, text and
    /// dimension styles, the names of the active layer, text style and dimension style, the block
    /// definitions and the entities. Each table entry, block and entity writes itself
    /// (WriteBinary) after a version of its own; an entity is led by the number of its kind.
    /// Reading fills tables and lists of this file's own: the drawing it is read for is not
    /// touched until the whole file has been read.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class DrawingFile
    {
        /// <summary>The entity kinds, by the number the file gives each.</summary>
        private static readonly Type[] Kinds =
        {
            typeof(sdBase), typeof(sdLine), typeof(sdCircle), typeof(sdArc), typeof(sdEllipse), typeof(sdRay),
            typeof(sdConstructionLine), typeof(sdPoint), typeof(sdPolyline), typeof(sdLwPolyline), typeof(sdSolid),
            typeof(sd3DFace), typeof(sdText), typeof(sdMText), typeof(sdAttribute), typeof(sdPolyhatch), typeof(sdImage),
            typeof(sdPolyface), typeof(sdInsert), typeof(sdDimRotated), typeof(sdDimAngular), typeof(sdLeader),
            typeof(sdMline), typeof(sd3dSolid),
        };

        private readonly sdDrawArea drawArea;
        private readonly List<sdInsert> inserts = new List<sdInsert>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DrawingFile(sdDrawArea drawArea)
        {
            LicenseManager.Validate(typeof(DrawingFile));
            this.drawArea = drawArea;
            Layers = new sdLayers(drawArea);
            LineTypes = new sdLineTypes(drawArea);
            TextStyles = new sdTextStyles(drawArea);
            DimStyles = new sdDimStyles(drawArea);
            Blocks = new sdBlocks(drawArea);
            Entities = new List<sdBase>();
            Textures = new List<sdTextureItem>();
        }

        internal sdLayers Layers { get; private set; }
        internal sdLineTypes LineTypes { get; private set; }
        internal sdTextStyles TextStyles { get; private set; }
        internal sdDimStyles DimStyles { get; private set; }
        internal sdBlocks Blocks { get; private set; }
        internal List<sdBase> Entities { get; private set; }

        /// <summary>The pictures the images of the file were loaded with.</summary>
        internal List<sdTextureItem> Textures { get; private set; }

        internal string ActiveLayer { get; private set; }
        internal string ActiveTextStyle { get; private set; }
        internal string ActiveDimStyle { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Write(BinaryWriter writer, sdDrawArea drawArea)
        {
            writer.Write((short)1);
            List<sdLayer> layers = new List<sdLayer>();
            foreach (object layer in drawArea.Layers.Layers.Values)
                layers.Add((sdLayer)layer);
            layers.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
            writer.Write(layers.Count);
            foreach (sdLayer layer in layers)
                layer.WriteBinary(writer);
            writer.Write(drawArea.LineTypes.LineTypeList.Count);
            foreach (sdLineType lineType in drawArea.LineTypes.LineTypeList)
                lineType.WriteBinary(writer);
            writer.Write(drawArea.TextStyles.FontStyles.Count);
            foreach (sdTextStyle style in drawArea.TextStyles.FontStyles)
                style.WriteBinary(writer);
            writer.Write(drawArea.DimStyles.DimStyleList.Count);
            foreach (sdDimStyle style in drawArea.DimStyles.DimStyleList)
                style.WriteBinary(writer);
            writer.Write(drawArea.ActiveLayerStr);
            writer.Write(drawArea.ActiveTextStyle.Style);
            writer.Write(drawArea.ActiveDimStyle.Name);
            writer.Write(drawArea.Blocks.m_blocks.Count);
            foreach (object block in drawArea.Blocks.m_blocks.Values)
                ((sdBlock)block).WriteBinary(writer);
            writer.Write(drawArea.Entities.Count);
            foreach (sdBase entity in drawArea.Entities)
                WriteEntity(writer, entity);
        }

        /// <summary>
        /// Reads a whole file into this file's tables and lists; inserts find their blocks once
        /// every block is read. A version or kind the library does not know fails as the
        /// entities' own readers fail, with the ExceptionDeserialize message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Read(BinaryReader reader)
        {
            ReadVersion(reader);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                sdLayer layer = new sdLayer("", Layers);
                layer.ReadBinary(reader);
                Layers.Layers[layer.Name] = layer;
            }
            LineTypes.LineTypeList.Clear();
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                sdLineType lineType = new sdLineType();
                lineType.ReadBinary(reader);
                LineTypes.LineTypeList.Add(lineType);
            }
            TextStyles.FontStyles.Clear();
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                sdTextStyle style = new sdTextStyle();
                style.ReadBinary(reader);
                TextStyles.FontStyles.Add(style);
            }
            DimStyles.DimStyleList.Clear();
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                sdDimStyle style = new sdDimStyle(drawArea);
                style.ReadBinary(reader);
                DimStyles.DimStyleList.Add(style);
            }
            ActiveLayer = reader.ReadString();
            ActiveTextStyle = reader.ReadString();
            ActiveDimStyle = reader.ReadString();
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                sdBlock block = new sdBlock();
                block.ReadBinary(reader, this);
                Blocks.Add(block);
            }
            count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                Entities.Add(ReadEntity(reader));
            foreach (sdInsert insert in inserts)
                insert.AssignBlock(Blocks.Find(insert.Label));
            // The active layer and styles are entries of the tables the file holds.
            if (Layers.Find(ActiveLayer) == null || TextStyles.Find(ActiveTextStyle) == null || DimStyles.Find(ActiveDimStyle) == null)
                throw new Exception(ResString.GetResString("ExceptionDeserialize"));
        }

        /// <summary>The number of the entity's kind, then the entity.</summary>
        internal static void WriteEntity(BinaryWriter writer, sdBase entity)
        {
            int kind = Array.IndexOf(Kinds, entity.GetType());
            if (kind < 0)
                throw new NotSupportedException(entity.GetType().Name);
            writer.Write((short)kind);
            entity.WriteBinary(writer);
        }

        internal sdBase ReadEntity(BinaryReader reader)
        {
            int kind = reader.ReadInt16();
            if (kind < 0 || kind >= Kinds.Length)
                throw new Exception(ResString.GetResString("ExceptionDeserialize"));
            sdBase entity = (sdBase)Activator.CreateInstance(Kinds[kind]);
            entity.ReadBinary(reader, this);
            return entity;
        }

        /// <summary>An insert read before its block: it is given the block named by its Label at the end.</summary>
        internal void AddInsert(sdInsert insert)
        {
            inserts.Add(insert);
        }

        /// <summary>The drawing's multiline style of that name; multiline styles are not part of the file.</summary>
        internal sdMLineStyle FindMlineStyle(string name)
        {
            return drawArea.multiLineStyles.Find(name);
        }

        /// <summary>The picture of the file, loaded once however many images show it.</summary>
        internal sdTextureItem FindTexture(string fileName)
        {
            foreach (sdTextureItem texture in drawArea.TextureMng.Items)
                if (texture.FileName == fileName)
                    return texture;
            foreach (sdTextureItem texture in Textures)
                if (texture.FileName == fileName)
                    return texture;
            sdTextureItem item = new sdTextureItem(fileName);
            Textures.Add(item);
            return item;
        }

        /// <summary>Reads the version of a part; only version 1 is known.</summary>
        internal static void ReadVersion(BinaryReader reader)
        {
            if (reader.ReadInt16() != 1)
                throw new Exception(ResString.GetResString("ExceptionDeserialize"));
        }

        /// <summary>The number of points, -1 for none, then each point.</summary>
        internal static void WritePoints(BinaryWriter writer, Point3D[] points)
        {
            if (points == null)
            {
                writer.Write(-1);
                return;
            }
            writer.Write(points.Length);
            foreach (Point3D point in points)
                WritePoint(writer, point);
        }

        internal static Point3D[] ReadPoints(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            if (count < 0)
                return null;
            List<Point3D> points = new List<Point3D>();
            for (int i = 0; i < count; i++)
                points.Add(ReadPoint(reader));
            return points.ToArray();
        }

        internal static void WritePoint(BinaryWriter writer, Point3D point)
        {
            writer.Write(point.x);
            writer.Write(point.y);
            writer.Write(point.z);
        }

        internal static Point3D ReadPoint(BinaryReader reader)
        {
            return new Point3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
        }
    }
}
