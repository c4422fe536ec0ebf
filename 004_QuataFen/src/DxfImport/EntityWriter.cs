using System.IO;
using DxfOutput;
using QuataFen.Objects;

namespace DxfImport
{
    public static class EntityWriter
    {
        /// <summary>
        /// Writes the drawing's entities in list order, each through its own WriteDxf after taking
        /// the next handle of context as its Handle. Images are left out: WriteSections writes them
        /// with the image objects.
        /// </summary>
        internal static void Write(StreamWriter a0, DxfWriteContext a1, sdDrawArea a2)
        {
            foreach (sdBase entity in a2.Entities)
            {
                if (entity is sdImage)
                {
                    continue;
                }
                entity.Handle = a1.MaxHandle++;
                entity.WriteDxf(a0, a1);
            }
        }
    }
}
