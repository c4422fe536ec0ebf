using System.Collections.Generic;
using System.IO;
using ColorStyle;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DxfImport
{
    /// <summary>
    /// Entity readers. Each is called with the reader just past the entity's name and reads its
    /// group code/value pairs up to and including the code 0 that starts the next record, so the
    /// caller reads that record's name next.
    /// </summary>
    internal partial class DxfReader
    {
        public sdBase ReadLine(StreamReader reader)
        {
            Point3D start = new Point3D(0, 0, 0);
            Point3D end = new Point3D(0, 0, 0);
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10": start.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": start.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": start.z = ParseDouble(ReadRawValue(reader)); break;
                    case "11": end.x = ParseDouble(ReadRawValue(reader)); break;
                    case "21": end.y = ParseDouble(ReadRawValue(reader)); break;
                    case "31": end.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdLine line = DrawArea.CreateLine(start, end);
            ApplyHead(line, head);
            return line;
        }

        /// <summary>
        /// Reads an arc: centre in the object coordinate system of the extrusion, radius, and the
        /// start and end angles from that system's X axis. LoadEntities calls it for ARC records.
        /// </summary>
        public sdBase ReadArc(StreamReader reader)
        {
            Point3D center = new Point3D(0, 0, 0);
            Point3D extrusion = new Point3D(0, 0, 1);
            double radius = 1;
            double startAngle = 0;
            double endAngle = 360;
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10": center.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": center.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": center.z = ParseDouble(ReadRawValue(reader)); break;
                    case "40": radius = ParseDouble(ReadRawValue(reader)); break;
                    case "50": startAngle = ParseDouble(ReadRawValue(reader)); break;
                    case "51": endAngle = ParseDouble(ReadRawValue(reader)); break;
                    case "210": extrusion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "220": extrusion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "230": extrusion.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdMatrix ocs = new sdMatrix();
            sdMath.GetOcsMatrix(extrusion, ocs);
            sdArc arc = new sdArc();
            arc.VertexList[0] = center;
            arc.Frame = sdCircle.UnitFrame(center);
            arc.Radius = radius;
            arc.StartAngle = startAngle;
            arc.EndAngle = endAngle;
            arc.ApplyMatrix(ocs);
            DrawArea.AttachEntity(arc);
            ApplyHead(arc, head);
            return arc;
        }

        /// <summary>
        /// Reads the four corners of a SOLID, given in the object coordinate system of its
        /// extrusion, into world coordinates in the order of its outline; a missing fourth corner
        /// repeats the third.
        /// </summary>
        public sdSolid ReadSolid(StreamReader reader)
        {
            Point3D[] corners = new Point3D[4];
            bool fourth = false;
            Point3D extrusion = new Point3D(0, 0, 1);
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                int corner;
                if (int.TryParse(code, out corner) && corner >= 10 && corner <= 33 && corner % 10 <= 3)
                {
                    double value = ParseDouble(ReadRawValue(reader));
                    int index = corner % 10;
                    if (corner < 20) corners[index].x = value;
                    else if (corner < 30) corners[index].y = value;
                    else corners[index].z = value;
                    fourth |= index == 3;
                    continue;
                }
                switch (code)
                {
                    case "210": extrusion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "220": extrusion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "230": extrusion.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            if (!fourth)
            {
                corners[3] = corners[2];
            }
            // DXF gives the corners crosswise: the outline runs through the fourth before the third.
            Point3D third = corners[2];
            corners[2] = corners[3];
            corners[3] = third;
            sdMatrix ocs = new sdMatrix();
            sdMath.GetOcsMatrix(extrusion, ocs);
            ocs.TransFormPts(corners, 4);
            sdSolid solid = new sdSolid();
            solid.VertexList.AddRange(corners);
            ApplyHead(solid, head);
            return solid;
        }

        /// <summary>
        /// Reads the four corners of a 3DFACE, in world coordinates; a missing fourth corner
        /// repeats the third.
        /// </summary>
        public sd3DFace Read3DFace(StreamReader reader)
        {
            Point3D[] corners = new Point3D[4];
            bool fourth = false;
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                int corner;
                if (int.TryParse(code, out corner) && corner >= 10 && corner <= 33 && corner % 10 <= 3)
                {
                    double value = ParseDouble(ReadRawValue(reader));
                    int index = corner % 10;
                    if (corner < 20) corners[index].x = value;
                    else if (corner < 30) corners[index].y = value;
                    else corners[index].z = value;
                    fourth |= index == 3;
                    continue;
                }
                switch (code)
                {
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            if (!fourth)
            {
                corners[3] = corners[2];
            }
            sd3DFace face = new sd3DFace();
            face.VertexList.AddRange(corners);
            ApplyHead(face, head);
            return face;
        }

        /// <summary>
        /// Reads an LWPOLYLINE: its vertices at the elevation, taken from the object coordinate
        /// system of the extrusion into world coordinates, and from each vertex a segment to the
        /// next with that vertex's widths and bulge; the last vertex has one back to the first
        /// only when the polyline is closed.
        /// </summary>
        public sdBase ReadLwPolyline(StreamReader reader)
        {
            Point3DList vertices = new Point3DList();
            List<double[]> segments = new List<double[]>();
            double elevation = 0;
            double width = 0;
            int flags = 0;
            Point3D extrusion = new Point3D(0, 0, 1);
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10":
                        vertices.Add(new Point3D(ParseDouble(ReadRawValue(reader)), 0, 0));
                        // start width, end width and bulge of the segment from this vertex
                        segments.Add(new double[3]);
                        break;
                    case "20":
                        Point3D last = vertices[vertices.Count - 1];
                        last.y = ParseDouble(ReadRawValue(reader));
                        vertices[vertices.Count - 1] = last;
                        break;
                    case "40": segments[segments.Count - 1][0] = ParseDouble(ReadRawValue(reader)); break;
                    case "41": segments[segments.Count - 1][1] = ParseDouble(ReadRawValue(reader)); break;
                    case "42": segments[segments.Count - 1][2] = ParseDouble(ReadRawValue(reader)); break;
                    case "38": elevation = ParseDouble(ReadRawValue(reader)); break;
                    case "43": width = ParseDouble(ReadRawValue(reader)); break;
                    case "70": flags = ParseInt(ReadValue(reader)); break;
                    case "210": extrusion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "220": extrusion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "230": extrusion.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdMatrix ocs = new sdMatrix();
            sdMath.GetOcsMatrix(extrusion, ocs);
            sdLwPolyline polyline = DrawArea.CreateLwPolyline();
            polyline.Closed = (flags & 1) == 1;
            polyline.GlobalWidth = (int)width;
            for (int i = 0; i < vertices.Count; i++)
            {
                Point3D vertex = vertices[i];
                vertex.z = elevation;
                ocs.TransFormPts(ref vertex);
                polyline.VertexList.Add(vertex);
            }
            int count = polyline.Closed ? vertices.Count : vertices.Count - 1;
            for (int i = 0; i < count; i++)
            {
                double[] segment = segments[i];
                polyline.LineSections.Add(new LineSection(polyline, i, (i + 1) % vertices.Count, segment[0], segment[1], segment[2]));
            }
            ApplyHead(polyline, head);
            return polyline;
        }

        /// <summary>
        /// Reads a POLYLINE with its VERTEX records up to and including its SEQEND. The vertices
        /// of a 2D polyline are in the object coordinate system of its extrusion and take their
        /// elevation from the polyline; those of 3D polylines and meshes are in world coordinates.
        /// Face records of a polyface mesh carry no point and are left out.
        /// </summary>
        public sdBase ReadPolyline(StreamReader reader)
        {
            double elevation = 0;
            int flags = 0;
            Point3D extrusion = new Point3D(0, 0, 1);
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "30": elevation = ParseDouble(ReadRawValue(reader)); break;
                    case "70": flags = ParseInt(ReadValue(reader)); break;
                    case "210": extrusion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "220": extrusion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "230": extrusion.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            // 8: 3D polyline, 16: polygon mesh, 64: polyface mesh
            bool planar = (flags & (8 | 16 | 64)) == 0;
            sdMatrix ocs = new sdMatrix();
            sdMath.GetOcsMatrix(extrusion, ocs);
            sdPolyline polyline = DrawArea.CreatePolyline();
            polyline.Closed = (flags & 1) == 1;
            string record = ReadValue(reader);
            while (record == "VERTEX")
            {
                Point3D point = new Point3D(0, 0, 0);
                int vertexFlags = 0;
                while ((code = ReadEntry(reader)) != "0")
                {
                    switch (code)
                    {
                        case "10": point.x = ParseDouble(ReadRawValue(reader)); break;
                        case "20": point.y = ParseDouble(ReadRawValue(reader)); break;
                        case "30": point.z = ParseDouble(ReadRawValue(reader)); break;
                        case "70": vertexFlags = ParseInt(ReadValue(reader)); break;
                        default: ReadRawValue(reader); break;
                    }
                }
                // 128 without 64 marks a face record of a polyface mesh
                if ((vertexFlags & (128 | 64)) != 128)
                {
                    if (planar)
                    {
                        point.z = elevation;
                        ocs.TransFormPts(ref point);
                    }
                    polyline.VertexList.Add(point);
                }
                record = ReadValue(reader);
            }
            // the SEQEND record that closes the vertices
            while (ReadEntry(reader) != "0")
            {
                ReadRawValue(reader);
            }
            ApplyHead(polyline, head);
            return polyline;
        }

        /// <summary>
        /// Reads a VERTEX record that stands outside a POLYLINE into an entity holding its point
        /// as its only vertex.
        /// </summary>
        public sdBase ReadVertex(StreamReader reader)
        {
            Point3D point = new Point3D(0, 0, 0);
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10": point.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": point.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": point.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdBase vertex = new sdBase();
            vertex.DrawArea = DrawArea;
            vertex.VertexList.Add(point);
            vertex.Label = head.Label;
            vertex.LayerName = head.Layer;
            ApplyEntityColor(vertex, head.Color);
            head.Context.ApplyColor(vertex);
            return vertex;
        }

        /// <summary>
        /// Reads a LEADER: its vertices, and the handle of its annotation, which LoadEntities
        /// assigns once every entity is read.
        /// </summary>
        public sdLeader ReadLeader(StreamReader reader)
        {
            Point3DList vertices = new Point3DList();
            string annotation = "";
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "10":
                        vertices.Add(new Point3D(ParseDouble(ReadRawValue(reader)), 0, 0));
                        break;
                    case "20":
                    case "30":
                        Point3D last = vertices[vertices.Count - 1];
                        double value = ParseDouble(ReadRawValue(reader));
                        if (code == "20") last.y = value;
                        else last.z = value;
                        vertices[vertices.Count - 1] = last;
                        break;
                    case "340": annotation = ReadValue(reader); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdLeader leader = new sdLeader();
            leader.VertexList.AddRange(vertices);
            leader.AnnotationHandle = annotation;
            ApplyHead(leader, head);
            Leaders.Add(leader);
            return leader;
        }

        /// <summary>
        /// Reads an ATTRIB that follows an INSERT: its text, and its insertion point as its vertex.
        /// </summary>
        public sdBase ReadAttribute(StreamReader reader)
        {
            Point3D position = new Point3D(0, 0, 0);
            string text = null;
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "1": text = ReadRawValue(reader); break;
                    case "10": position.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": position.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": position.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdAttribute attribute = new sdAttribute();
            attribute.DrawArea = DrawArea;
            attribute.Text = text;
            attribute.VertexList.Add(position);
            attribute.Label = head.Label;
            attribute.LayerName = head.Layer;
            ApplyEntityColor(attribute, head.Color);
            head.Context.ApplyColor(attribute);
            return attribute;
        }

        /// <summary>
        /// Reads past a RASTERVARIABLES object: its frame and quality settings make no entity, so
        /// there is none to return.
        /// </summary>
        public sdBase ReadRasterVariables(StreamReader reader)
        {
            while (ReadEntry(reader) != "0")
            {
                ReadRawValue(reader);
            }
            return null;
        }
    }
}
