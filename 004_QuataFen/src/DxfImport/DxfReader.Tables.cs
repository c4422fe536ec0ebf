using System;
using System.Collections.Generic;
using System.IO;
using ColorStyle;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>
        /// Reads one LAYER record, up to and including the code 0 after it, and adds the layer
        /// with its flags, colour, line weight and line type. Flag bits 1 and 2 and a negative
        /// colour (a layer switched off) make it frozen, bit 4 locked. A record without a name,
        /// as the table's own header is, adds nothing.
        /// </summary>
        public void ReadLayers(StreamReader reader)
        {
            string name = "";
            int flags = 0;
            int color = 7;
            string lineType = "";
            int lineWeight = 0;
            EntityContext context = new EntityContext();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "2": name = ReadRawValue(reader); break;
                    case "70": flags = ParseInt(ReadValue(reader)); break;
                    case "62": color = ParseInt(ReadValue(reader)); break;
                    case "6": lineType = ReadRawValue(reader); break;
                    case "370": lineWeight = ParseInt(ReadValue(reader)); break;
                    default:
                        if (SkipCommonGroup(code, reader, context) != 1)
                        {
                            ReadRawValue(reader);
                        }
                        break;
                }
            }
            if (name == "")
            {
                return;
            }
            sdLayer layer = DrawArea.Layers.Add(name);
            layer.Frozen = (flags & 3) != 0 || color < 0;
            layer.Locked = (flags & 4) != 0;
            layer.LineColor.ColorIndex = color;
            layer.PenWidth = LineWeightManipulate.LineWeightRatio * Math.Max(lineWeight, 0);
            layer.LineType.CopyFrom(DrawArea.LineTypes.Find(lineType));
        }

        /// <summary>
        /// Reads past one APPID record, up to and including the code 0 after it: the drawing keeps
        /// no registered application names.
        /// </summary>
        public void ReadAppIdTable(StreamReader reader)
        {
            while (ReadEntry(reader) != "0")
            {
                ReadRawValue(reader);
            }
        }

        /// <summary>
        /// Reads past the CLASSES section up to its ENDSEC: the drawing keeps no class records.
        /// </summary>
        public void ReadClasses(StreamReader reader)
        {
            string code;
            string value;
            do
            {
                code = ReadEntry(reader);
                value = ReadValue(reader);
            }
            while (code != "0" || value != "ENDSEC");
        }

        /// <summary>
        /// Reads a BLOCK record and the entities after it up to and including its ENDBLK record.
        /// The entities are moved so that the block's base point lies at the origin, where an
        /// insert places it.
        /// </summary>
        public sdBlock ReadBlock(StreamReader reader)
        {
            string name = "";
            Point3D basePoint = new Point3D(0, 0, 0);
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "2": name = ReadRawValue(reader); break;
                    case "10": basePoint.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": basePoint.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": basePoint.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadRawValue(reader); break;
                }
            }
            List<sdBase> entities = new List<sdBase>();
            string record = ReadValue(reader);
            while (record != "ENDBLK")
            {
                sdBase entity = null;
                switch (record)
                {
                    case "LINE": entity = ReadLine(reader); break;
                    case "CIRCLE": entity = ReadCircle(reader); break;
                    case "ARC": entity = ReadArc(reader); break;
                    case "ELLIPSE": entity = ReadEllipse(reader); break;
                    case "SOLID": entity = ReadSolid(reader); break;
                    case "3DFACE": entity = Read3DFace(reader); break;
                    case "LWPOLYLINE": entity = ReadLwPolyline(reader); break;
                    case "POLYLINE": entity = ReadPolyline(reader); break;
                    case "INSERT": entity = ReadInsert(reader, DrawArea); break;
                    case "TEXT": entity = ReadText(reader); break;
                    case "MTEXT": entity = ReadMText(reader); break;
                    case "LEADER": entity = ReadLeader(reader); break;
                    case "HATCH": entity = ReadHatch(reader); break;
                    case "POINT": entity = ReadPoint(reader); break;
                    case "SPLINE": entity = ReadSpline(reader); break;
                    case "DIMENSION": entity = ReadDimension(reader); break;
                    default:
                        while (ReadEntry(reader) != "0")
                        {
                            ReadRawValue(reader);
                        }
                        break;
                }
                if (entity != null)
                {
                    entity.Move(new Point3D(-basePoint.x, -basePoint.y, -basePoint.z));
                    entities.Add(entity);
                }
                record = ReadValue(reader);
            }
            while (ReadEntry(reader) != "0")
            {
                ReadRawValue(reader);
            }
            sdBlock block = new sdBlock();
            block.Name = name;
            block.Entities = entities;
            block.BlockEntities = entities;
            return block;
        }
    }
}
