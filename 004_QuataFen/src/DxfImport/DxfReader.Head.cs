using System.IO;
using ColorStyle;
using QuataFen.Objects;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>The groups of an entity record that every reader keeps: handle, layer, line type, colour.</summary>
        private class EntityHead
        {
            internal string Label = "";
            internal string Layer = "0";
            internal string LineType = sdLineType.ByLayerName;
            internal int Color = -1;
            internal EntityContext Context = new EntityContext();
        }

        /// <summary>Reads one of the head's groups, a group that SkipEntityGroup takes, or passes over the group.</summary>
        private void ReadHeadGroup(string code, StreamReader reader, EntityHead head)
        {
            switch (code)
            {
                case "5": head.Label = ReadValue(reader); break;
                case "8": head.Layer = ReadRawValue(reader); break;
                case "6": head.LineType = ReadRawValue(reader); break;
                case "62": head.Color = ParseInt(ReadValue(reader)); break;
                default:
                    if (SkipEntityGroup(code, reader, head.Context) != 1)
                    {
                        ReadRawValue(reader);
                    }
                    break;
            }
        }

        /// <summary>The entity takes the drawing and the head's handle, layer, colour and line type.</summary>
        private void ApplyHead(sdBase entity, EntityHead head)
        {
            entity.DrawArea = DrawArea;
            entity.Label = head.Label;
            entity.LayerName = head.Layer;
            ApplyEntityColor(entity, head.Color);
            entity.LineType = DrawArea.LineTypes.Find(head.LineType);
            head.Context.ApplyColor(entity);
        }
    }
}
