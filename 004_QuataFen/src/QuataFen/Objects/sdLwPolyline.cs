using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DxfOutput;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A planar polyline with a LineSection for each vertex: the widths and bulge of the segment
    /// from that vertex to the next, the last one closing back to the first when Closed is set.
    /// Regen turns the sections into points: the centre lines of zero-width segments go in pairs
    /// into allpointList, the quads of wide ones into JoinOrFilletPoints. A change of a section
    /// sets NeedsRegen, and the points are rebuilt when they are next needed.
    /// </summary>
    public class sdLwPolyline : sdBase
    {
        private bool generatedClosed;
        private int generatedCount;

        public sdLwPolyline()
        {
            LineSections = new List<LineSection>();
            allpointList = new Point3DList();
            JoinOrFilletPoints = new Point3DList();
        }

        /// <summary>The number of points an arc segment is drawn from.</summary>
        public static int ArcPointCount { get; set; } = 16;

        [Browsable(false)]
        public Point3DList allpointList { get; set; }
        [Browsable(false)]
        public bool NeedsRegen { get; set; }
        public double GlobalWidth { get; set; }
        [Browsable(false)]
        public Point3DList JoinOrFilletPoints { get; set; }
        [Browsable(false)]
        public List<LineSection> LineSections { get; set; }

        /// <summary>Gives the segment that ends at the last vertex the widths and bulge of section.</summary>
        public void SetLastSection(LineSection section)
        {
            SyncSections();
            int index = vertexList.Count < 2 ? 0 : vertexList.Count - 2;
            section.Polyline = this;
            section.StartIndex = LineSections[index].StartIndex;
            section.EndIndex = LineSections[index].EndIndex;
            LineSections[index] = section;
            Regen();
        }

        public override void Regen()
        {
            SyncSections();
            allpointList = new Point3DList();
            JoinOrFilletPoints = new Point3DList();
            int segments = Closed ? vertexList.Count : vertexList.Count - 1;
            for (int i = 0; i < LineSections.Count; i++)
            {
                LineSection section = LineSections[i];
                section.PointCount = 0;
                if (i >= segments)
                    continue;
                if (section.HasZeroWidth())
                {
                    Point3D[] points = section.GetSegmentPoints(0);
                    if (points != null)
                        allpointList.AddRange(points);
                }
                else if (!section.GetStartPoint().Equal(section.GetEndPoint(), 0.0001))
                {
                    Point3D[] points = section.GetWidthPolygon(section.GetStartPoint().z);
                    if (points != null)
                        JoinOrFilletPoints.AddRange(points);
                }
            }
            generatedClosed = Closed;
            generatedCount = vertexList.Count;
            NeedsRegen = false;
            base.Regen();
        }

        /// <summary>The centre-line pairs, then the corners of the wide quads.</summary>
        public override void GetGeneratedPoints(ref Point3D[] points)
        {
            RegenIfChanged();
            Point3DList all = new Point3DList(allpointList.ToArray());
            all.AddRange(JoinOrFilletPoints);
            points = all.ToArray();
        }

        internal override void DrawWireObj(sdRender render)
        {
            RegenIfChanged();
            if (allpointList.Count > 0)
            {
                Point3D[] starts = new Point3D[allpointList.Count / 2];
                Point3D[] ends = new Point3D[allpointList.Count / 2];
                for (int i = 0; i < starts.Length; i++)
                {
                    starts[i] = allpointList[2 * i];
                    ends[i] = allpointList[2 * i + 1];
                }
                render.DrawLines(starts, ends);
            }
            for (int i = 0; i + 3 < JoinOrFilletPoints.Count; i += 4)
            {
                render.DrawPolygon(new Point3D[] { JoinOrFilletPoints[i], JoinOrFilletPoints[i + 1], JoinOrFilletPoints[i + 2], JoinOrFilletPoints[i + 3] });
            }
        }

        /// <summary>A copy with sections of its own.</summary>
        public override sdBase Clone()
        {
            sdLwPolyline copy = (sdLwPolyline)base.Clone();
            copy.LineSections = new List<LineSection>();
            foreach (LineSection section in LineSections)
                copy.LineSections.Add(new LineSection(copy, section.StartIndex, section.EndIndex, section.StartWidth, section.EndWidth, section.Bulge));
            copy.Regen();
            return copy;
        }

        /// <summary>
        /// An LWPOLYLINE record: the vertices in the XY plane at the elevation of the first, each
        /// with the widths and bulge of the segment from it when they are not zero.
        /// </summary>
        internal override void WriteDxf(StreamWriter writer, DxfWriteContext context)
        {
            SyncSections();
            WriteDxfHead(context, "LWPOLYLINE");
            context.WriteString(100, "AcDbPolyline");
            context.WriteInt(90, vertexList.Count);
            context.WriteInt(70, Closed ? 1 : 0);
            context.WriteDouble(43, GlobalWidth);
            context.WriteDouble(38, vertexList.Count > 0 ? vertexList[0].z : 0);
            for (int i = 0; i < vertexList.Count; i++)
            {
                LineSection section = LineSections[i];
                context.WriteDouble(10, vertexList[i].x);
                context.WriteDouble(20, vertexList[i].y);
                if (section.StartWidth != 0 || section.EndWidth != 0)
                {
                    context.WriteDouble(40, section.StartWidth);
                    context.WriteDouble(41, section.EndWidth);
                }
                if (section.Bulge != 0)
                    context.WriteDouble(42, section.Bulge);
            }
        }

        /// <summary>The global width, then each section as LineSection writes it.</summary>
        internal override void WriteBinary(BinaryWriter writer)
        {
            base.WriteBinary(writer);
            writer.Write((short)1);
            writer.Write(GlobalWidth);
            writer.Write(LineSections.Count);
            foreach (LineSection section in LineSections)
                section.WriteBinary(writer);
        }

        internal override void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            base.ReadBinary(reader, file);
            DrawingFile.ReadVersion(reader);
            GlobalWidth = reader.ReadDouble();
            LineSections = new List<LineSection>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                LineSection section = new LineSection();
                section.ReadBinary(reader);
                section.Polyline = this;
                LineSections.Add(section);
            }
        }

        internal override void Dispose(bool disposing)
        {
            foreach (LineSection section in LineSections)
                section.DetachFromPolyline(disposing);
            LineSections.Clear();
            base.Dispose(disposing);
        }

        /// <summary>One section per vertex, each attached to this polyline and indexing its vertex and the next.</summary>
        private void SyncSections()
        {
            int count = vertexList.Count;
            while (LineSections.Count > count)
                LineSections.RemoveAt(LineSections.Count - 1);
            while (LineSections.Count < count)
                LineSections.Add(new LineSection(this, 0, 0, 0, 0, 0));
            for (int i = 0; i < count; i++)
            {
                LineSections[i].Polyline = this;
                LineSections[i].StartIndex = i;
                LineSections[i].EndIndex = (i + 1) % count;
            }
        }

        private void RegenIfChanged()
        {
            if (NeedsRegen || generatedClosed != Closed || generatedCount != vertexList.Count)
                Regen();
        }
    }
}
