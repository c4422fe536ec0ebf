using System.Collections.Generic;
using System.IO;
using ColorStyle;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>The images read before their image definition, by the handle of the definition.</summary>
        private Dictionary<string, List<sdImage>> PendingImages = new Dictionary<string, List<sdImage>>();

        /// <summary>The pictures of the image definitions read, by their handles.</summary>
        private Dictionary<string, sdTextureItem> Pictures = new Dictionary<string, sdTextureItem>();

        /// <summary>
        /// Reads an IMAGE: its corners from the insertion point and the vectors of one pixel along
        /// the picture's width and height, times its size in pixels. Its picture comes with the
        /// image definition it names: when that was read already the image is returned with it,
        /// otherwise it waits for the definition, which returns it, and there is none to return.
        /// </summary>
        public sdBase ReadImage(StreamReader reader)
        {
            Point3D insertion = new Point3D(0, 0, 0);
            Point3D u = new Point3D(1, 0, 0);
            Point3D v = new Point3D(0, 1, 0);
            double width = 1, height = 1;
            string definition = "";
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10": insertion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": insertion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": insertion.z = ParseDouble(ReadRawValue(reader)); break;
                    case "11": u.x = ParseDouble(ReadRawValue(reader)); break;
                    case "21": u.y = ParseDouble(ReadRawValue(reader)); break;
                    case "31": u.z = ParseDouble(ReadRawValue(reader)); break;
                    case "12": v.x = ParseDouble(ReadRawValue(reader)); break;
                    case "22": v.y = ParseDouble(ReadRawValue(reader)); break;
                    case "32": v.z = ParseDouble(ReadRawValue(reader)); break;
                    case "13": width = ParseDouble(ReadRawValue(reader)); break;
                    case "23": height = ParseDouble(ReadRawValue(reader)); break;
                    case "340": definition = ReadValue(reader); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            Point3D along = u * width;
            Point3D up = v * height;
            sdImage image = new sdImage();
            image.VertexList.Add(insertion);
            image.VertexList.Add(insertion + along);
            image.VertexList.Add(insertion + along + up);
            image.VertexList.Add(insertion + up);
            ApplyHead(image, head);
            sdTextureItem picture;
            if (Pictures.TryGetValue(definition, out picture))
            {
                image.Texture = picture;
                return image;
            }
            List<sdImage> waiting;
            if (!PendingImages.TryGetValue(definition, out waiting))
            {
                waiting = new List<sdImage>();
                PendingImages.Add(definition, waiting);
            }
            waiting.Add(image);
            return null;
        }

        /// <summary>
        /// Reads an IMAGEDEF: loads its picture file as a texture of the drawing, gives it to the
        /// images read before that name the definition's handle and returns the first of them;
        /// LoadEntities takes only one entity from a definition, so images after the first that
        /// wait for the same definition are left out. Null when no image waits for it.
        /// </summary>
        public sdBase ReadImageDef(StreamReader reader)
        {
            string handle = "";
            string fileName = "";
            EntityContext context = new EntityContext();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "5": handle = ReadValue(reader); break;
                    case "1": fileName = ReadRawValue(reader); break;
                    default:
                        if (SkipCommonGroup(code, reader, context) != 1)
                        {
                            ReadRawValue(reader);
                        }
                        break;
                }
            }
            sdTextureItem texture = DrawArea.TextureMng.Add(fileName);
            Pictures[handle] = texture;
            List<sdImage> waiting;
            if (!PendingImages.TryGetValue(handle, out waiting))
            {
                return null;
            }
            PendingImages.Remove(handle);
            waiting[0].Texture = texture;
            return waiting[0];
        }
    }
}
