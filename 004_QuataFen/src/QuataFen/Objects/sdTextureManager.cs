using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using DxfOutput;

namespace QuataFen.Objects
{
    /// <summary>The textures of a drawing, in the order they were loaded.</summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdTextureManager
    {
        private DxfWriteContext handleContext;
        private Dictionary<sdTextureItem, int> definitionHandles = new Dictionary<sdTextureItem, int>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdTextureManager()
        {
            LicenseManager.Validate(typeof(sdTextureManager));
            Items = new List<sdTextureItem>();
        }

        public List<sdTextureItem> Items { get; set; }

        /// <summary>Loads the picture file, a path relative to the working folder or full, as a new texture.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdTextureItem Add(string fileName)
        {
            sdTextureItem item = new sdTextureItem(fileName);
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Writes an image definition object for each texture, owned by the dictionary under
        /// handle dictionaryHandle: its picture file, size in pixels and the size of a pixel. dictionaryHandle is written as
        /// WriteSections writes it where it names the dictionary. Nothing when there are no textures.
        /// </summary>
        internal void WriteDefinitions(StreamWriter writer, DxfWriteContext context, int dictionaryHandle)
        {
            foreach (sdTextureItem item in Items)
            {
                context.WriteString(0, "IMAGEDEF");
                context.WriteHexValue(5, DefinitionHandle(item, context));
                context.WriteInt(330, dictionaryHandle);
                context.WriteString(100, "AcDbRasterImageDef");
                context.WriteInt(90, 0);
                context.WriteString(1, item.FileName);
                context.WriteDouble(10, item.Width);
                context.WriteDouble(20, item.Height);
                context.WriteDouble(11, 1);
                context.WriteDouble(21, 1);
                context.WriteInt(280, 1);
                context.WriteInt(281, 0);
            }
        }

        /// <summary>
        /// Writes the dictionary of the image definitions under handle dictionaryHandle, each entry the name of
        /// its picture file and the handle of its definition; nothing when there are no textures,
        /// as then WriteSections names no such dictionary. dictionaryHandle is written as WriteSections writes it
        /// where it names the dictionary.
        /// </summary>
        internal void WriteDictionary(StreamWriter writer, DxfWriteContext context, int dictionaryHandle)
        {
            if (Items.Count == 0)
            {
                return;
            }
            context.WriteString(0, "DICTIONARY");
            context.WriteInt(5, dictionaryHandle);
            context.WriteString(100, "AcDbDictionary");
            context.WriteInt(281, 1);
            foreach (sdTextureItem item in Items)
            {
                context.WriteString(3, Path.GetFileNameWithoutExtension(item.FileName));
                context.WriteHexValue(350, DefinitionHandle(item, context));
            }
        }

        /// <summary>
        /// The handle of the image definition of texture in the file context writes: the context's next
        /// handle when the texture is first asked for there, images and definitions asking alike.
        /// </summary>
        internal int DefinitionHandle(sdTextureItem texture, DxfWriteContext context)
        {
            if (handleContext != context)
            {
                handleContext = context;
                definitionHandles.Clear();
            }
            int handle;
            if (!definitionHandles.TryGetValue(texture, out handle))
            {
                handle = context.MaxHandle++;
                definitionHandles.Add(texture, handle);
            }
            return handle;
        }
    }
}
