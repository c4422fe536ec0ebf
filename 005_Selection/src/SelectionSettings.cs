using QuataFen.Objects.Constants;

namespace Selection
{
    /// <summary>
    /// The settings that 005's property grid edits: how a window selects and whether the
    /// selection is filtered.
    /// </summary>
    public class SelectionSettings
    {
        public SelectionMode CurSelMode { get; set; }

        public bool Filter { get; set; }
    }
}
