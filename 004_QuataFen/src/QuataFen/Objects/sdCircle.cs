using System;
using System.ComponentModel;
using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A circle: VertexList[0] is the centre; a second vertex, as the drawing tools place it, is a
    /// point on the circle and sets the radius. The circle lies in the plane of its frame
    /// Frame (ends of the X, Y and Z axes, then the origin) and is drawn as a closed run of
    /// points.
    /// </summary>
    public class sdCircle : sdBase
    {
        internal const int Segments = 64;

        private double radius;
        private Point3D[] drawnPoints = new Point3D[0];

        public sdCircle()
        {
            vertexList.Add(new Point3D(0, 0, 0));
            Frame = UnitFrame(new Point3D(0, 0, 0));
        }

        /// <summary>count points of the circle in the XY plane, counter-clockwise from angle 0.</summary>
        public static Point3DList GetCirclePoint(int count, Point3D centre, double radius)
        {
            return new Point3DList(GetConicPoints(centre, UnitFrame(centre), radius, radius, 0, 360.0 / count, count));
        }

        public double Radius
        {
            get { return radius; }
            set
            {
                radius = value;
                if (vertexList.Count > 1)
                {
                    Point3D direction = sdMath.Vector(vertexList[1], vertexList[0]);
                    if (direction.x == 0 && direction.y == 0 && direction.z == 0)
                        direction = FrameAxis(Frame, 0);
                    direction.Normalize();
                    vertexList[1] = vertexList[0] + direction * value;
                }
                Regen();
            }
        }

        /// <summary>Setting the centre moves the whole circle there.</summary>
        [TypeConverter(typeof(PropertyValueConverter))]
        public Point3D Center
        {
            get { return vertexList[0]; }
            set { Move(sdMath.Vector(value, vertexList[0])); }
        }

        [Browsable(false)]
        public double TbSnXk2VH { get; set; }

        public override void Regen()
        {
            if (vertexList.Count > 1)
                radius = vertexList[0].Distance(vertexList[1]);
            drawnPoints = GetConicPoints(vertexList[0], Frame, radius, radius, 0, 360.0 / Segments, Segments);
            base.Regen();
        }

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            points = (Point3D[])drawnPoints.Clone();
        }

        public override void ApplyMatrix(sdMatrix matrix)
        {
            radius *= AxisScale(matrix, Frame, 0);
            base.ApplyMatrix(matrix);
        }

        public void DrawCircle(sdRender render)
        {
            render.DrawPolyline(new Point3DList(drawnPoints), true);
        }

        internal override void DrawWireObj(sdRender render)
        {
            DrawCircle(render);
        }

        /// <summary>A CIRCLE record: the centre in the object coordinate system of the circle's plane, and the radius.</summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "CIRCLE");
            context.WriteString(100, "AcDbCircle");
            WriteDxfCircle(context, this, radius);
        }

        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(radius);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            radius = reader.ReadDouble();
        }

        /// <summary>The centre, in the object coordinate system of the entity's plane, the radius and the plane's normal.</summary>
        internal static void WriteDxfCircle(DxfWriteContext context, sdBase entity, double radius)
        {
            Point3D normal = FrameAxis(entity.Frame, 2);
            Point3D centre = ToOcs(entity.VertexList[0], normal);
            context.WriteCoordinates(10, centre.x, centre.y, centre.z);
            context.WriteDouble(40, radius);
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
        }

        /// <summary>point in the object coordinate system that DXF gives the plane of normal.</summary>
        internal static Point3D ToOcs(Point3D point, Point3D normal)
        {
            sdMatrix ocs = new sdMatrix();
            sdMath.GetOcsMatrix(normal, ocs);
            ocs.Inverse().TransFormPts(ref point);
            return point;
        }

        /// <summary>The angle in degrees of the direction, in the object coordinate system of the plane of normal.</summary>
        internal static double OcsAngle(Point3D direction, Point3D normal)
        {
            Point3D local = ToOcs(direction, normal);
            return Math.Atan2(local.y, local.x) * 180.0 / Math.PI;
        }

        /// <summary>The frame of the XY plane at origin: ends of the X, Y and Z axes, then the origin.</summary>
        internal static Point3D[] UnitFrame(Point3D origin)
        {
            return new Point3D[]
            {
                origin + new Point3D(1, 0, 0),
                origin + new Point3D(0, 1, 0),
                origin + new Point3D(0, 0, 1),
                origin
            };
        }

        /// <summary>The unit direction of axis 0, 1 or 2 of a frame.</summary>
        internal static Point3D FrameAxis(Point3D[] frame, int axis)
        {
            Point3D direction = sdMath.Vector(frame[axis], frame[3]);
            direction.Normalize();
            return direction;
        }

        /// <summary>How much matrix stretches axis 0, 1 or 2 of a frame.</summary>
        internal static double AxisScale(sdMatrix matrix, Point3D[] frame, int axis)
        {
            Point3D[] ends = { frame[3], frame[axis] };
            matrix.TransFormPts(ends, 2);
            return ends[0].Distance(ends[1]) / frame[3].Distance(frame[axis]);
        }

        /// <summary>
        /// The counter-clockwise sweep from startAngle to endAngle in degrees, above 0 and up to
        /// 360: equal angles, or angles a whole turn apart, give the whole turn.
        /// </summary>
        internal static double Sweep(double startAngle, double endAngle)
        {
            double sweep = (endAngle - startAngle) % 360;
            if (sweep < 0)
                sweep += 360;
            if (sweep < 1e-9 || sweep > 360 - 1e-9)
                return 360;
            return sweep;
        }

        /// <summary>
        /// count points of the ellipse about centre with radii along the X and Y axes of frame,
        /// from startAngle in steps of step degrees.
        /// </summary>
        internal static Point3D[] GetConicPoints(Point3D centre, Point3D[] frame, double xRadius, double yRadius, double startAngle, double step, int count)
        {
            Point3D xAxis = FrameAxis(frame, 0);
            Point3D yAxis = FrameAxis(frame, 1);
            Point3D[] result = new Point3D[count];
            for (int i = 0; i < count; i++)
            {
                double angle = (startAngle + step * i) * Math.PI / 180.0;
                result[i] = centre + xAxis * (xRadius * Math.Cos(angle)) + yAxis * (yRadius * Math.Sin(angle));
            }
            return result;
        }
    }
}
