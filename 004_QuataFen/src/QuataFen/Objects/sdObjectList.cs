using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// Values are implicit, so ver2000 is 0 and ver2004 is 1. Appending keeps stored numbers valid,
    /// but reordering does not.
    /// </summary>
    public enum DXFVersion
    {
        ver2000,
        ver2004,
    }

    #region IC3dVertexEnumerator 
    /// <summary>
    /// Supports a simple iteration over a collection of <see cref="sdVertex"/>.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public interface IC3dVertexEnumerator
    {
        sdVertex Current { get; }
        bool MoveNext();
        void Reset();
    }
    #endregion
}
