using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// An infinite line through VertexList[0] and VertexList[1]. It is drawn sdRay.DrawnLength
    /// either way from the first point; its extents are its two defining points only.
    /// </summary>
    public class sdConstructionLine : sdBase
    {
        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            Point3D direction = sdMath.Vector(vertexList[1], vertexList[0]);
            if (direction.x == 0 && direction.y == 0 && direction.z == 0)
            {
                points = vertexList.ToArray();
                return;
            }
            direction.Normalize();
            points = new Point3D[]
            {
                vertexList[0] + direction * -sdRay.DrawnLength,
                vertexList[0] + direction * sdRay.DrawnLength
            };
        }

        internal override void GetForMakMinCalPts(ref Point3D[] Allpts)
        {
            Allpts = vertexList.ToArray();
        }

        /// <summary>An XLINE record: the first point and the unit direction towards the second.</summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "XLINE");
            context.WriteString(100, "AcDbXline");
            sdRay.WriteDxfDirection(context, this);
        }
    }
}
