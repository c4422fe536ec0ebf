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
        /// DXF reader, .3ds as one polyface mesh for each triangle mesh of the file, .sd as the
        /// library's own format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenFile(string a0)
        {
            switch (Path.GetExtension(a0).ToLowerInvariant())
            {
                case ".dxf":
                    OpenDxf(a0);
                    break;
                case ".3ds":
                    Open3ds(a0);
                    break;
                case ".sd":
                    throw new NotImplementedException();
                default:
                    throw new NotSupportedException(a0);
            }
        }

        /// <summary>
        /// Writes the document as a DXF file of the given version; only DXF 2000 is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveDxf(string a0, DXFVersion a1)
        {
            if (a1 != DXFVersion.ver2000)
            {
                throw new NotSupportedException(a1.ToString());
            }
            new DxfReader().SaveEntities(a0, this);
        }

        public void SaveFile(string a0) { throw new NotImplementedException(); }

        /// <summary>
        /// Reads the file and adds its entities. A file that ends inside a section, before the
        /// reader found the section's end, adds none; the error log records it.
        /// </summary>
        private void OpenDxf(string fileName)
        {
            List<sdBase> entities;
            try
            {
                entities = new DxfReader().LoadEntities(fileName, this);
            }
            catch (EndOfStreamException e)
            {
                new ErrorLogger(e);
                return;
            }
            foreach (sdBase entity in entities)
            {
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
