namespace QuataFen.sdGeometry
{
    #region IPoint2DEnumerator 

    /// <summary>
    /// Supports a simple iteration over a collection of <see cref="Point2D"/>.
    /// <para>You can find example of this interface in <see cref="IPoint2DCollection"/>
    /// </para>
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public interface IPoint2DEnumerator
    {
        /// <summary>
        /// Gets the current element in the collection.
        /// </summary>
        /// <returns>The current element in the collection.</returns>
        Point2D Current { get; }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        bool MoveNext();
        void Reset();
    }
    #endregion

    /// <summary>
    /// EditorBrowsable Never only hides the type from IntelliSense, and it stays public and usable.
    /// The members mirror System.Collections.ICollection, typed to Point2D.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public interface IPoint2DCollection
    {
        int Count { get; }
        bool IsSynchronized { get; }
        object SyncRoot { get; }
        void CopyTo(Point2D[] array, int arrayIndex);
        IPoint2DEnumerator GetEnumerator();
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public interface IPoint2DList : IPoint2DCollection
    {
        bool IsFixedSize { get; }
        bool IsReadOnly { get; }
        Point2D this[int index] { get; set; }
        int Add(Point2D value);
        void Clear();
        bool Contains(Point2D value);
        int IndexOf(Point2D value);
        void Insert(int index, Point2D value);
        void Remove(Point2D value);
        void RemoveAt(int index);
    }

    public interface IPolygonEnumerator
    {
        Polygon Current { get; }
        bool MoveNext();
        void Reset();
    }

    /// <summary>
    /// There are three outcomes, so a containment check must decide how to treat TOUCH. Testing
    /// only for IN, or only for OUT, puts TOUCH on the other side.
    /// </summary>
    public enum PolygonContainSts
    {
        IN,
        OUT,
        TOUCH,
    }
}
