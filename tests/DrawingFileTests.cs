using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;

namespace QuataFen.Tests
{
    public class DrawingFileTests
    {
        private static string Bin
        {
            get { return Path.GetDirectoryName(new Uri(typeof(DrawingFileTests).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>Runs test on the document of a Transformation form that is not shown.</summary>
        private static T WithDocument<T>(Func<sdDocument, T> test)
        {
            return Ui.Run(() =>
            {
                using (Form form = new Transformation.Form1())
                {
                    return test(Forms.Document(form));
                }
            });
        }

        private static string Handle(int handle)
        {
            // written as DxfWriteContext.WriteHexValue writes it
            return handle.ToString(StringTable.StringTable.aml(59632));
        }

        private static List<KeyValuePair<string, string>> Pairs(string[] lines, int from, int to)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            for (int i = from; i + 1 < to; i += 2)
                pairs.Add(new KeyValuePair<string, string>(lines[i].Trim(), lines[i + 1]));
            return pairs;
        }

        [Fact]
        public void TransformationStartOpensItsDrawingAndShows()
        {
            Assert.True(File.Exists(Path.Combine(Bin, "MB_A-KlasseDim.dxf")));
            using (Licence.Granted())
            {
                string previous = Environment.CurrentDirectory;
                Environment.CurrentDirectory = Bin;
                try
                {
                    bool started = Forms.Run(() => new Transformation.Form1(), form => form.Visible && Forms.Document(form).UseAxis3D);
                    Assert.True(started);
                }
                finally
                {
                    Environment.CurrentDirectory = previous;
                }
            }
        }

        [Fact]
        public void TheShippedDrawingIsPlainDxfThatTheReaderOpens()
        {
            string file = Path.Combine(Bin, "MB_A-KlasseDim.dxf");
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(0, lines.Length % 2);
            List<KeyValuePair<string, string>> pairs = Pairs(lines, 0, lines.Length);
            foreach (KeyValuePair<string, string> pair in pairs)
                Assert.True(int.TryParse(pair.Key, out int code), pair.Key);
            Assert.Contains(new KeyValuePair<string, string>("0", "LINE"), pairs);
            Assert.Contains(new KeyValuePair<string, string>("0", "CIRCLE"), pairs);
            Assert.Equal(new KeyValuePair<string, string>("0", "EOF"), pairs[pairs.Count - 1]);
            using (Licence.Granted())
            {
                WithDocument(document =>
                {
                    document.OpenFile(file);
                    return 0;
                });
            }
        }

        [Fact]
        public void LayersAndTheCurrentLayerComeInFromTheHeaderAndTables()
        {
            string[] dxf =
            {
                "0", "SECTION", "2", "HEADER", "9", "$CLAYER", "8", "Walls", "0", "ENDSEC",
                "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER", "5", "2", "70", "2",
                "0", "LAYER", "5", "10", "100", "AcDbSymbolTableRecord", "2", "Walls", "70", "1", "62", "3", "6", "CONTINUOUS",
                "0", "LAYER", "5", "11", "2", "Doors", "70", "6", "62", "5", "420", "255",
                "0", "ENDTAB", "0", "ENDSEC", "0", "EOF",
            };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
            File.WriteAllLines(file, dxf);
            try
            {
                using (Licence.Granted())
                {
                    string result = WithDocument(document =>
                    {
                        document.OpenFile(file);
                        sdLayer walls = document.Layers.Find("Walls");
                        sdLayer doors = document.Layers.Find("Doors");
                        return document.ActiveLayerStr + " " + walls.LineColor.ColorIndex + " " + walls.Frozen + " " + walls.Locked
                            + " " + doors.LineColor.ColorIndex + " " + doors.Frozen + " " + doors.Locked + " " + document.Layers.Find("LAYER");
                    });
                    Assert.Equal("Walls 3 True False 5 True True ", result);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedDxfPairsItsGroupsAndWritesEachLayerUnderTheNextHandle()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                using (Licence.Granted())
                {
                    WithDocument(document =>
                    {
                        sdLayer walls = document.Layers.Add("Walls");
                        walls.LineColor.ColorIndex = 3;
                        walls.Frozen = true;
                        sdLayer doors = document.Layers.Add("Doors");
                        doors.LineColor.ColorIndex = 140;
                        doors.Locked = true;
                        document.ActiveDimStyle.TextHeight = 3.5;
                        document.SaveDxf(file, DXFVersion.ver2000);
                        return 0;
                    });
                    string[] lines = File.ReadAllLines(file);
                    Assert.Equal(0, lines.Length % 2);
                    int header = Array.IndexOf(lines, "ENDSEC") + 1;
                    List<KeyValuePair<string, string>> pairs = Pairs(lines, 0, header);
                    Assert.Equal(new KeyValuePair<string, string>("2", "HEADER"), pairs[1]);
                    foreach (KeyValuePair<string, string> pair in pairs)
                        Assert.True(int.TryParse(pair.Key, out int code), pair.Key);
                    int height = pairs.IndexOf(new KeyValuePair<string, string>("9", "$DIMTXT"));
                    Assert.Equal(new KeyValuePair<string, string>("40", (3.5).ToString()), pairs[height + 1]);

                    // one record for each layer, in order of name, each under the next handle
                    List<string> records = new List<string>();
                    for (int i = 0; i + 1 < lines.Length; i++)
                    {
                        if (lines[i] != "0" || lines[i + 1] != "LAYER")
                            continue;
                        Dictionary<string, string> record = new Dictionary<string, string>();
                        foreach (KeyValuePair<string, string> pair in Pairs(lines, i + 2, i + 16))
                            record[pair.Key] = pair.Value;
                        records.Add(record["5"] + " " + record["2"] + " " + record["70"] + " " + record["62"] + " " + record["6"]);
                    }
                    Assert.Equal(new[]
                    {
                        Handle(255) + " 0 0 7 Continuous",
                        Handle(256) + " Doors 4 140 Continuous",
                        Handle(257) + " Walls 1 3 Continuous",
                    }, records);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedEntitiesFollowTheLayersWithTheirHandlesAndCoordinates()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                using (Licence.Granted())
                {
                    int[] written = WithDocument(document =>
                    {
                        sdLine first = document.AddLine(new Point3D(1.5, 2, 0), new Point3D(-4, 8.25, 0));
                        sdLine second = document.AddLine(new Point3D(0, 0, 0), new Point3D(0, 7, 3));
                        document.SaveDxf(file, DXFVersion.ver2000);
                        return new[] { first.Handle, second.Handle };
                    });
                    // layer 0 takes 255
                    Assert.Equal(new[] { 256, 257 }, written);
                    string[] lines = File.ReadAllLines(file);
                    Assert.Equal(0, lines.Length % 2);
                    int line = Array.IndexOf(lines, "LINE");
                    Assert.Equal("0", lines[line - 1].Trim());
                    List<KeyValuePair<string, string>> pairs = Pairs(lines, line + 1, Array.IndexOf(lines, "LINE", line + 1) - 1);
                    Assert.Contains(new KeyValuePair<string, string>("5", Handle(256)), pairs);
                    Assert.Contains(new KeyValuePair<string, string>("10", (1.5).ToString()), pairs);
                    Assert.Contains(new KeyValuePair<string, string>("11", (-4.0).ToString()), pairs);
                    Assert.Contains(new KeyValuePair<string, string>("21", (8.25).ToString()), pairs);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Each entity as its kind, layer, colour and the points it is drawn from, rounded; the
        /// layers as name, colour, frozen and line type.
        /// </summary>
        private static List<string> Drawing(sdDocument document)
        {
            List<string> result = new List<string>();
            foreach (sdBase entity in document.Entities)
            {
                Point3D[] points = null;
                entity.GetGeneratedPoints(ref points);
                result.Add(entity.GetType().Name + " " + entity.LayerName + " " + entity.LineColor.ByColor + " " + entity.LineColor.ColorIndex
                    + " " + entity.LineColor.RGBColor.ToArgb() + " " + points.Length + ": "
                    + string.Join(" ", Array.ConvertAll(points, p => Math.Round(p.x, 6) + "," + Math.Round(p.y, 6) + "," + Math.Round(p.z, 6))));
            }
            List<string> layers = new List<string>();
            foreach (sdLayer layer in document.Layers.Layers.Values)
                layers.Add(layer.Name + " " + layer.LineColor.ColorIndex + " " + layer.Frozen + " " + layer.LineType.Name);
            layers.Sort();
            result.AddRange(layers);
            return result;
        }

        /// <summary>
        /// A line, circle and arc on their own layers, a polyline with a bulge, a text, a hatch
        /// with a hole, an insert of a block of a circle and a line, and a box solid.
        /// </summary>
        private static void Draw(sdDocument document)
        {
            document.Layers.Add("Walls").LineColor.ColorIndex = 3;
            document.Layers.Find("Walls").Frozen = true;
            document.ActiveLayerStr = "Walls";
            document.AddLine(new Point3D(1.5, 2, 0), new Point3D(-4, 8.25, 1));
            document.ActiveLayerStr = "0";
            document.AddCircle(new Point3D(3, 4, 0), 2.5).LineColor.ColorIndex = 5;
            document.AddArc(new Point3D(-1, 1, 0), 30, 200, 4).LineColor.FromSystemColor(System.Drawing.Color.FromArgb(12, 34, 56));
            sdLwPolyline polyline = document.AddLwPolyline();
            polyline.AddVertex(new Point3D(0, 0, 0));
            polyline.AddVertex(new Point3D(10, 0, 0));
            polyline.AddVertex(new Point3D(10, 10, 0));
            polyline.LineSections[1].Bulge = 0.5;
            polyline.LineSections[0].SetValue(1, 2, 0);
            document.AddText("Files", new Point3D(2, -3, 0), 1.5);
            sdPolyhatch hatch = document.AddPolyhatch();
            hatch.HatchPattern = document.HatchPatterns[1];
            hatch.AddPolyPath(new Point3DList(new[] { new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0), new Point3D(0, 10, 0) }), 0);
            hatch.AddPolyPath(sdCircle.GetCirclePoint(12, new Point3D(5, 5, 0), 2), 1);
            hatch.RegenAll();
            sdBlock block = document.AddBlock(new List<sdBase> { document.AddCircle(new Point3D(1, 1, 0), 1), document.AddLine(new Point3D(0, 0, 0), new Point3D(2, 0, 0)) },
                "Mark", new Point3D(1, 0, 0), QuataFen.Objects.Constants.AddBlockType.delete);
            sdInsert insert = document.AddInsert(block);
            insert.Rotate(new Point3D(0, 0, 0), new Point3D(0, 0, 1), 30);
            insert.Move(new Point3D(20, 5, 0));
            insert.RegenAll();
            document.AddSolidBox(new Point3D(20, 20, 0), 10, 10, 10);
        }

        [Fact]
        public void DrawingSavedAsSdOpensInANewDocumentAsItWas()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sd");
            try
            {
                using (Licence.Granted())
                {
                    List<string> saved = WithDocument(document =>
                    {
                        Draw(document);
                        document.SaveFile(file);
                        return Drawing(document);
                    });
                    List<string> opened = WithDocument(document =>
                    {
                        document.OpenFile(file);
                        return Drawing(document);
                    });
                    Assert.Equal(8, saved.FindAll(line => line.Contains(":")).Count);
                    Assert.Equal(saved, opened);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(3, 0)]
        [InlineData(-1, 1)]
        [InlineData(-1, 200)]
        public void DamagedOrCutShortSdFileFailsAndLeavesTheDocumentAsItWas(int at, int cut)
        {
            // at: the byte set to a version no reader knows (the file's own version, 0, or none);
            // cut: how many bytes in from the end the file stops.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sd");
            try
            {
                using (Licence.Granted())
                {
                    string[] result = WithDocument(document =>
                    {
                        Draw(document);
                        document.SaveFile(file);
                        byte[] bytes = File.ReadAllBytes(file);
                        if (at >= 0)
                            bytes[at] = 7;
                        Array.Resize(ref bytes, bytes.Length - cut);
                        File.WriteAllBytes(file, bytes);
                        List<string> before = Drawing(document);
                        Exception failure = Assert.ThrowsAny<Exception>(() => document.OpenFile(file));
                        return new[] { failure.Message, Drawing(document).SequenceEqual(before).ToString() };
                    });
                    Assert.Equal(new[] { QuataFen.Objects.ResString.GetResString("ExceptionDeserialize"), "True" }, result);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RecomputedBoundsAreTheDrawingsExtentsWithFourRedRectanglesOnThem()
        {
            using (Licence.Granted())
            {
                string previous = Environment.CurrentDirectory;
                Environment.CurrentDirectory = Bin;
                try
                {
                    string[] result = Forms.Run(() => new Transformation.Form1(), form =>
                    {
                        sdDocument document = Forms.Document(form);
                        document.AddLine(new Point3D(-2, 1, 0), new Point3D(6, 3, 4));
                        document.AddCircle(new Point3D(0, 0, 0), 5);
                        int before = document.Entities.Count;
                        Forms.Click(form, "button2_Click_2");
                        sdBox box = document.GetBoundingBox();
                        List<string> added = new List<string> { Text(Round(box.min)) + " " + Text(Round(box.max)) };
                        for (int i = before; i < document.Entities.Count; i++)
                        {
                            sdPolyline rectangle = (sdPolyline)document.Entities[i];
                            added.Add(rectangle.Closed + " " + rectangle.LineColor.RGBColor.Name + ": "
                                + string.Join(", ", Array.ConvertAll(rectangle.VertexList.ToArray(), p => Text(Round(p)))));
                        }
                        return added.ToArray();
                    });
                    Assert.Equal(new[]
                    {
                        "-5 -5 0 6 5 4",
                        "True Red: -5 -5 0, -5 5 0, 6 5 0, 6 -5 0",
                        "True Red: -5 -5 4, -5 5 4, 6 5 4, 6 -5 4",
                        "True Red: -5 -5 0, -5 -5 4, -5 5 4, -5 5 0",
                        "True Red: 6 -5 0, 6 -5 4, 6 5 4, 6 5 0",
                    }, result);
                }
                finally
                {
                    Environment.CurrentDirectory = previous;
                }
            }
        }

        /// <summary>The groups of the first record of that name in a saved DXF file, each code with its values.</summary>
        private static Dictionary<string, List<string>> Record(string[] lines, string name)
        {
            Dictionary<string, List<string>> groups = new Dictionary<string, List<string>>();
            int start = 0;
            while (lines[start].Trim() != "0" || lines[start + 1] != name)
                start++;
            for (int i = start + 2; i + 1 < lines.Length && lines[i].Trim() != "0"; i += 2)
            {
                if (!groups.ContainsKey(lines[i].Trim()))
                    groups[lines[i].Trim()] = new List<string>();
                groups[lines[i].Trim()].Add(lines[i + 1]);
            }
            return groups;
        }

        [Theory]
        [InlineData("LINE", "10 1.5|20 2|30 0|11 -4|21 8.25|31 1")]
        [InlineData("CIRCLE", "10 3|20 4|40 2.5|230 1")]
        [InlineData("ARC", "40 4|50 120|51 290")]
        [InlineData("LWPOLYLINE", "90 3|70 1|10 0|10 10|20 10|40 1|41 2|42 0.5")]
        [InlineData("SOLID", "10 0|20 0|11 1|21 0|12 0|22 1|13 1|23 1")]
        [InlineData("TEXT", "1 Files|40 1.5|50 90|10 2|20 -3")]
        [InlineData("INSERT", "2 Mark|41 2|42 2|50 30|10 20|20 5")]
        public void EachEntityKindIsWrittenAsItsDxfRecord(string name, string groups)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                using (Licence.Granted())
                {
                    WithDocument(document =>
                    {
                        switch (name)
                        {
                            case "LINE": document.AddLine(new Point3D(1.5, 2, 0), new Point3D(-4, 8.25, 1)); break;
                            case "CIRCLE": document.AddCircle(new Point3D(3, 4, 0), 2.5); break;
                            case "ARC": document.AddArc(new Point3D(-1, 1, 0), 30, 200, 4).Rotate(new Point3D(-1, 1, 0), new Point3D(-1, 1, 1), -90); break;
                            case "SOLID": document.AddSolid(new Point3DList(new[] { new Point3D(0, 0, 0), new Point3D(1, 0, 0), new Point3D(1, 1, 0), new Point3D(0, 1, 0) })); break;
                            case "TEXT": document.AddText("Files", new Point3D(2, -3, 0), 1.5).Rotate(new Point3D(2, -3, 0), new Point3D(2, -3, 1), -90); break;
                            case "LWPOLYLINE":
                                sdLwPolyline polyline = document.AddLwPolyline();
                                polyline.AddVertex(new Point3D(0, 0, 0));
                                polyline.AddVertex(new Point3D(10, 0, 0));
                                polyline.AddVertex(new Point3D(10, 10, 0));
                                polyline.LineSections[1].Bulge = 0.5;
                                polyline.LineSections[0].SetValue(1, 2, 0);
                                polyline.Closed = true;
                                break;
                            case "INSERT":
                                sdBlock block = document.AddBlock(new List<sdBase> { document.AddLine(new Point3D(0, 0, 0), new Point3D(2, 0, 0)) },
                                    "Mark", new Point3D(0, 0, 0), QuataFen.Objects.Constants.AddBlockType.delete);
                                sdInsert insert = document.AddInsert(block);
                                insert.ApplyMatrix(Scale(2));
                                insert.Rotate(new Point3D(0, 0, 0), new Point3D(0, 0, 1), -30);
                                insert.Move(new Point3D(20, 5, 0));
                                break;
                        }
                        document.SaveDxf(file, DXFVersion.ver2000);
                        return 0;
                    });
                    Dictionary<string, List<string>> record = Record(File.ReadAllLines(file), name);
                    foreach (string group in groups.Split('|'))
                    {
                        string code = group.Substring(0, group.IndexOf(' '));
                        string value = group.Substring(group.IndexOf(' ') + 1);
                        double number;
                        Assert.True(record.ContainsKey(code), name + " " + code);
                        Assert.Contains(record[code], written => double.TryParse(value, out number)
                            ? Math.Abs(double.Parse(written) - number) < 1e-9 : written == value);
                    }
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedImagesNameTheDefinitionOfTheirPictureThatTheDictionaryLists()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
            string picture = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            try
            {
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 2))
                    bitmap.Save(picture);
                using (Licence.Granted())
                {
                    WithDocument(document =>
                    {
                        sdTextureItem texture = document.TextureMng.Add(picture);
                        document.AddImage(texture, new Point3D(0, 0, 0), 8, 0);
                        document.AddImage(texture, new Point3D(10, 0, 0), 4, 0);
                        document.SaveDxf(file, DXFVersion.ver2000);
                        return 0;
                    });
                    string[] lines = File.ReadAllLines(file);
                    List<string> images = new List<string>();
                    for (int i = 0; i + 1 < lines.Length; i++)
                        if (lines[i].Trim() == "0" && lines[i + 1] == "IMAGE")
                            images.Add(Pairs(lines, i + 2, lines.Length).TakeWhile(p => p.Key != "0").Where(p => p.Key == "340" || p.Key == "13" || p.Key == "11")
                                .Aggregate("", (text, p) => text + " " + p.Key + "=" + p.Value));
                    Dictionary<string, List<string>> definition = Record(lines, "IMAGEDEF");
                    Dictionary<string, List<string>> dictionary = Record(lines, "DICTIONARY");
                    string handle = definition["5"][0];
                    Assert.Equal(new[] { " 11=2 13=4 340=" + handle, " 11=1 13=4 340=" + handle }, images);
                    Assert.Equal(new[] { Path.GetFullPath(picture) }, definition["1"]);
                    Assert.Equal(new[] { handle }, dictionary["350"]);
                    Assert.Equal(dictionary["5"], definition["330"]);
                }
            }
            finally
            {
                File.Delete(file);
                File.Delete(picture);
            }
        }

        private static readonly Type Reader = typeof(sdDrawArea).Assembly.GetType("DxfImport.DxfReader");

        /// <summary>A reader of the DXF reader for document, as LoadEntities makes one.</summary>
        private static object NewReader(sdDocument document)
        {
            object reader = System.Activator.CreateInstance(Reader);
            Reader.GetField("DrawArea", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reader, document);
            return reader;
        }

        /// <summary>
        /// Reads the groups of one record, given from after its name, with the reader method of
        /// that name; the record ends at the next code 0. Values are whole and positive: the
        /// number format's decimal separator and minus sign are hidden strings here.
        /// </summary>
        [Theory]
        [InlineData("ReadText", "8|Walls|1|Files|10|2|20|3|40|2|50|90|62|3", "sdText Walls 3: 2 3 0, x 0 1 0")]
        [InlineData("ReadMText", "8|Walls|1|Files|10|2|20|3|40|2|11|0|21|1", "sdMText Walls 256: 2 3 0, x 0 1 0")]
        [InlineData("ReadMText", "3|Fi|1|les|10|2|20|3|40|2|50|0|210|1|220|0|230|0", "sdMText 0 256: 2 3 0, x 0 1 0")]
        [InlineData("ReadSpline", "70|1|10|0|20|0|10|4|20|0|11|1|21|1|11|3|21|2", "sdPolyline 0 256: 1 1 0, 3 2 0, closed")]
        [InlineData("ReadSpline", "10|0|20|0|30|1|10|4|20|0|30|1", "sdPolyline 0 256: 0 0 1, 4 0 1")]
        [InlineData("ReadPoint", "8|Walls|10|1|20|2|30|3", "sdPolyhatch Walls 256: 1 2 3")]
        public void DxfRecordsAreReadIntoTheirEntities(string method, string groups, string expected)
        {
            using (Licence.Granted())
            {
                string read = WithDocument(document =>
                {
                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes(groups.Replace("|", "\n") + "\n0\n");
                    sdBase entity;
                    using (StreamReader stream = new StreamReader(new MemoryStream(bytes)))
                        entity = (sdBase)Reader.GetMethod(method).Invoke(NewReader(document), new object[] { stream });
                    string text = entity.GetType().Name + " " + entity.LayerName + " " + entity.LineColor.ColorIndex + ": "
                        + string.Join(", ", Array.ConvertAll(entity.VertexList.ToArray(), p => Text(Round(p))));
                    if (entity is sdText)
                        text += ", x " + Text(Round(sdMath.Vector(entity.kEIFujQ3O[0], entity.kEIFujQ3O[3])))
                            + (entity is sdMText ? " " + ((sdMText)entity).Text : "");
                    if (entity.Closed)
                        text += ", closed";
                    return text;
                });
                Assert.Equal(expected, read.Replace(" Files", ""));
            }
        }

        /// <summary>
        /// An arc of a hatch boundary from the bulge of its polyline path: it runs from the first
        /// point to the second, turning through four times the arc tangent of the bulge,
        /// counter-clockwise when the bulge is positive.
        /// </summary>
        [Theory]
        [InlineData(1.0)]
        [InlineData(-1.0)]
        [InlineData(0.25)]
        [InlineData(-3.0)]
        public void BulgeArcsRunFromTheirStartToTheirEndThroughTheirAngle(double bulge)
        {
            using (Licence.Granted())
            {
                double[] result = WithDocument(document =>
                {
                    Point3D start = new Point3D(1, 2, 0), end = new Point3D(4, -2, 0);
                    sdMatrix identity = new sdMatrix();
                    identity.SetIdentity();
                    sdArc arc = (sdArc)Reader.GetMethod("ZiL15eu4Z").Invoke(NewReader(document), new object[] { start, end, identity, bulge });
                    arc.ff(true);
                    Point3DList points = new Point3DList();
                    arc.GetAllPoint(points);
                    Point3D centre = arc.VertexList[0];
                    double turn = 0;
                    for (int i = 0; i + 1 < points.Count; i++)
                    {
                        Point3D a = sdMath.Vector(points[i], centre), b = sdMath.Vector(points[i + 1], centre);
                        turn += Math.Atan2(sdMath.CrossProduct(a, b).z, sdMath.Dot(a, b));
                    }
                    return new[] { points[0].Distance(start), points[points.Count - 1].Distance(end), turn };
                });
                Assert.Equal(0, result[0], 9);
                Assert.Equal(0, result[1], 9);
                Assert.Equal(4 * Math.Atan(bulge), result[2], 9);
            }
        }

        private static sdMatrix Scale(double factor)
        {
            sdMatrix matrix = new sdMatrix();
            matrix.Scale(factor, factor, factor, new Point3D(0, 0, 0));
            return matrix;
        }

        private static Point3D Round(Point3D p)
        {
            return new Point3D(Math.Round(p.x, 9), Math.Round(p.y, 9), Math.Round(p.z, 9));
        }

        /// <summary>
        /// A 3DS file: main chunk, a version chunk, the editor chunk with a material chunk to step
        /// over and two objects, each a triangle mesh with a local frame chunk before its vertices
        /// and a smoothing chunk inside its faces.
        /// </summary>
        private static string Write3ds()
        {
            Func<ushort, byte[][], byte[]> chunk = (id, parts) =>
            {
                MemoryStream body = new MemoryStream();
                foreach (byte[] part in parts)
                    body.Write(part, 0, part.Length);
                MemoryStream whole = new MemoryStream();
                BinaryWriter w = new BinaryWriter(whole);
                w.Write(id);
                w.Write((uint)(body.Length + 6));
                w.Write(body.ToArray());
                return whole.ToArray();
            };
            Func<Action<BinaryWriter>, byte[]> data = write =>
            {
                MemoryStream s = new MemoryStream();
                write(new BinaryWriter(s));
                return s.ToArray();
            };
            Func<string, float[], ushort[], byte[]> mesh = (name, points, corners) =>
                chunk(0x4000, new[]
                {
                    data(w => { w.Write(name.ToCharArray()); w.Write((byte)0); }),
                    chunk(0x4100, new[]
                    {
                        chunk(0x4160, new[] { data(w => { for (int i = 0; i < 12; i++) w.Write(9f); }) }),
                        chunk(0x4110, new[] { data(w => { w.Write((ushort)(points.Length / 3)); foreach (float f in points) w.Write(f); }) }),
                        chunk(0x4120, new[]
                        {
                            data(w => { w.Write((ushort)(corners.Length / 3)); for (int i = 0; i < corners.Length; i += 3) { w.Write(corners[i]); w.Write(corners[i + 1]); w.Write(corners[i + 2]); w.Write((ushort)7); } }),
                            chunk(0x4150, new[] { data(w => { w.Write(0); w.Write(0); }) }),
                        }),
                    }),
                });
            byte[] file = chunk(0x4D4D, new[]
            {
                chunk(0x0002, new[] { data(w => w.Write(3)) }),
                chunk(0x3D3D, new[]
                {
                    chunk(0xAFFF, new[] { data(w => w.Write(new byte[40])) }),
                    mesh("Quad", new float[] { 0, 0, 0, 10, 0, 0, 10, 5, 0, 0, 5, 2.5f }, new ushort[] { 0, 1, 2, 0, 2, 3 }),
                    mesh("Tri", new float[] { -1, -2, -3, 4, 5, 6, 7, 8, 9.5f }, new ushort[] { 2, 1, 0 }),
                }),
            });
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".3ds");
            File.WriteAllBytes(path, file);
            return path;
        }

        private static readonly string[] Quad = { "0 0 0", "10 0 0", "10 5 0", "0 5 2.5" };
        private static readonly string[] QuadFaces = { "1 2 3 3", "1 3 4 4" };

        private static string Text(Point3D p)
        {
            return p.x + " " + p.y + " " + p.z;
        }

        [Fact]
        public void StudioChunksGiveEachMeshItsVerticesAndFaces()
        {
            string file = Write3ds();
            try
            {
                using (Licence.Granted())
                {
                    Type type = typeof(sdDrawArea).Assembly.GetType("ModelParsing.StudioFileReader");
                    object reader = System.Activator.CreateInstance(type, file);
                    List<Point3DList> vertices = (List<Point3DList>)type.GetField("Vertices", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader);
                    List<List<Face3d>> faces = (List<List<Face3d>>)type.GetField("Faces", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader);
                    Assert.Equal(2, vertices.Count);
                    Assert.Equal(Quad, Array.ConvertAll(vertices[0].ToArray(), Text));
                    Assert.Equal(QuadFaces, faces[0].ConvertAll(f => string.Join(" ", f.fy)).ToArray());
                    Assert.Equal(new[] { "-1 -2 -3", "4 5 6", "7 8 9.5" }, Array.ConvertAll(vertices[1].ToArray(), Text));
                    Assert.Equal(new[] { "3 2 1 1" }, faces[1].ConvertAll(f => string.Join(" ", f.fy)).ToArray());

                    // a chunk longer than what holds it is refused
                    byte[] bytes = File.ReadAllBytes(file);
                    Array.Resize(ref bytes, bytes.Length - 2);
                    File.WriteAllBytes(file, bytes);
                    TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => System.Activator.CreateInstance(type, file));
                    Assert.IsType<InvalidDataException>(refused.InnerException);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OpeningAStudioFileAddsAPolyfaceForEachMesh()
        {
            string file = Write3ds();
            try
            {
                using (Licence.Granted())
                {
                    string[] result = WithDocument(document =>
                    {
                        document.OpenFile(file);
                        sdPolyface quad = (sdPolyface)document.Entities[0];
                        return new[]
                        {
                            document.Entities.Count.ToString(),
                            string.Join(",", Array.ConvertAll(quad.VertexList.ToArray(), Text)),
                            string.Join(",", quad.FaceList.ConvertAll(f => string.Join(" ", f.fy))),
                        };
                    });
                    // The polyface keeps the one-based face indices it is given as zero-based.
                    Assert.Equal(new[] { "2", string.Join(",", Quad), "0 1 2 2,0 2 3 3" }, result);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
