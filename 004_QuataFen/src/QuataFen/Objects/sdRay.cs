using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A half-infinite line from VertexList[0] through VertexList[1]. It is drawn DrawnLength
    /// along its direction; its extents are its two defining points only, so that it does not
    /// stretch the extents of the drawing.
    /// </summary>
    public class sdRay : sdBase
    {
        internal const double DrawnLength = 1e6;

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            Point3D direction = sdMath.Vector(vertexList[1], vertexList[0]);
            if (direction.x == 0 && direction.y == 0 && direction.z == 0)
            {
                points = vertexList.ToArray();
                return;
            }
            direction.Normalize();
            points = new Point3D[] { vertexList[0], vertexList[0] + direction * DrawnLength };
        }

        internal override void GetForMakMinCalPts(ref Point3D[] Allpts)
        {
            Allpts = vertexList.ToArray();
        }

        /// <summary>A RAY record: the first point and the unit direction towards the second.</summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "RAY");
            context.WriteString(100, "AcDbRay");
            WriteDxfDirection(context, this);
        }

        /// <summary>The first point, and the unit direction from it to the second.</summary>
        internal static void WriteDxfDirection(DxfWriteContext context, sdBase entity)
        {
            Point3D start = entity.VertexList[0];
            Point3D direction = sdMath.Vector(entity.VertexList[1], start);
            direction.Normalize();
            context.WriteCoordinates(10, start.x, start.y, start.z);
            context.WriteCoordinates(11, direction.x, direction.y, direction.z);
        }
    }
}
