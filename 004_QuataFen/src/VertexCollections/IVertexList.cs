/*
 * Internal list contract for sdVertex items, extending IVertexCollection with indexed get and set,
 * insertion, removal, lookup, and flags for fixed-size or read-only lists.
 */
using System.ComponentModel;

namespace VertexCollections
{
    /// <summary>
    /// Keeps the interface out of IntelliSense completion lists in editors that honor this
    /// attribute.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal interface IVertexList : IVertexCollection
    {
        bool IsFixedSize { get; }

        bool IsReadOnly { get; }

        QuataFen.Objects.sdVertex this[int index] { get; set; }

        int Add(QuataFen.Objects.sdVertex vertex);

        void Clear();

        bool Contains(QuataFen.Objects.sdVertex vertex);

        int IndexOf(QuataFen.Objects.sdVertex vertex);

        void Insert(int index, QuataFen.Objects.sdVertex vertex);

        void Remove(QuataFen.Objects.sdVertex vertex);

        void RemoveAt(int index);
    }
}
