using System;
using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// An arc of a circle: VertexList[0] is the centre, and the arc runs counter-clockwise in the
    /// plane of its frame from StartAngle to EndAngle, in degrees. It is drawn as PointCount
    /// points.
    /// </summary>
    public class sdArc : sdBase
    {
        private double radius;
        private double startAngle;
        private double endAngle = 360;
        private Point3D[] drawnPoints = new Point3D[0];

        public sdArc()
        {
            vertexList.Add(new Point3D(0, 0, 0));
            Frame = sdCircle.UnitFrame(new Point3D(0, 0, 0));
        }

        /// <summary>The number of points an arc is drawn from.</summary>
        public static int PointCount { get; set; } = 64;

        public double Radius
        {
            get { return radius; }
            set
            {
                radius = value;
                Regen();
            }
        }

        public double StartAngle
        {
            get { return startAngle; }
            set
            {
                startAngle = value;
                Regen();
            }
        }

        public double EndAngle
        {
            get { return endAngle; }
            set
            {
                endAngle = value;
                Regen();
            }
        }

        public override void Regen()
        {
            double sweep = sdCircle.Sweep(startAngle, endAngle);
            drawnPoints = sdCircle.GetConicPoints(vertexList[0], Frame, radius, radius, startAngle, sweep / (PointCount - 1), PointCount);
            base.Regen();
        }

        /// <summary>Rebuilds the arc's points when regenerate is true.</summary>
        public void RegenPoints(bool regenerate)
        {
            if (regenerate)
                Regen();
        }

        /// <summary>Appends the arc's points, from its start to its end.</summary>
        public void GetAllPoint(Point3DList points)
        {
            points.AddRange(drawnPoints);
        }

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            points = (Point3D[])drawnPoints.Clone();
        }

        public override void ApplyMatrix(sdMatrix matrix)
        {
            radius *= sdCircle.AxisScale(matrix, Frame, 0);
            base.ApplyMatrix(matrix);
        }

        public void DrawArc(sdRender render)
        {
            render.DrawPolyline(new Point3DList(drawnPoints), false);
        }

        internal override void DrawWireObj(sdRender render)
        {
            DrawArc(render);
        }

        /// <summary>
        /// An ARC record: centre and radius as a circle's, and the angles measured from the X
        /// axis of the object coordinate system of the arc's plane.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "ARC");
            context.WriteString(100, "AcDbCircle");
            sdCircle.WriteDxfCircle(context, this, radius);
            context.WriteString(100, "AcDbArc");
            double turn = sdCircle.OcsAngle(sdCircle.FrameAxis(Frame, 0), sdCircle.FrameAxis(Frame, 2));
            context.WriteDouble(50, startAngle + turn);
            context.WriteDouble(51, endAngle + turn);
        }

        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(radius);
            writer.Write(startAngle);
            writer.Write(endAngle);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            radius = reader.ReadDouble();
            startAngle = reader.ReadDouble();
            endAngle = reader.ReadDouble();
        }

        /// <summary>
        /// The centre and radius of the circle through three points. When they lie on one line the
        /// circle on the two farthest apart as diameter is given, so that the tools' first preview,
        /// with two of the points equal, is the circle through both.
        /// </summary>
        public static void CircleFromThreePoints(Point3D p0, Point3D p1, Point3D p2, out Point3D center, out double radius)
        {
            Point3D a = sdMath.Vector(p1, p0);
            Point3D b = sdMath.Vector(p2, p0);
            Point3D normal = sdMath.CrossProduct(a, b);
            double square = sdMath.Dot(normal, normal);
            double aa = sdMath.Dot(a, a), bb = sdMath.Dot(b, b);
            if (square <= 1e-12 * aa * bb)
            {
                Point3D from = p0, to = p1;
                if (p0.Distance(p2) > from.Distance(to))
                    to = p2;
                if (p1.Distance(p2) > from.Distance(to))
                {
                    from = p1;
                    to = p2;
                }
                center = from.midPoint(to);
                radius = from.Distance(to) / 2;
                return;
            }
            Point3D offset = sdMath.CrossProduct(sdMath.Vector(b * aa, a * bb), normal) * (1 / (2 * square));
            center = p0 + offset;
            radius = offset.Distance(new Point3D(0, 0, 0));
        }
    }
}
