using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DxfOutput;
using QuataFen.Objects;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>
        /// Writes drawArea to fileName, replacing the file: the HEADER section, then the rest of
        /// the file as WriteSections lays it out, with the drawing's images among its image objects.
        /// Handles come from one DxfWriteContext, so they are unique within the file.
        /// </summary>
        internal void SaveEntities(string fileName, sdDrawArea drawArea)
        {
            DrawArea = drawArea;
            TextureMng = drawArea.TextureMng;
            List<sdImage> images = new List<sdImage>();
            foreach (sdBase entity in drawArea.Entities)
            {
                if (entity is sdImage)
                {
                    images.Add((sdImage)entity);
                }
            }
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.Default))
            {
                DxfWriteContext context = new DxfWriteContext(writer);
                WriteHeader(writer, context);
                WriteSections(writer, context, images);
            }
        }

        /// <summary>
        /// Writes a LAYER record for each layer of the drawing, in order of name, each under the
        /// next handle: name, flags (1 frozen, 4 locked), colour number and line type.
        /// </summary>
        internal void WriteEntries(DxfWriteContext context)
        {
            List<string> names = new List<string>();
            foreach (DictionaryEntry entry in DrawArea.Layers.Layers)
            {
                names.Add(((sdLayer)entry.Value).Name);
            }
            names.Sort(System.StringComparer.Ordinal);
            foreach (string name in names)
            {
                sdLayer layer = DrawArea.Layers.Find(name);
                context.WriteString(0, "LAYER");
                context.NextHandle();
                context.WriteString(100, "AcDbSymbolTableRecord");
                context.WriteString(100, "AcDbLayerTableRecord");
                context.WriteString(2, layer.Name);
                context.WriteInt(70, (layer.Frozen ? 1 : 0) | (layer.Locked ? 4 : 0));
                context.WriteInt(62, context.GetColorIndex(layer.LineColor, DrawArea));
                context.WriteString(6, layer.LineType.Name);
            }
        }
    }
}
