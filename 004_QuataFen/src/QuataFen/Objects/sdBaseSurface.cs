using QuataFen.sdGeometry;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuataFen.Objects
{
    /// <summary>
    /// This class represents the base of the planer objects represented by polygons.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdBaseSurface : sdBase
    {
        #region Fields (5) 

        /// <summary>
        /// These flags hold plain values: IsSolid and IsCurved start false, and only IsVisible is
        /// set to true in the constructor.
        /// </summary>
        internal bool IsSolid;

        internal bool IsVisible;

        internal bool IsCurved;

        internal sdVertex CenterVertex;
        /// <summary>
        /// This list is made in the constructor and filled by derived shapes; Dispose expects it
        /// not to be null.
        /// </summary>
        internal VertexL VertexStore;


        #endregion Fields 

        /// <summary>
        /// The base surface adds nothing to the arrange context; shapes that need it must override
        /// this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void AddArrangeObject(Display.ArrangeContext geom)
        {
        }
        #region Properties (1) 

        /// <summary>
        /// This property returns the pointer of the vertex list.
        /// </summary>
        public VertexL Vertices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return VertexStore; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { VertexStore = value; }
        }
        #endregion Properties 

        #region Methods (10) 

        /// <summary>
        /// This method draws the polygon for printing.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawPrint(sdRender render)
        {
        }

        /// <summary>
        /// This method draws the polygon using the exclusive or operation.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawXor(sdRender render)
        {
        }

        /// <summary>
        /// This method draws the polygon for selecting the polygon.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawForSelect(sdRender render)
        {
        }

        /// <summary>
        /// This method draws the polygon on screen.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Draw(sdRender render)
        {
        }

        /// <summary>
        /// This method is called when the location of the polygon is change.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawMoveObject(sdRender render)
        {
        }

        /// <summary>
        /// This method is called when the polygon is selected.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawSelectObj(sdRender render)
        {
        }

        /// <summary>
        /// This method draws original data.
        /// </summary>
        /// <param name="render"></param>
        /// <param name="color"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawOriginal(sdRender render, bool color)
        {
        }

        /// <summary>
        /// This method draws the polygon object as a wire-frame.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawWireObj(sdRender render)
        {
        }

        /// <summary>
        /// This method release memory created.
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Dispose(bool disposing)
        {
            // The base is released first, and after that the vertices are detached and removed
            // from this list.
            base.Dispose(disposing);

            // Releases memory.
            for (int i = 0; i < this.Vertices.Count; i++)
            {
                // Each vertex is detached and its slot set to null before the list is cleared, so
                // no entry keeps a link to a released vertex.
                this.Vertices[i].Detach();
                this.Vertices[i] = null;
            }
            this.Vertices.Clear();

            // The center vertex is optional, so it is detached only when one was set.
            if (CenterVertex != null)
                CenterVertex.Detach();

            CenterVertex = null;
        }

        /// <summary>
        /// This method sets 3D-3D min point and 3D-3D max point for calculation of minimum and 
        /// maximum point of object.
        /// </summary>
        /// <param name="Allpts"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void GetForMakMinCalPts(ref Point3D[] Allpts)
        {
        }
        #endregion Methods 

        #region Constructors (1) 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdBaseSurface()
        {
            LicenseManager.Validate(typeof(sdBaseSurface));
            // The vertex list is made here so that Vertices is never null on a new surface.
            VertexStore = new VertexL();
            IsVisible = true;
        }
        #endregion Constructors 
    }
}
