using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A linear dimension measured along the X axis of its frame: the distance between
    /// VertexList[0] and VertexList[1] in that direction, with the dimension line through
    /// VertexList[2].
    /// </summary>
    public class sdDimRotated : sdDimBase
    {
        internal override void BuildDimension()
        {
            Point3D first = vertexList[0];
            Point3D second = vertexList[1];
            Point3D location = vertexList[2];
            Point3D direction = FrameAxis(Frame, 0);
            Point3D normal = FrameAxis(Frame, 2);
            Point3D start = location + direction * sdMath.Dot(sdMath.Vector(first, location), direction);
            Point3D end = location + direction * sdMath.Dot(sdMath.Vector(second, location), direction);
            Point3D middle = start.midPoint(end);
            if (DimStyle.ExtLine1)
                AddExtensionLine(first, start);
            if (DimStyle.ExtLine2)
                AddExtensionLine(second, end);
            if (DimStyle.DimLine1)
                AddDimensionLine(start, middle);
            if (DimStyle.DimLine2)
                AddDimensionLine(middle, end);
            double length = start.Distance(end);
            if (length > 0)
            {
                Point3D along = sdMath.Vector(end, start) * (1 / length);
                AddArrow(0, start, along);
                AddArrow(1, end, along.InverseVec());
            }
            // The text reads from left to right and stands above the line.
            Point3D reading = Reading(direction);
            SetText(length, DimStyle.Suffix, middle + sdMath.CrossProduct(normal, reading) * TextLift(), reading);
        }

        /// <summary>
        /// A rotated DIMENSION record: the definition point where the dimension line meets the
        /// second extension line, the measured points and the angle of the measuring direction.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            Point3D first = vertexList[0];
            Point3D second = vertexList[1];
            Point3D location = vertexList[2];
            Point3D direction = FrameAxis(Frame, 0);
            WriteDxfDimension(context, 0, location + direction * sdMath.Dot(sdMath.Vector(second, location), direction));
            context.WriteString(100, "AcDbAlignedDimension");
            context.WriteCoordinates(13, first.x, first.y, first.z);
            context.WriteCoordinates(14, second.x, second.y, second.z);
            context.WriteDouble(50, sdCircle.OcsAngle(direction, FrameAxis(Frame, 2)));
            context.WriteString(100, "AcDbRotatedDimension");
        }
    }
}
