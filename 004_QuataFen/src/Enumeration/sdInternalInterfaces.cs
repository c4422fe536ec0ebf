/*
 * Internal contracts for element, polygon and vertex containers, and for objects that draw
 * themselves through sdRender. The collection interfaces follow the shape of the non-generic
 * ICollection and IList but are typed, so members come back as Element or Polygon without casts.
 * Each list interface extends its collection interface. Each GetEnumerator returns a typed
 * enumerator whose MoveNext must be called before Current is read. Record is the only concrete
 * type here.
 */
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace Enumeration
{
    /// <summary>
    /// IEntityCollection.GetEnumerator returns this type, which has Current and MoveNext, so a
    /// foreach over an IEntityCollection compiles without IEnumerable.
    /// </summary>
    internal interface IEntityEnumerator
    {
        Element Current { get; }
        bool MoveNext();
        void Reset();
    }
}

namespace Collections
{
    internal interface IEntityCollection
    {
        int Count { get; }
        bool IsSynchronized { get; }
        object SyncRoot { get; }
        void CopyTo(Element[] array, int arrayIndex);
        Enumeration.IEntityEnumerator GetEnumerator();
    }
}

namespace Lists
{
    internal interface IEntityList : Collections.IEntityCollection
    {
        bool IsFixedSize { get; }
        bool IsReadOnly { get; }
        Element this[int index] { get; set; }
        int Add(Element value);
        void Clear();
        bool Contains(Element value);
        int IndexOf(Element value);
        void Insert(int index, Element value);
        void Remove(Element value);
        void RemoveAt(int index);
    }
}

namespace Rendering
{
    internal interface GripBase
    {
        void Draw(sdRender render, Point3D position);
    }
}

namespace Shading
{
    internal interface IShadingOptions
    {
        bool ShadedOn { get; set; }
        bool GouroundOn { get; set; }
        bool WireFrameOn { get; set; }
    }
}

namespace VertexCollections
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    internal interface IVertexCollection
    {
        int Count { get; }
        bool IsSynchronized { get; }
        object SyncRoot { get; }
        void CopyTo(sdVertex[] array, int arrayIndex);
        IC3dVertexEnumerator GetEnumerator();
    }
}

namespace Records
{
    /// <summary>
    /// Record is a struct, so copying one copies the Label and Payload references and both copies
    /// share one byte array; a default Record has Kind 0 and a null Label and Payload.
    /// </summary>
    internal struct Record
    {
        public ushort Kind;
        public string Label;
        public byte[] Payload;
    }
}

namespace PolygonCollections
{
    internal interface IPolygonCollection
    {
        int Count { get; }
        bool IsSynchronized { get; }
        object SyncRoot { get; }
        void CopyTo(Polygon[] array, int arrayIndex);
        IPolygonEnumerator GetEnumerator();
    }
}

namespace PolygonLists
{
    internal interface IPolygonList : PolygonCollections.IPolygonCollection
    {
        bool IsFixedSize { get; }
        bool IsReadOnly { get; }
        Polygon this[int index] { get; set; }
        int Add(Polygon value);
        void Clear();
        bool Contains(Polygon value);
        int IndexOf(Polygon value);
        void Insert(int index, Polygon value);
        void Remove(Polygon value);
        void RemoveAt(int index);
    }
}

namespace SurfaceShading
{
    /// <summary>
    /// ShadedObject and GouraudObject both declare DrawShadedObj with the same signature, so a
    /// class that implements both can satisfy each with one public method.
    /// </summary>
    internal interface ShadedObject
    {
        void DrawShadedObj(sdRender render);
        void ReComputeFaceAndVertexNormal();
    }
}

namespace RenderEffects
{
    internal interface GouraudObject
    {
        void DrawWireEx(sdRender render);
        bool DrawPolyfaceFast(sdRender render);
        void DrawGouroundObj(sdRender render);
        void DrawShadedObj(sdRender render);
        void DrawReflection(sdRender render);
        void DrawShadow(sdRender render);
        void DrawShadowStencil(sdRender render);
    }
}
