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
        internal static void Write(StreamWriter writer, DxfWriteContext context, sdDrawArea drawArea)
        {
            foreach (sdBase entity in drawArea.Entities)
            {
                if (entity is sdImage)
                {
                    continue;
                }
                entity.Handle = context.MaxHandle++;
                entity.WriteDxf(writer, context);
            }
        }
    }
}
