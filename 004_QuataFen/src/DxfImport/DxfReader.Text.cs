/*
 * Builds text entities from DXF code and value pairs. ReadText and ReadMText each read pairs until
 * a code of 0 and keep the geometry, text and style groups they know. Every other code goes to
 * ReadHeadGroup, which collects shared entity fields in an EntityHead. After the loop each method
 * builds its entity, takes the named style from the drawing's TextStyles with ActiveTextStyle as
 * the fallback, and applies the head through ApplyHead. ReadMText also stores the finished text in
 * AnnotationsByHandle under the head's label.
 */
using System;
using System.IO;
using System.Text;
using ColorStyle;
using QuataFen.Objects;
using QuataFen.sdGeometry;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>
        /// Reads a TEXT: its left baseline point, height, text and turn in the object coordinate
        /// system of its extrusion, in the style it names (the drawing's active style when the
        /// drawing has none of that name).
        /// </summary>
        public sdText ReadText(StreamReader reader)
        {
            // These defaults stand when a record lacks a group: the insertion at the origin,
            // height 1, no turn, and an extrusion along +Z.
            Point3D insertion = new Point3D(0, 0, 0);
            Point3D extrusion = new Point3D(0, 0, 1);
            string value = "";
            double height = 1;
            double rotation = 0;
            string style = "";
            EntityHead head = new EntityHead();
            string code;
            // Groups are read only up to the first code 0, so the switch sees just this record's
            // pairs.
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "1": value = ReadRawValue(reader); break;
                    case "10": insertion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": insertion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": insertion.z = ParseDouble(ReadRawValue(reader)); break;
                    case "40": height = ParseDouble(ReadRawValue(reader)); break;
                    case "50": rotation = ParseDouble(ReadRawValue(reader)); break;
                    case "7": style = ReadRawValue(reader); break;
                    case "210": extrusion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "220": extrusion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "230": extrusion.z = ParseDouble(ReadRawValue(reader)); break;
                    // Codes not handled above are passed with the reader to ReadHeadGroup, which
                    // records them in head for ApplyHead to use later.
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            sdText text = new sdText(value, insertion, height, rotation);
            // When Find yields null for the name, the drawing's active style is used instead.
            text.FontType = DrawArea.TextStyles.Find(style) ?? DrawArea.ActiveTextStyle;
            sdMatrix ocs = new sdMatrix();
            // The matrix is filled from the extrusion vector, and the text read in object
            // coordinates is transformed by it before the head is applied.
            sdMath.GetOcsMatrix(extrusion, ocs);
            text.ApplyMatrix(ocs);
            ApplyHead(text, head);
            return text;
        }

        /// <summary>
        /// Reads an MTEXT: its top left corner, height and text, the parts under group 3 first,
        /// in the style it names; its reading direction is the X axis direction when the record
        /// gives one, else its turn (in radians) in the object coordinate system of its extrusion.
        /// The text is kept under its handle for the leader it may annotate.
        /// </summary>
        public sdMText ReadMText(StreamReader reader)
        {
            Point3D insertion = new Point3D(0, 0, 0);
            Point3D extrusion = new Point3D(0, 0, 1);
            Point3D direction = new Point3D(0, 0, 0);
            StringBuilder value = new StringBuilder();
            // Group 1 is held apart because it is added after every group 3 part, whatever order
            // the two arrive in.
            string last = "";
            double height = 1;
            double rotation = 0;
            string style = "";
            EntityHead head = new EntityHead();
            string code;
            while ((code = ReadEntry(reader)) != "0")
            {
                switch (code)
                {
                    case "1": last = ReadRawValue(reader); break;
                    // Group 3 parts are appended in the order they arrive.
                    case "3": value.Append(ReadRawValue(reader)); break;
                    case "10": insertion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "20": insertion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "30": insertion.z = ParseDouble(ReadRawValue(reader)); break;
                    case "11": direction.x = ParseDouble(ReadRawValue(reader)); break;
                    case "21": direction.y = ParseDouble(ReadRawValue(reader)); break;
                    case "31": direction.z = ParseDouble(ReadRawValue(reader)); break;
                    case "40": height = ParseDouble(ReadRawValue(reader)); break;
                    case "50": rotation = ParseDouble(ReadRawValue(reader)); break;
                    case "7": style = ReadRawValue(reader); break;
                    case "210": extrusion.x = ParseDouble(ReadRawValue(reader)); break;
                    case "220": extrusion.y = ParseDouble(ReadRawValue(reader)); break;
                    case "230": extrusion.z = ParseDouble(ReadRawValue(reader)); break;
                    default: ReadHeadGroup(code, reader, head); break;
                }
            }
            // Example: parts "ab" and "cd" under group 3 and "ef" under group 1 give "abcdef".
            value.Append(last);
            Point3D normal = extrusion;
            normal.Normalize();
            // A direction still at all zeros means no group 11, 21 or 31 gave a nonzero value, so
            // the turn is used instead. A rotation of π/2 gives (0, 1, 0), which is then carried
            // through the extrusion's object coordinate matrix.
            if (direction.x == 0 && direction.y == 0 && direction.z == 0)
            {
                sdMatrix ocs = new sdMatrix();
                sdMath.GetOcsMatrix(extrusion, ocs);
                direction = new Point3D(Math.Cos(rotation), Math.Sin(rotation), 0);
                ocs.TransFormPts(ref direction);
            }
            direction.Normalize();
            // Up is the cross product of normal and direction. With normal (0, 0, 1) and direction
            // (1, 0, 0) it is (0, 1, 0).
            Point3D up = sdMath.CrossProduct(normal, direction);
            up.Normalize();
            sdMText text = new sdMText(value.ToString(), insertion, height);
            // The frame holds the ends of the unit direction, up and normal vectors measured from
            // the insertion, followed by the insertion itself.
            text.Frame = new Point3D[] { insertion + direction, insertion + up, insertion + normal, insertion };
            text.FontType = DrawArea.TextStyles.Find(style) ?? DrawArea.ActiveTextStyle;
            ApplyHead(text, head);
            // Regen runs only after the frame, style and head have been set, so it sees all of
            // them.
            text.Regen();
            // The key is the label that ReadHeadGroup collected into head from this record.
            AnnotationsByHandle[head.Label] = text;
            return text;
        }
    }
}
