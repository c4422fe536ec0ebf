using System;
using System.ComponentModel;
using System.IO;
using DxfOutput;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// An ellipse or elliptical arc: VertexList[0] is the centre, the radii lie along the X and Y
    /// axes of its frame, and it runs counter-clockwise from the parameter angle StartAngle to
    /// EndAngle, in degrees. A sweep of 360 degrees is a closed ellipse.
    /// </summary>
    public class sdEllipse : sdBase
    {
        private double xRadius;
        private double yRadius;
        private bool full;
        private Point3D[] drawnPoints = new Point3D[0];

        public sdEllipse()
        {
            vertexList.Add(new Point3D(0, 0, 0));
            InitializeOCSAxis();
            EndAngle = 360;
        }

        public LineWeightEnum LineWeight { get; set; }

        /// <summary>The end angle, in degrees.</summary>
        [Browsable(false)]
        public double EndAngle { get; set; }

        /// <summary>The start angle, in degrees.</summary>
        [Browsable(false)]
        public double StartAngle { get; set; }

        /// <summary>Sets the frame to the world axes at the origin.</summary>
        public void InitializeOCSAxis()
        {
            Frame = sdCircle.UnitFrame(new Point3D(0, 0, 0));
        }

        /// <summary>Sets the radii along the frame's X and Y axes.</summary>
        public void SetRadii(double majorRadius, double minorRadius)
        {
            xRadius = majorRadius;
            yRadius = minorRadius;
            Regen();
        }

        /// <summary>Takes the settings made since the last regeneration.</summary>
        public void MouseUpEvent()
        {
            Regen();
        }

        public override void Regen()
        {
            double sweep = sdCircle.Sweep(StartAngle, EndAngle);
            full = sweep == 360;
            if (full)
                drawnPoints = sdCircle.GetConicPoints(vertexList[0], Frame, xRadius, yRadius, StartAngle, 360.0 / sdCircle.Segments, sdCircle.Segments);
            else
                drawnPoints = sdCircle.GetConicPoints(vertexList[0], Frame, xRadius, yRadius, StartAngle, sweep / (sdArc.PointCount - 1), sdArc.PointCount);
            base.Regen();
        }

        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            points = (Point3D[])drawnPoints.Clone();
        }

        public override void ApplyMatrix(sdMatrix matrix)
        {
            xRadius *= sdCircle.AxisScale(matrix, Frame, 0);
            yRadius *= sdCircle.AxisScale(matrix, Frame, 1);
            base.ApplyMatrix(matrix);
        }

        public void DrawEllipse(sdRender render)
        {
            render.DrawPolyline(new Point3DList(drawnPoints), full);
        }

        internal override void DrawWireObj(sdRender render)
        {
            DrawEllipse(render);
        }

        /// <summary>
        /// An ELLIPSE record: centre, the end of the major axis from the centre, the ratio of the
        /// minor radius to the major one and the parameters in radians from the major axis.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            WriteDxfHead(context, "ELLIPSE");
            context.WriteString(100, "AcDbEllipse");
            Point3D centre = vertexList[0];
            Point3D normal = sdCircle.FrameAxis(Frame, 2);
            // The major axis is the longer one; parameters count from it.
            bool alongX = xRadius >= yRadius;
            Point3D major = alongX ? sdCircle.FrameAxis(Frame, 0) * xRadius : sdCircle.FrameAxis(Frame, 1) * yRadius;
            double ratio = alongX ? (xRadius == 0 ? 1 : yRadius / xRadius) : xRadius / yRadius;
            double shift = alongX ? 0 : -90;
            context.WriteCoordinates(10, centre.x, centre.y, centre.z);
            context.WriteCoordinates(11, major.x, major.y, major.z);
            context.WriteCoordinates(210, normal.x, normal.y, normal.z);
            context.WriteDouble(40, ratio);
            double start = (StartAngle + shift) * Math.PI / 180.0;
            context.WriteDouble(41, start);
            context.WriteDouble(42, start + sdCircle.Sweep(StartAngle, EndAngle) * Math.PI / 180.0);
        }

        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(xRadius);
            writer.Write(yRadius);
            writer.Write(StartAngle);
            writer.Write(EndAngle);
            writer.Write((int)LineWeight);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            xRadius = reader.ReadDouble();
            yRadius = reader.ReadDouble();
            StartAngle = reader.ReadDouble();
            EndAngle = reader.ReadDouble();
            LineWeight = (LineWeightEnum)reader.ReadInt32();
        }
    }
}
