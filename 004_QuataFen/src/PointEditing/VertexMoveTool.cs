using System.Windows.Forms;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PointEditing
{
    /// <summary>
    /// This tool shifts the editing vertex.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class VertexMoveTool : UndoableAction
    {
        #region Fields (5) 

        sdBase m_vBaseObj;
        sdDrawArea m_sdDrawArea;
        Point3D m_Pt;
        Point3D original_Pt;
        int m_Id; 

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Constructs the tool to reassign the specified vertex of the object to specified
        /// location in the specified drawing area.
        /// </summary>
        /// <param name="obj">The object whose vertex to be reassigned.</param>
        /// <param name="Darea">The display window in which the operation to be 
        /// performed</param>
        /// <param name="NPt">The new location associated with the editing vertex</param>
        /// <param name="id">Id of vertex.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VertexMoveTool( sdBase obj, sdDrawArea Darea,
            Point3D NPt, int id) : base(Darea)
        {
            LicenseManager.Validate(typeof(VertexMoveTool));
            m_vBaseObj = obj;
            m_sdDrawArea = Darea;
            m_Pt = NPt;
            // The original location is read when the tool is built, so it must be built before the
            // vertex is moved, or Undo would restore the new spot.
            original_Pt = obj.GetVertex(id);
            m_Id = id;
        }
        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (4) 

        /// <summary>
	    /// Puts the vertex back to its original location.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Undo()
        {
            base.Undo();
            // The base class handles its own state first, and the vertex is moved back afterwards.
            SetVertexPosition(false);
        }

        /// <summary>
	    /// Moves the vertex to its new location again.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Redo()
        {
            base.Redo();
            SetVertexPosition(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReleaseState()
		{
			base.ReleaseState();
		}

        /// <summary>
        /// Sets the vertex to the new or to the original location and refreshes the drawing area.
        /// </summary>
        /// <param name="useNewSpot"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVertexPosition(bool useNewSpot)
        {
            if (useNewSpot)
            {
                m_vBaseObj.SetWorldVertex(m_Id, m_Pt);
            }
            else
            {
                m_vBaseObj.SetWorldVertex(m_Id, original_Pt);
            }
            // Objects that implement IRegenAll are rebuilt in full, and others use the normal
            // Regen.
            if (m_vBaseObj is QuataFen.Objects.Interface.IRegenAll)
            {
                (m_vBaseObj as QuataFen.Objects.Interface.IRegenAll).RegenAll();
            }
            else
                m_vBaseObj.Regen();

            m_sdDrawArea.Refresh();
        } 
        #endregion Methods 
    }
}
