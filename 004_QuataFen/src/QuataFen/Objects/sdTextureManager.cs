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
        /// handle a2: its picture file, size in pixels and the size of a pixel. a2 is written as
        /// WriteSections writes it where it names the dictionary. Nothing when there are no textures.
        /// </summary>
        internal void WriteDefinitions(StreamWriter a0, DxfWriteContext a1, int a2)
        {
            foreach (sdTextureItem item in Items)
            {
                a1.WriteString(0, "IMAGEDEF");
                a1.WriteHexValue(5, DefinitionHandle(item, a1));
                a1.WriteInt(330, a2);
                a1.WriteString(100, "AcDbRasterImageDef");
                a1.WriteInt(90, 0);
                a1.WriteString(1, item.FileName);
                a1.WriteDouble(10, item.Width);
                a1.WriteDouble(20, item.Height);
                a1.WriteDouble(11, 1);
                a1.WriteDouble(21, 1);
                a1.WriteInt(280, 1);
                a1.WriteInt(281, 0);
            }
        }

        /// <summary>
        /// Writes the dictionary of the image definitions under handle a2, each entry the name of
        /// its picture file and the handle of its definition; nothing when there are no textures,
        /// as then WriteSections names no such dictionary. a2 is written as WriteSections writes it
        /// where it names the dictionary.
        /// </summary>
        internal void WriteDictionary(StreamWriter a0, DxfWriteContext a1, int a2)
        {
            if (Items.Count == 0)
            {
                return;
            }
            a1.WriteString(0, "DICTIONARY");
            a1.WriteInt(5, a2);
            a1.WriteString(100, "AcDbDictionary");
            a1.WriteInt(281, 1);
            foreach (sdTextureItem item in Items)
            {
                a1.WriteString(3, Path.GetFileNameWithoutExtension(item.FileName));
                a1.WriteHexValue(350, DefinitionHandle(item, a1));
            }
        }

        /// <summary>
        /// The handle of the image definition of texture a0 in the file a1 writes: the context's next
        /// handle when the texture is first asked for there, images and definitions asking alike.
        /// </summary>
        internal int DefinitionHandle(sdTextureItem a0, DxfWriteContext a1)
        {
            if (handleContext != a1)
            {
                handleContext = a1;
                definitionHandles.Clear();
            }
            int handle;
            if (!definitionHandles.TryGetValue(a0, out handle))
            {
                handle = a1.MaxHandle++;
                definitionHandles.Add(a0, handle);
            }
            return handle;
        }
    }
}
