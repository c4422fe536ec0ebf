using QuataFen.sdGeometry;
using System.Collections.Generic;
using QuataFen.Objects;

namespace QuataFen.Objects.Interface
{
    public interface IDimExtension
    {
        QuataFen.Objects.Misc.sdColor ExtLineColor { get; set; }

    }
    #region IChamfer
    public interface IChamfer
    {
        /// <summary>
        /// The other object must itself implement IChamfer, so only chamfer-capable objects can be
        /// paired.
        /// </summary>
        void Chamfer(IChamfer pObj, Point3DList pickList);
    }
    #endregion

    #region IFillet
    public interface IFillet
    {
        /// <summary>
        /// As with Chamfer, the partner object has to implement IFillet too.
        /// </summary>
        void Fillet(IFillet pObj, double radius);
    }
   
    #endregion

    #region IOffset 
    public interface IOffset
    {
        bool Offset(double dist, Point3D pos, List<sdBase> objList);

    }
    #endregion

    #region ITrim
    public interface ITrim
    {
        List<sdBase> Trim(Point3DList pList, Point3D pt);
    }
    #endregion

    public interface IDimension
    {
        void SetDimStyle(sdDimStyle ds);

        
    }

    #region IPlanarEntity
    public interface IPlanarEntity
    {
        QuataFen.sdGeometry.Point3D Centroid { get; }

       
    }
    #endregion

    #region IDynamicVertex
    public interface IDynamicVertex
    {
        void GenEndPoint(); //当绘制图形的过程中，图形起点会改变，确保当前输入的起点总是图形的起点
    }
    #endregion

    #region IExtendableLine
    public interface IExtendableLine
    {
        /// <summary>
        /// AppendVertex will call this function if the object type is IExtendableLine 
        /// The object type limited to line,lwPolyline,Ray, etc
        /// These object can extend a vertex according to the last two vertex
        /// and move the pt along the line,Ray until no intersection.
        /// </summary>
        /// <param name="pt">the point being clicked</param>
        /// <param name="disp">it is the Displacement from extendedpt to pt</param>
        /// <returns>
        /// 0:NOT extended, disp is not changed
        /// 1:extend from the second last point
        /// 4:extend from fit line
        /// </returns>
        int UpdateExtendLine(Point3D pt, ref Point3D disp);

    }
    #endregion

    #region RegenAll
    public interface IRegenAll
    {
        void RegenAll();
    }
    #endregion
}

namespace QuataFen.ThreeDMax
{
    #region IRenderable
    /// <summary>
    /// ThreeDMax Interface
    /// Interface for Render objects in ThreeDMax
    /// </summary>
    public interface IRenderable
    {
        void Render();
    }
    #endregion
}

namespace QuataFen.Objects
{
    /// <summary>
    /// Mouse Move with rubber band
    /// </summary>
    public delegate void RubberXorMouseMove(object source, QuataFen.sdGeometry.Point2D pt);
}
