/*
 * Tests the drawing program's file handling against the document of a Transformation form. It
 * covers DXF open and save, DXF number output under a comma culture, saving and reopening the .sd
 * format whole and damaged, the bounds handler, and reading 3DS files. Tests that need a document
 * go through WithDocument, which builds the form, hands its document to a callback and disposes
 * the form afterwards. Callbacks therefore copy what they check into strings or lists. Drawing
 * flattens a document into comparable text, and Draw fills one with a fixed set of entities. The
 * 3DS tests share the file Write3ds builds and the Quad arrays, and temporary .sd and .3ds files
 * are deleted in finally blocks.
 */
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
        /// <summary>
        /// Folder holding the test assembly, taken from its CodeBase URI turned into a local path;
        /// the DXF sample and the bounds test's working directory come from here.
        /// </summary>
        private static string Bin
        {
            get { return Path.GetDirectoryName(new Uri(typeof(DrawingFileTests).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>Runs test on the document of a Transformation form that is not shown.</summary>
        private static T WithDocument<T>(Func<sdDocument, T> test)
        {
            // The form lives only for the using block, so test must turn what it checks into
            // strings or lists before returning rather than hand back live entities.
            return Ui.Run(() =>
            {
                using (Form form = new Transformation.Form1())
                {
                    return test(Forms.Document(form));
                }
            });
        }

        /// <summary>
        /// The reader's number format takes its ten digits from the string table, whose
        /// placeholders the framework refuses: no DXF reader can be made here.
        /// </summary>
        [Fact]
        public void ADxfOpenAddsNothingAndLeavesItsLogAndADxfSaveIsRefused()
        {
            using (Licence.Granted())
            {
                string[] result = WithDocument(document =>
                {
                    // The logger type is reached by name through the program's assembly; its log
                    // directory and file name come from two static methods called with no
                    // arguments.
                    Type logger = typeof(sdDrawArea).Assembly.GetType("App.Logging.ErrorLogger");
                    // where WriteToLog writes it
                    string log = Path.Combine((string)logger.GetMethod("GetLogDirectory").Invoke(null, null), (string)logger.GetMethod("GetLogFileName").Invoke(null, null));
                    // Log length before the open, zero when there is no log yet, so that only the
                    // text the open appends is checked.
                    int before = File.Exists(log) ? File.ReadAllText(log).Length : 0;
                    document.OpenFile(Path.Combine(Bin, "MB_A-KlasseDim.dxf"));
                    // The log is read unconditionally: the open is expected to have written to it,
                    // and ReadAllText throws if no log file exists.
                    string logged = File.ReadAllText(log).Substring(before);
                    File.Delete(log);
                    // A fresh temporary name, so File.Exists afterwards shows whether the refused
                    // save left a file behind.
                    string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dxf");
                    Assert.Throws<ArgumentException>(() => document.SaveDxf(file, DXFVersion.ver2000));
                    return new[] { document.Entities.Count.ToString(), logged, File.Exists(file).ToString() };
                });
                // The failed open added nothing, the log names an ArgumentException from the
                // DxfReader constructor, and no .dxf file was created.
                Assert.Equal("0", result[0]);
                Assert.Contains("System.ArgumentException", result[1]);
                Assert.Contains("DxfImport.DxfReader..ctor", result[1]);
                Assert.Equal("False", result[2]);
            }
        }

        /// <summary>The DXF output writes its reals with a point under a culture that uses a comma.</summary>
        [Fact]
        public void DxfOutputWritesRealsWithAPointWhateverTheCulture()
        {
            // The current culture is saved and swapped for de-DE, whose decimal separator is a
            // comma, then restored in finally so later code on this thread keeps its own.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                MemoryStream stream = new MemoryStream();
                // Disposing the writer flushes it before the stream's bytes are read; ToArray
                // still works on the closed MemoryStream.
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    Type type = typeof(sdDrawArea).Assembly.GetType("DxfOutput.DxfWriteContext");
                    // The write context is created by reflection with the StreamWriter as its
                    // constructor argument.
                    object context = System.Activator.CreateInstance(type, writer);
                    // The non-public WriteCoordinates is given code 10 and x, y, z; as asserted
                    // below, it writes each code and then its value, using codes 10, 20 and 30 for
                    // 1.5, -2.25 and 0.
                    type.GetMethod("WriteCoordinates", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(context, new object[] { 10, 1.5, -2.25, 0.0 });
                }
                // Splitting on the platform newline and dropping empty entries leaves just the
                // code and value lines; -2.25 must come out with a point, and 0.0 as plain 0.
                string[] lines = System.Text.Encoding.UTF8.GetString(stream.ToArray()).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "10", "1.5", "20", "-2.25", "30", "0" }, lines);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Each entity as its kind, layer, colour and the points it is drawn from, rounded; the
        /// layers as name, colour, frozen and line type.
        /// </summary>
        private static List<string> Drawing(sdDocument document)
        {
            // Built so two documents can be compared with Assert.Equal: one line per entity in
            // entity order, then the layer lines.
            List<string> result = new List<string>();
            foreach (sdBase entity in document.Entities)
            {
                // GetGeneratedPoints fills the null array passed by reference with the points the
                // entity is drawn from.
                Point3D[] points = null;
                entity.GetGeneratedPoints(ref points);
                // Colour is written three ways (by-colour flag, index and ARGB). Coordinates are
                // rounded to six places so tiny floating differences after a round trip do not
                // fail the comparison. Only entity lines carry a colon, which the save test
                // counts.
                result.Add(entity.GetType().Name + " " + entity.LayerName + " " + entity.LineColor.ByColor + " " + entity.LineColor.ColorIndex
                    + " " + entity.LineColor.RGBColor.ToArgb() + " " + points.Length + ": "
                    + string.Join(" ", Array.ConvertAll(points, p => Math.Round(p.x, 6) + "," + Math.Round(p.y, 6) + "," + Math.Round(p.z, 6))));
            }
            List<string> layers = new List<string>();
            foreach (sdLayer layer in document.Layers.Layers.Values)
                layers.Add(layer.Name + " " + layer.LineColor.ColorIndex + " " + layer.Frozen + " " + layer.LineType.Name);
            // Layers are sorted by their text so the layer dictionary's order does not matter.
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
            // Walls gets colour 3 and is frozen, so the round trip must keep both layer
            // properties; the line goes on Walls, and the later entities go back to layer 0.
            document.Layers.Add("Walls").LineColor.ColorIndex = 3;
            document.Layers.Find("Walls").Frozen = true;
            document.ActiveLayerStr = "Walls";
            document.AddLine(new Point3D(1.5, 2, 0), new Point3D(-4, 8.25, 1));
            document.ActiveLayerStr = "0";
            // A colour index on the circle and an RGB colour on the arc, so both ways of setting
            // an entity colour are saved.
            document.AddCircle(new Point3D(3, 4, 0), 2.5).LineColor.ColorIndex = 5;
            document.AddArc(new Point3D(-1, 1, 0), 30, 200, 4).LineColor.FromSystemColor(System.Drawing.Color.FromArgb(12, 34, 56));
            sdLwPolyline polyline = document.AddLwPolyline();
            polyline.AddVertex(new Point3D(0, 0, 0));
            polyline.AddVertex(new Point3D(10, 0, 0));
            polyline.AddVertex(new Point3D(10, 10, 0));
            // The bulge and SetValue change sections after the vertices are added, so the saved
            // file must keep section data and not only the vertices.
            polyline.LineSections[1].Bulge = 0.5;
            polyline.LineSections[0].SetValue(1, 2, 0);
            document.AddText("Files", new Point3D(2, -3, 0), 1.5);
            sdPolyhatch hatch = document.AddPolyhatch();
            // A hatch with the document's second pattern, an outer square path (flag 0) and a
            // 12-point circle hole (flag 1) inside it; RegenAll builds its lines before the save.
            hatch.HatchPattern = document.HatchPatterns[1];
            hatch.AddPolyPath(new Point3DList(new[] { new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 0), new Point3D(0, 10, 0) }), 0);
            hatch.AddPolyPath(sdCircle.GetCirclePoint(12, new Point3D(5, 5, 0), 2), 1);
            hatch.RegenAll();
            // The block's circle and line are added to the document and passed with the delete
            // option; the save test's count of eight entity lines expects them not to stay among
            // the document's entities.
            sdBlock block = document.AddBlock(new List<sdBase> { document.AddCircle(new Point3D(1, 1, 0), 1), document.AddLine(new Point3D(0, 0, 0), new Point3D(2, 0, 0)) },
                "Mark", new Point3D(1, 0, 0), QuataFen.Objects.Constants.AddBlockType.delete);
            sdInsert insert = document.AddInsert(block);
            // The insert is turned 30 degrees about the z axis through the origin, then moved,
            // then regenerated so its drawn points follow both changes.
            insert.Rotate(new Point3D(0, 0, 0), new Point3D(0, 0, 1), 30);
            insert.Move(new Point3D(20, 5, 0));
            insert.RegenAll();
            document.AddSolidBox(new Point3D(20, 20, 0), 10, 10, 10);
        }

        /// <summary>
        /// Saves a drawing made by Draw to .sd from one form's document and opens it in a second
        /// form's fresh document; the two flattened drawings must match line for line.
        /// </summary>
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
                    // Eight entity lines: line, circle, arc, polyline, text, hatch, insert and box
                    // solid; layer lines have no colon.
                    Assert.Equal(8, saved.FindAll(line => line.Contains(":")).Count);
                    Assert.Equal(saved, opened);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Each case damages a freshly saved file. With at 0 or 3 and cut 0, the length stays and
        /// one byte changes; with at -1, only cutting 1 or 200 bytes damages it. OpenFile must
        /// throw the ExceptionDeserialize message and leave the drawing unchanged.
        /// </summary>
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
                        // The drawing is captured after Draw and before the failing open, so a
                        // reader that cleared or half-filled the document would make the
                        // comparison False.
                        List<string> before = Drawing(document);
                        // ThrowsAny accepts any exception type; only its message is checked below.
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

        /// <summary>
        /// Clicks the Transformation form's button2_Click on a line and a circle, then turns the
        /// resulting bounding box and each entity the click added into text.
        /// </summary>
        [Fact]
        public void RecomputedBoundsAreTheDrawingsExtentsWithFourRedRectanglesOnThem()
        {
            using (Licence.Granted())
            {
                string previous = Environment.CurrentDirectory;
                // The form runs with the working directory at the test binaries' folder, which is
                // restored in finally.
                Environment.CurrentDirectory = Bin;
                try
                {
                    string[] result = Forms.Run(() => new Transformation.Form1(), form =>
                    {
                        sdDocument document = Forms.Document(form);
                        // Worked extents: the circle of radius 5 at the origin spans -5 to 5 in x
                        // and y, and the line reaches x 6 and z 0 to 4, so the box runs from
                        // (-5,-5,0) to (6,5,4).
                        document.AddLine(new Point3D(-2, 1, 0), new Point3D(6, 3, 4));
                        document.AddCircle(new Point3D(0, 0, 0), 5);
                        // Entities at this index and beyond are the ones the click adds.
                        int before = document.Entities.Count;
                        Forms.Click(form, "button2_Click");
                        sdBox box = document.GetBoundingBox();
                        List<string> added = new List<string> { Text(Round(box.min)) + " " + Text(Round(box.max)) };
                        for (int i = before; i < document.Entities.Count; i++)
                        {
                            // Each added entity is cast to sdPolyline, so an entity of another
                            // type throws InvalidCastException and fails the test.
                            sdPolyline rectangle = (sdPolyline)document.Entities[i];
                            added.Add(rectangle.Closed + " " + rectangle.LineColor.RGBColor.Name + ": "
                                + string.Join(", ", Array.ConvertAll(rectangle.VertexList.ToArray(), p => Text(Round(p)))));
                        }
                        return added.ToArray();
                    });
                    // Four closed red rectangles: the box's bottom at z 0, its top at z 4, and its
                    // sides at x -5 and x 6.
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

        /// <summary>
        /// Rounds to nine places so tiny floating error prints as whole numbers such as -5 rather
        /// than a long fraction.
        /// </summary>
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
            // Builds one chunk: a two-byte id, then a four-byte length that counts those six
            // header bytes plus the body, then the parts end to end. For example, the version
            // chunk's four-byte int body gives it length 10.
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
            // Runs a write action against a new BinaryWriter over a fresh stream and returns the
            // bytes written.
            Func<Action<BinaryWriter>, byte[]> data = write =>
            {
                MemoryStream s = new MemoryStream();
                write(new BinaryWriter(s));
                return s.ToArray();
            };
            // A named object chunk holds the name's chars (one byte each for these ASCII names)
            // ended by a zero byte, then a mesh chunk. The mesh chunk holds a frame chunk of
            // twelve floats and a vertex chunk led by the point count (floats / 3). Last comes a
            // face chunk led by the face count: three ushort corners and a flag of 7 per face,
            // then a nested smoothing chunk of two ints.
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
            // The main chunk nests the version chunk and the editor chunk; the editor chunk opens
            // with a 40-byte material chunk the reader must step over before the Quad and Tri
            // meshes.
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
            // A unique temporary .3ds path, which each caller deletes in finally.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".3ds");
            File.WriteAllBytes(path, file);
            return path;
        }

        /// <summary>
        /// Quad's vertices as Text prints them, shared by the reader test and the polyface test.
        /// </summary>
        private static readonly string[] Quad = { "0 0 0", "10 0 0", "10 5 0", "0 5 2.5" };
        /// <summary>
        /// Quad's faces as the reader gives them: corners 0,1,2 and 0,2,3 come back one-based, with
        /// the third corner repeated.
        /// </summary>
        private static readonly string[] QuadFaces = { "1 2 3 3", "1 3 4 4" };

        /// <summary>
        /// Writes x, y and z separated by spaces, using the current culture's default number
        /// formatting.
        /// </summary>
        private static string Text(Point3D p)
        {
            return p.x + " " + p.y + " " + p.z;
        }

        /// <summary>
        /// Reads the Write3ds file with StudioFileReader through reflection and checks its private
        /// Vertices and Faces lists, then checks that a truncated copy is refused.
        /// </summary>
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
                    // One entry per mesh, in file order, so the material chunk added nothing.
                    Assert.Equal(2, vertices.Count);
                    Assert.Equal(Quad, Array.ConvertAll(vertices[0].ToArray(), Text));
                    Assert.Equal(QuadFaces, faces[0].ConvertAll(f => string.Join(" ", f.VertexIndices)).ToArray());
                    Assert.Equal(new[] { "-1 -2 -3", "4 5 6", "7 8 9.5" }, Array.ConvertAll(vertices[1].ToArray(), Text));
                    // Tri's single face 2,1,0 comes back as 3 2 1 1, with the same one-based shift
                    // and repeated third corner.
                    Assert.Equal(new[] { "3 2 1 1" }, faces[1].ConvertAll(f => string.Join(" ", f.VertexIndices)).ToArray());

                    // a chunk longer than what holds it is refused
                    byte[] bytes = File.ReadAllBytes(file);
                    // Dropping two bytes leaves the stored lengths of the main chunk, and of each
                    // chunk ending at the file's end, larger than the data left.
                    Array.Resize(ref bytes, bytes.Length - 2);
                    File.WriteAllBytes(file, bytes);
                    // The constructor's InvalidDataException arrives wrapped in
                    // TargetInvocationException because it is thrown through
                    // Activator.CreateInstance.
                    TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => System.Activator.CreateInstance(type, file));
                    Assert.IsType<InvalidDataException>(refused.InnerException);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Opening the file through the document adds one sdPolyface per mesh, Quad first.
        /// </summary>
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
                        // Entities[0] is cast to sdPolyface, so an entity of another type fails
                        // the test.
                        sdPolyface quad = (sdPolyface)document.Entities[0];
                        return new[]
                        {
                            document.Entities.Count.ToString(),
                            string.Join(",", Array.ConvertAll(quad.VertexList.ToArray(), Text)),
                            string.Join(",", quad.FaceList.ConvertAll(f => string.Join(" ", f.VertexIndices))),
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
