using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// One line family of a hatch pattern, as a pattern file gives it: the lines run at Angle
    /// degrees (counter-clockwise) through the base point; each next line is shifted by the offset,
    /// OffsetX along the line and OffsetY across it. Dashs are the dash lengths along a line from
    /// its base: positive drawn, negative a gap, zero a dot; no dashes draw the line solid.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdPatternLine
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdPatternLine()
        {
            LicenseManager.Validate(typeof(sdPatternLine));
            Dashs = new List<double>();
        }

        public int Angle { get; set; }
        public double BaseX { get; set; }
        public double BaseY { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public List<double> Dashs { get; set; }

        /// <summary>
        /// Scales the line by sx along X and sy along Y: the base point by both, the offset by sx
        /// along the line and sy across it, and the dashes, which run along the line, by sx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyScale(double sx, double sy)
        {
            BaseX *= sx;
            BaseY *= sy;
            OffsetX *= sx;
            OffsetY *= sy;
            for (int i = 0; i < Dashs.Count; i++)
                Dashs[i] *= sx;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Serialize(BinaryWriter writer)
        {
            // Deserialize reads version 1 only.
            int version = 1;
            writer.Write((short)version);

            writer.Write((short)Angle);
            writer.Write(BaseX);
            writer.Write(BaseY);
            writer.Write(OffsetX);
            writer.Write(OffsetY);
            writer.Write((short)Dashs.Count);
            for (int i = 0; i < Dashs.Count; i++)
                writer.Write(Dashs[i]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deserialize(BinaryReader reader)
        {
            int version = reader.ReadInt16();
            switch (version)
            {
                case 1:
                    ReadVersion1(reader);
                    break;
                default:
                    throw new Exception("UnIdentified pattern line.");
            }
        }

        private void ReadVersion1(BinaryReader reader)
        {
            Angle = reader.ReadInt16();
            BaseX = reader.ReadDouble();
            BaseY = reader.ReadDouble();
            OffsetX = reader.ReadDouble();
            OffsetY = reader.ReadDouble();
            short count = reader.ReadInt16();
            Dashs = new List<double>(count);
            for (int i = 0; i < count; i++)
                Dashs.Add(reader.ReadDouble());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release()
        {
            Dashs.Clear();
        }

        /// <summary>
        /// Writes the line family as a HATCH record gives it, in the object coordinate system of
        /// the hatch polyhatch and scaled by scaleFactor: its angle, its base point, its offset as a
        /// vector along the hatch's axes, and its dashes.
        /// </summary>
        internal void WriteDxf(StreamWriter writer, DxfWriteContext context, sdPolyhatch polyhatch, double scaleFactor)
        {
            Point3D[] frame = polyhatch.Frame;
            Point3D normal = sdCircle.FrameAxis(frame, 2);
            double angle = Angle + sdCircle.OcsAngle(sdCircle.FrameAxis(frame, 0), normal);
            Point3D basePoint = frame[3] + sdCircle.FrameAxis(frame, 0) * (BaseX * scaleFactor) + sdCircle.FrameAxis(frame, 1) * (BaseY * scaleFactor);
            basePoint = sdCircle.ToOcs(basePoint, normal);
            double radians = angle * Math.PI / 180.0;
            context.WriteDouble(53, angle);
            context.WriteDouble(43, basePoint.x);
            context.WriteDouble(44, basePoint.y);
            context.WriteDouble(45, (Math.Cos(radians) * OffsetX - Math.Sin(radians) * OffsetY) * scaleFactor);
            context.WriteDouble(46, (Math.Sin(radians) * OffsetX + Math.Cos(radians) * OffsetY) * scaleFactor);
            context.WriteInt(79, Dashs.Count);
            foreach (double dash in Dashs)
                context.WriteDouble(49, dash * scaleFactor);
        }
    }
}
