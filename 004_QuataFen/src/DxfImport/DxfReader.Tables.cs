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
        public void ReadLayers(StreamReader a0)
        {
            string name = "";
            int flags = 0;
            int color = 7;
            string lineType = "";
            int lineWeight = 0;
            EntityContext context = new EntityContext();
            string code;
            while ((code = ReadEntry(a0)) != "0")
            {
                switch (code)
                {
                    case "2": name = ReadRawValue(a0); break;
                    case "70": flags = ParseInt(ReadValue(a0)); break;
                    case "62": color = ParseInt(ReadValue(a0)); break;
                    case "6": lineType = ReadRawValue(a0); break;
                    case "370": lineWeight = ParseInt(ReadValue(a0)); break;
                    default:
                        if (SkipCommonGroup(code, a0, context) != 1)
                        {
                            ReadRawValue(a0);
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
        public void ReadAppIdTable(StreamReader a0)
        {
            while (ReadEntry(a0) != "0")
            {
                ReadRawValue(a0);
            }
        }

        /// <summary>
        /// Reads past the CLASSES section up to its ENDSEC: the drawing keeps no class records.
        /// </summary>
        public void ReadClasses(StreamReader a0)
        {
            string code;
            string value;
            do
            {
                code = ReadEntry(a0);
                value = ReadValue(a0);
            }
            while (code != "0" || value != "ENDSEC");
        }

        /// <summary>
        /// Reads a BLOCK record and the entities after it up to and including its ENDBLK record.
        /// The entities are moved so that the block's base point lies at the origin, where an
        /// insert places it.
        /// </summary>
        public sdBlock ReadBlock(StreamReader a0)
        {
            string name = "";
            Point3D basePoint = new Point3D(0, 0, 0);
            string code;
            while ((code = ReadEntry(a0)) != "0")
            {
                switch (code)
                {
                    case "2": name = ReadRawValue(a0); break;
                    case "10": basePoint.x = ParseDouble(ReadRawValue(a0)); break;
                    case "20": basePoint.y = ParseDouble(ReadRawValue(a0)); break;
                    case "30": basePoint.z = ParseDouble(ReadRawValue(a0)); break;
                    default: ReadRawValue(a0); break;
                }
            }
            List<sdBase> entities = new List<sdBase>();
            string record = ReadValue(a0);
            while (record != "ENDBLK")
            {
                sdBase entity = null;
                switch (record)
                {
                    case "LINE": entity = ReadLine(a0); break;
                    case "CIRCLE": entity = ReadCircle(a0); break;
                    case "ARC": entity = ReadArc(a0); break;
                    case "ELLIPSE": entity = ReadEllipse(a0); break;
                    case "SOLID": entity = ReadSolid(a0); break;
                    case "3DFACE": entity = Read3DFace(a0); break;
                    case "LWPOLYLINE": entity = ReadLwPolyline(a0); break;
                    case "POLYLINE": entity = ReadPolyline(a0); break;
                    case "INSERT": entity = ReadInsert(a0, DrawArea); break;
                    case "TEXT": entity = ReadText(a0); break;
                    case "MTEXT": entity = ReadMText(a0); break;
                    case "LEADER": entity = ReadLeader(a0); break;
                    case "HATCH": entity = ReadHatch(a0); break;
                    case "POINT": entity = ReadPoint(a0); break;
                    case "SPLINE": entity = ReadSpline(a0); break;
                    case "DIMENSION": entity = ReadDimension(a0); break;
                    default:
                        while (ReadEntry(a0) != "0")
                        {
                            ReadRawValue(a0);
                        }
                        break;
                }
                if (entity != null)
                {
                    entity.Move(new Point3D(-basePoint.x, -basePoint.y, -basePoint.z));
                    entities.Add(entity);
                }
                record = ReadValue(a0);
            }
            while (ReadEntry(a0) != "0")
            {
                ReadRawValue(a0);
            }
            sdBlock block = new sdBlock();
            block.Name = name;
            block.Entities = entities;
            block.blockP = entities;
            return block;
        }
    }
}
