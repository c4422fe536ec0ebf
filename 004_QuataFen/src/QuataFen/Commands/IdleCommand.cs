using System.Runtime.CompilerServices;
using QuataFen.Objects;
using QuataFen.Objects.Constants;

namespace QuataFen.Commands
{
    /// <summary>
    /// The tool of the document when no command runs (DrawToolType.none): the interpreter takes
    /// typed text as command names, and tools hand control back to it when they end.
    /// </summary>
    public class IdleCommand : DrawAreaTool
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(sdDrawArea doc)
        {
            base.Initialize(doc);
            doc.drawTool = DrawToolType.none;
            doc.Inter.SetCurrentCommand(this);
            doc.Inter.UpdateCommandText(" R> ", false);
        }
    }
}
