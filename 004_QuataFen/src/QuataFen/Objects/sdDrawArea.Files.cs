using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using App.Logging;
using DxfImport;
using ModelParsing;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Adds the drawing of the file to the document, read by its extension: .dxf through the
        /// DXF reader, .3ds as one polyface mesh for each triangle mesh of the file; a .sd file,
        /// the library's own format, takes the place of the document's tables and entities.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenFile(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".dxf":
                    OpenDxf(fileName);
                    break;
                case ".3ds":
                    Open3ds(fileName);
                    break;
                case ".sd":
                    OpenSd(fileName);
                    break;
                default:
                    throw new NotSupportedException(fileName);
            }
        }

        /// <summary>
        /// Writes the document as a DXF file of the given version; only DXF 2000 is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveDxf(string fileName, DXFVersion version)
        {
            if (version != DXFVersion.ver2000)
            {
                throw new NotSupportedException(version.ToString());
            }
            new DxfReader().SaveEntities(fileName, this);
        }

        /// <summary>
        /// Writes the document as the library's own drawing file (.sd): its layers, line types,
        /// text and dimension styles, blocks and entities.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveFile(string fileName)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
            {
                DrawingFile.Write(writer, this);
            }
        }

        /// <summary>
        /// Reads the file and adds its entities. A file that ends inside a section, before the
        /// reader found the section's end, adds none, and so does a reader whose number format
        /// refuses its digits; the error log records it.
        /// </summary>
        private void OpenDxf(string fileName)
        {
            List<sdBase> entities;
            try
            {
                entities = new DxfReader().LoadEntities(fileName, this);
            }
            catch (Exception e) when (e is EndOfStreamException || e is ArgumentException)
            {
                new ErrorLogger(e);
                return;
            }
            foreach (sdBase entity in entities)
            {
                AddObject(entity);
            }
        }

        /// <summary>
        /// Reads the whole file into tables and entities of its own, then takes them in place of
        /// the document's, and the file's active layer and styles. A file that cannot be read,
        /// damaged or cut short, fails with the ExceptionDeserialize message and leaves the
        /// document as it was.
        /// </summary>
        private void OpenSd(string fileName)
        {
            DrawingFile file = new DrawingFile(this);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
            {
                try
                {
                    file.Read(reader);
                }
                catch (EndOfStreamException e)
                {
                    throw new Exception(ResString.GetResString("ExceptionDeserialize"), e);
                }
            }
            NewDocument();
            layers = file.Layers;
            lineTypes = file.LineTypes;
            textStyles = file.TextStyles;
            dimStyles = file.DimStyles;
            blocks = file.Blocks;
            currentLayer = layers.Find(file.ActiveLayer);
            currentTextStyle = textStyles.Find(file.ActiveTextStyle);
            currentDimStyle = dimStyles.Find(file.ActiveDimStyle);
            textureManager.Items.AddRange(file.Textures);
            foreach (object block in blocks.m_blocks.Values)
            {
                foreach (sdBase entity in ((sdBlock)block).Entities)
                {
                    entity.drawArea = this;
                }
            }
            foreach (sdBase entity in file.Entities)
            {
                entity.drawArea = this;
                entity.RegenAll();
                AddObject(entity);
            }
        }

        private void Open3ds(string fileName)
        {
            StudioFileReader file = new StudioFileReader(fileName);
            for (int i = 0; i < file.Vertices.Count; i++)
            {
                sdPolyface mesh = AddPolyface(file.Vertices[i]);
                foreach (Face3d face in file.Faces[i])
                {
                    mesh.AddFace(face);
                }
                mesh.ReComputeFaceAndVertexNormal();
            }
        }
    }
}
