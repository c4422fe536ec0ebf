/*
 * Holds picking state for a drawing area: a selection created from that area, a mode value and
 * reference points. Release releases the selection and sets it to null.
 */
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace Snapping
{
   internal class PickState
   {
       internal sdSelection Selection;
       internal int Mode;
       internal Point2D ReferencePoint2D;
       internal Point3D AxisPoint3D;
       internal Point3D Origin;
       internal PickState(sdDrawArea drawArea)
        {
            ReferencePoint2D = new Point2D(10000, 0);
            AxisPoint3D = new Point3D(10000, 0, 0);
            Origin=new Point3D(0,0,0);
            Selection = new sdSelection(drawArea);
        }
       internal void Release()
       {
           Selection.Release();
           Selection = null;
       }
   }
}
