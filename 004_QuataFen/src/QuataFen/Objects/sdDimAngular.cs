using System;
using System.IO;
using DxfOutput;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// An angular dimension: the angle at the vertex VertexList[1] between the legs to
    /// VertexList[0] and VertexList[2], on the side where the arc through VertexList[3] runs.
    /// The angle is measured in the plane of the frame, in degrees.
    /// </summary>
    public class sdDimAngular : sdDimBase
    {
        public DimAngularType DimAngType { get; set; }

        internal override void BuildDimension()
        {
            Point3D first = vertexList[0];
            Point3D center = vertexList[1];
            Point3D second = vertexList[2];
            Point3D normal = FrameAxis(Frame, 2);
            Point3D xAxis = InPlane(sdMath.Vector(first, center), normal);
            xAxis.Normalize();
            Point3D yAxis = sdMath.CrossProduct(normal, xAxis);
            Point3D arcOffset = InPlane(sdMath.Vector(vertexList[3], center), normal);
            double radius = Math.Sqrt(sdMath.Dot(arcOffset, arcOffset));
            double secondAngle = AngleOf(sdMath.Vector(second, center), xAxis, yAxis);
            double start = 0, sweep = secondAngle;
            if (AngleOf(arcOffset, xAxis, yAxis) > secondAngle)
            {
                start = secondAngle;
                sweep = 2 * Math.PI - secondAngle;
            }
            if (DimStyle.ExtLine1)
                AddLegExtension(center, first, xAxis, normal, radius);
            if (DimStyle.ExtLine2)
                AddLegExtension(center, second, Radial(xAxis, yAxis, secondAngle), normal, radius);
            int segments = Math.Max(2, (int)Math.Ceiling(sweep / (Math.PI / 36)));
            Point3D previous = center + Radial(xAxis, yAxis, start) * radius;
            for (int i = 1; i <= segments; i++)
            {
                Point3D next = center + Radial(xAxis, yAxis, start + sweep * i / segments) * radius;
                AddDimensionLine(previous, next);
                previous = next;
            }
            AddArrow(0, center + Radial(xAxis, yAxis, start) * radius, Radial(xAxis, yAxis, start + Math.PI / 2));
            AddArrow(1, previous, Radial(xAxis, yAxis, start + sweep - Math.PI / 2));
            Point3D textPosition = center + Radial(xAxis, yAxis, start + sweep / 2) * (radius + TextLift());
            SetText(sweep * 180 / Math.PI, "°", textPosition, Reading(xAxis));
        }

        /// <summary>
        /// A three-point angular DIMENSION record: the point the arc runs through, the ends of the
        /// two legs and the vertex.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfDimension(context, 5, vertexList[3]);
            context.WriteString(100, "AcDb3PointAngularDimension");
            context.WriteCoordinates(13, vertexList[0].x, vertexList[0].y, vertexList[0].z);
            context.WriteCoordinates(14, vertexList[2].x, vertexList[2].y, vertexList[2].z);
            context.WriteCoordinates(15, vertexList[1].x, vertexList[1].y, vertexList[1].z);
        }

        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write((int)DimAngType);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            DimAngType = (DimAngularType)reader.ReadInt32();
        }

        /// <summary>An extension line along a leg when the arc lies beyond the leg's end.</summary>
        private void AddLegExtension(Point3D center, Point3D legEnd, Point3D direction, Point3D normal, double radius)
        {
            Point3D leg = InPlane(sdMath.Vector(legEnd, center), normal);
            double length = Math.Sqrt(sdMath.Dot(leg, leg));
            if (radius > length)
                AddExtensionLine(center + direction * length, center + direction * radius);
        }

        private static Point3D InPlane(Point3D vector, Point3D normal)
        {
            return vector + normal * -sdMath.Dot(vector, normal);
        }

        /// <summary>The angle of vector from xAxis towards yAxis, from 0 up to a full turn.</summary>
        private static double AngleOf(Point3D vector, Point3D xAxis, Point3D yAxis)
        {
            double angle = Math.Atan2(sdMath.Dot(vector, yAxis), sdMath.Dot(vector, xAxis));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        private static Point3D Radial(Point3D xAxis, Point3D yAxis, double angle)
        {
            return xAxis * Math.Cos(angle) + yAxis * Math.Sin(angle);
        }
    }
}
