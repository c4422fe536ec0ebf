/*
 * Drives the sample programs' forms through reflection and checks their PropertyGrid: which rows
 * it lists for the selected entities, the text each row shows, and how entering text, opening a
 * row's UITypeEditor or answering a dialog changes those entities. OnForm grants the licence,
 * builds a form, clicks the named handlers in order and hands the form and its document to the
 * test. Select003 fills the document's selection and invokes the form's private mouse-up handler,
 * so the form itself loads the grid. Rows are found by climbing to the root GridItem and walking
 * down through every child. Values go in through the item's non-public SetValue so the row's
 * converter runs, drop-down lists are answered by EditorService, and modal dialogs by a polling
 * timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuataFen.Objects;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;
using QuataFen.sdGeometry;
using QuataFen.Tests.Support;
using Xunit;
using SelectionMode = QuataFen.Objects.Constants.SelectionMode;
using Timer = System.Windows.Forms.Timer;

namespace QuataFen.Tests
{
    /// <summary>
    /// The programs' property grids over entities: what they list, how the converters show the
    /// values and how the editors and the grid's own text entry change the entities.
    /// The colour editor and converter tell properties apart by display names compared with hidden
    /// labels; under the string table stand-in those are placeholders, so where a test needs such a
    /// match it gives the descriptor the label the code compares.
    /// </summary>
    public class PropertyGridTests
    {
        /// <summary>
        /// Reflection flags for the forms' private fields and handlers and for the grid items'
        /// non-public members.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The test's result is passed back out through Forms.Run, so a test returns a dummy value
        /// such as 0.
        /// </summary>
        private static T OnForm<T>(Func<Form> create, Func<Form, sdDocument, T> test, params string[] handlers)
        {
            // The licence scope wraps the whole run, so the form's creation, every handler and the
            // test all fall inside it.
            using (Licence.Granted())
            {
                return Forms.Run(create, form =>
                {
                    // Each handler name goes to Forms.Click in the order given, so entities the
                    // buttons add exist before the test reads the document.
                    foreach (string handler in handlers)
                        Forms.Click(form, handler);
                    return test(form, Forms.Document(form));
                });
            }
        }

        private static PropertyGrid Grid(Form form)
        {
            // The grid is the form's private field propertyGrid1; a form without that field makes
            // GetField return null and this call throw.
            return (PropertyGrid)form.GetType().GetField("propertyGrid1", Any).GetValue(form);
        }

        /// <summary>Selects the entities as a pick would and lets 003 hand them to its grid on mouse up.</summary>
        private static PropertyGrid Select003(Form form, params sdBase[] entities)
        {
            sdDocument doc = Forms.Document(form);
            // Clearing first keeps an earlier selection out of the grid; afterwards the list holds
            // exactly the given entities, in order.
            doc.Selections.SelectedObjs.Clear();
            doc.Selections.SelectedObjs.AddRange(entities);
            // The private mouse-up handler is what hands the current selection to the grid, so it
            // is invoked directly with the control as sender instead of simulating a real pick.
            form.GetType().GetMethod("quataFenCtrl_MouseUp", Any).Invoke(form, new object[] { Forms.Control(form), new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
            // Pumps pending window messages so that work the handler left for the message loop is
            // done before the grid is read.
            Application.DoEvents();
            return Grid(form);
        }

        /// <summary>
        /// Depth-first, pre-order walk: each child comes before its own children, so category
        /// headers, properties and expanded sub-properties all appear, and recursion depth follows
        /// the nesting.
        /// </summary>
        private static IEnumerable<GridItem> Items(GridItem item)
        {
            foreach (GridItem child in item.GridItems)
            {
                yield return child;
                foreach (GridItem below in Items(child))
                    yield return below;
            }
        }

        /// <summary>
        /// Climbing from the selected item to the root lets every search cover the whole grid,
        /// whichever row is selected; it needs a selected item to start from.
        /// </summary>
        private static GridItem Root(PropertyGrid grid)
        {
            GridItem item = grid.SelectedGridItem;
            while (item.Parent != null)
                item = item.Parent;
            return item;
        }

        private static List<string> Labels(PropertyGrid grid)
        {
            // Only Property items are kept, so category headers drop out of the list; a
            // sub-property sharing a top row's label would appear twice.
            return Items(Root(grid)).Where(i => i.GridItemType == GridItemType.Property).Select(i => i.Label).ToList();
        }

        private static GridItem Item(PropertyGrid grid, string label)
        {
            // Single throws when the label is missing or occurs more than once, so asking for a
            // row also asserts that it is unique.
            return Items(Root(grid)).Single(i => i.GridItemType == GridItemType.Property && i.Label == label);
        }

        private static string Shown(GridItem item)
        {
            // ValueText is the non-public text the grid item shows for its value, read as shown
            // instead of recomputed from the converter.
            return (string)item.GetType().GetProperty("ValueText", Any).GetValue(item);
        }

        /// <summary>Enters a value into the grid row: converted by the row's converter, set on every selected object.</summary>
        private static void Enter(GridItem item, object value)
        {
            // The second slot receives the grid's error text: reflection copies by-ref results
            // back into the array, so args[1] can be read for the failure message.
            object[] args = { value, null };
            // Calling the item's own SetValue sends the value through the row's converter and onto
            // every selected object, as typing into the row would.
            bool set = (bool)item.GetType().GetMethod("SetValue", Any).Invoke(item, args);
            Assert.True(set, "the grid refused the value: " + args[1]);
            // Lets redraws and other messages caused by the change run before the test asserts.
            Application.DoEvents();
        }

        private static string[] Offered(GridItem item)
        {
            // The grid item itself is the ITypeDescriptorContext, so the converter sees the same
            // instance the grid gives it; each standard value is compared as its ToString text.
            return item.PropertyDescriptor.Converter.GetStandardValues((ITypeDescriptorContext)item).Cast<object>().Select(v => v.ToString()).ToArray();
        }

        /// <summary>
        /// Opens the row's editor as the .NET grid does: the context's instance is the selected
        /// object, or the array of them, and the value is set back only when the editor hands back
        /// another one. (Mono's grid gives the first object alone and sets the old value back over
        /// a choice the editor applied itself.)
        /// </summary>
        private static void Edit(PropertyGrid grid, GridItem item, EditorService service)
        {
            object value = item.Value;
            // Example: two selected entities give an object[] of length 2 as the context's
            // Instance, one gives the entity itself.
            object instance = grid.SelectedObjects.Length > 1 ? (object)grid.SelectedObjects : grid.SelectedObjects[0];
            UITypeEditor editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            object edited = editor.EditValue(new Context(instance, item.PropertyDescriptor), service, value);
            // Reference comparison, not Equals: an editor that changed the object in place hands
            // back the same reference, and entering it would write the old value back.
            if (!ReferenceEquals(edited, value))
                Enter(item, edited);
            Application.DoEvents();
        }

        /// <summary>Answers the drop-downs: picks a row of the list shown, as a click on it would.</summary>
        private class EditorService : IWindowsFormsEditorService, IServiceProvider
        {
            /// <summary>
            /// Chooses which row of the shown list to click; a negative answer leaves the list
            /// untouched, like a drop-down closed without a choice.
            /// </summary>
            private readonly Func<ListBox, int> pick;
            /// <summary>
            /// Texts of the rows of the last list shown, kept so tests can compare what an editor
            /// offered.
            /// </summary>
            public List<string> Rows = new List<string>();
            /// <summary>
            /// Set when an editor asks for its drop-down to close, which shows a click was taken.
            /// </summary>
            public bool Closed;

            public EditorService(Func<ListBox, int> pick)
            {
                this.pick = pick;
            }

            public void DropDownControl(Control control)
            {
                ListBox list = (ListBox)control;
                // Rows is captured before any click, so it lists what the editor filled in
                // whatever row is then picked.
                Rows = list.Items.Cast<object>().Select(o => o.ToString()).ToList();
                int row = pick(list);
                if (row < 0)
                    return;
                // A tall list without integral height keeps every row, from the top, inside the
                // client area, so GetItemRectangle gives a point that really hits the row.
                list.Size = new Size(200, 2000);
                list.IntegralHeight = false;
                // CreateControl gives the list a handle, so TopIndex, SelectedIndex and item
                // rectangles come from the real control.
                list.CreateControl();
                list.TopIndex = 0;
                list.SelectedIndex = row;
                Rectangle bounds = list.GetItemRectangle(row);
                // Two pixels in from the row's left and half its height down; a row at Y 39 that
                // is 13 high gives Y 39 + 13/2 = 45 by integer division.
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0);
                // The protected handlers raise the control's MouseMove and MouseDown events in the
                // order a real mouse gives them: first the move, then the press.
                typeof(Control).GetMethod("OnMouseMove", Any).Invoke(list, new object[] { e });
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(list, new object[] { e });
            }

            /// <summary>
            /// Only records the request; no drop-down window is open that would need hiding.
            /// </summary>
            public void CloseDropDown() { Closed = true; }

            /// <summary>
            /// A real modal ShowDialog, so a test answers such dialogs through Answering's timer.
            /// </summary>
            public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }

            public object GetService(Type serviceType)
            {
                // Only the editor service is offered; any other service request gets null.
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }
        }

        /// <summary>
        /// Minimal descriptor context: a fixed instance and descriptor, no container and no
        /// services; change notifications do nothing and OnComponentChanging always allows the
        /// change.
        /// </summary>
        private class Context : ITypeDescriptorContext
        {
            public Context(object instance, PropertyDescriptor descriptor)
            {
                Instance = instance;
                PropertyDescriptor = descriptor;
            }

            public object Instance { get; private set; }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public IContainer Container { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        /// <summary>The entity's property as the colour code knows it: displayed under the hidden label it compares.</summary>
        private static Context Labelled(sdBase entity, string property, string label)
        {
            // The entity's real descriptor, looked up by property name through TypeDescriptor.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(entity)[property];
            // The new descriptor keeps the original's value access, converter and editor and only
            // overrides the DisplayName with the given label.
            return new Context(entity, TypeDescriptor.CreateProperty(entity.GetType(), descriptor, new DisplayNameAttribute(label)));
        }

        /// <summary>Runs action while a timer answers the first dialog of type T that opens.</summary>
        private static void Answering<T>(Action<T> answer, Action action) where T : Form
        {
            // Guards against a second answer: once one dialog is handled, later ticks do nothing
            // even if another dialog of type T opens.
            bool answered = false;
            using (Timer timer = new Timer())
            {
                // Polls every 50 ms; a Windows Forms timer ticks on the UI thread's message loop,
                // so it still fires while the modal dialog's own loop blocks the action.
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // Only a visible form counts, so a dialog created but not yet shown is left
                    // for a later tick.
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (dialog == null || answered)
                        return;
                    answered = true;
                    answer(dialog);
                    // Setting DialogResult ends the modal loop with OK, so ShowDialog returns and
                    // the action goes on.
                    dialog.DialogResult = DialogResult.OK;
                };
                timer.Start();
                // The action runs on this thread; the dialog has to open within it, because
                // polling ends when the using block disposes the timer.
                action();
            }
            // Fails the test when no dialog of type T was seen before the action returned.
            Assert.True(answered, typeof(T).Name + " did not open");
        }

        /// <summary>An object of one of the library's internal types.</summary>
        private static T Internal<T>(string type, params object[] args)
        {
            // The type is looked up by full name in the assembly that holds sdDocument;
            // throwOnError makes a missing name throw, and CreateInstance picks the constructor
            // that matches args.
            return (T)System.Activator.CreateInstance(typeof(sdDocument).Assembly.GetType(type, true), args);
        }

        private static double Distance(Point3D a, Point3D b)
        {
            return a.Distance(b);
        }

        [Fact]
        public void CircleInSamplesGridListsItsPropertiesAndTakesANewRadius()
        {
            OnForm(() => new Samples.Form1(), (form, doc) =>
            {
                // Last takes the final circle in the document's entity list.
                sdCircle circle = doc.Entities.OfType<sdCircle>().Last();
                PropertyGrid grid = Select003(form, circle);
                List<string> labels = Labels(grid);
                // Subset only: the grid may list further rows besides the ones required here.
                Assert.Subset(new HashSet<string>(labels), new HashSet<string> { "LineColor", "LayerName", "LineType", "Center", "Radius", "LineTypeScale", "PenWidth" });
                // Internal and helper members of the entity must not appear as rows.
                Assert.Empty(labels.Intersect(new[] { "DrawArea", "Document", "OwnerArea", "OwnerLayer", "Layer", "EntityLineType", "Frame", "VertexList", "TbSnXk2VH", "SourceObject" }));
                Assert.Equal("0", Shown(Item(grid, "LayerName")));
                // The expected text depends on how the circle takes its line type: by layer shows
                // the table string, otherwise the line type's own name.
                Assert.Equal(circle.LineType.ByLineType == ByType.ByLayer ? StringTable.StringTable.aml(18664) : circle.LineType.Name, Shown(Item(grid, "LineType")));
                Assert.Equal(StringTable.StringTable.aml(18682), Shown(Item(grid, "Center")));

                // Counts frames through OnDrawAfter to check that the grid's change led to a
                // redraw.
                int frames = 0;
                doc.OnDrawAfter += delegate { frames++; };
                // "5" goes in as text, so the Radius row's converter has to parse it before the
                // value is set.
                Enter(Item(grid, "Radius"), "5");
                Assert.Equal(5, circle.Radius);
                Point3D[] points = null;
                circle.GetGeneratedPoints(ref points);
                // Every generated outline point must lie 5 from the centre to six decimals, so the
                // new radius reached the shape and not just the property.
                Assert.All(points, p => Assert.Equal(5, Distance(p, circle.Center), 6));
                Assert.True(frames > 0, "003 did not redraw after the grid's change");
                return 0;
            }, "btCircle_Click");
        }

        [Fact]
        public void TransformationGridShowsTheOneSelectedEntityAndChangesIt()
        {
            OnForm(() => new Transformation.Form1(), (form, doc) =>
            {
                sdCircle circle = doc.AddCircle(new Point3D(1, 1, 0), 2);
                doc.Selections.SelectedObjs.Clear();
                doc.Selections.SelectedObjs.Add(circle);
                // This form's mouse-up handler has its own name, so it is invoked here instead of
                // through Select003.
                form.GetType().GetMethod("quataFenCtrl1_MouseUp", Any).Invoke(form, new object[] { Forms.Control(form), new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                PropertyGrid grid = Grid(form);
                Assert.Same(circle, grid.SelectedObject);
                Assert.Equal(StringTable.StringTable.aml(18682), Shown(Item(grid, "Center")));
                Enter(Item(grid, "Radius"), "4");
                // Center is set through the row's descriptor with a Point3D value rather than
                // entered as text.
                Item(grid, "Center").PropertyDescriptor.SetValue(circle, new Point3D(3, 4, 0));
                Assert.Equal(new Point3D(3, 4, 0), circle.Center);
                Assert.Equal(4, circle.Radius, 9);
                Point3D[] points = null;
                circle.GetGeneratedPoints(ref points);
                // All outline points at 4 from (3,4) show that both the radius entry and the new
                // centre reached the geometry.
                Assert.All(points, p => Assert.Equal(4, Distance(p, new Point3D(3, 4, 0)), 6));
                return 0;
            });
        }

        [Fact]
        public void ColourEditorPicksPaletteAndTrueColoursAndTheConverterNamesThem()
        {
            OnForm(() => new Samples.Form1(), (form, doc) =>
            {
                sdCircle circle = doc.Entities.OfType<sdCircle>().Last();
                Select003(form, circle);
                PropertyDescriptor lineColor = TypeDescriptor.GetProperties(circle)["LineColor"];
                UITypeEditor editor = (UITypeEditor)lineColor.GetEditor(typeof(UITypeEditor));
                Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(null));

                // Rows: by-block, by-layer, then the swatches from palette colour 1 on; the last row opens the dialog.
                EditorService service = new EditorService(list => 3);
                // Worked row: row 0 is by-block, row 1 by-layer, row 2 palette colour 1, so row 3
                // is palette colour 2, whose colour the asserts expect to be (255,255,0).
                editor.EditValue(Labelled(circle, "LineColor", StringTable.StringTable.GetString(19304)), service, circle.LineColor);
                Assert.True(service.Closed);
                Assert.Equal(ByType.ByOwn, circle.LineColor.ByColor);
                Assert.Equal(2, circle.LineColor.ColorIndex);
                Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), circle.LineColor.RGBColor.ToArgb());

                int openedWith = -1;
                // The last row opens the colour dialog; the timer records the index it opened with
                // and sets a true colour (10,20,30).
                Answering<ColorEditors.FormColor>(dialog =>
                {
                    openedWith = dialog.selectedColorIndex;
                    dialog.selectedRGBColor = Color.FromArgb(10, 20, 30);
                }, () => editor.EditValue(Labelled(circle, "LineColor", StringTable.StringTable.GetString(19542)), new EditorService(list => list.Items.Count - 1), circle.LineColor));
                // The dialog opened preselected with palette index 2, the colour the first edit
                // gave the circle.
                Assert.Equal(2, openedWith);
                Assert.Equal(ByType.ByOwn, circle.LineColor.ByColor);
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), circle.LineColor.RGBColor.ToArgb());

                TypeConverter converter = lineColor.Converter;
                // A converter context under another label; the same converter then names the
                // current colour in three forms in turn.
                Context named = Labelled(circle, "LineColor", StringTable.StringTable.aml(18880));
                // A true colour is shown as its red, green and blue values joined by commas.
                Assert.Equal("10,20,30", converter.ConvertToString(named, circle.LineColor));
                // Row 1 makes the colour by-layer, and row 2 in the next edit is palette colour 1,
                // which the converter names "Red".
                editor.EditValue(Labelled(circle, "LineColor", StringTable.StringTable.GetString(19304)), new EditorService(list => 1), circle.LineColor);
                Assert.Equal("ByLayer", converter.ConvertToString(named, circle.LineColor));
                editor.EditValue(Labelled(circle, "LineColor", StringTable.StringTable.GetString(19304)), new EditorService(list => 2), circle.LineColor);
                Assert.Equal("Red", converter.ConvertToString(named, circle.LineColor));

                // The converter only shows colours: no name is taken back from text, so the grid refuses typed colours.
                Assert.False(converter.CanConvertFrom(named, typeof(string)));
                Assert.Throws<NotSupportedException>(() => converter.ConvertFromString(named, "ByLayer"));
                return 0;
            }, "btCircle_Click");
        }

        [Fact]
        public void DropDownsOfferTheDrawingsTablesAndApplyTheChoice()
        {
            OnForm(() => new Samples.Form1(), (form, doc) =>
            {
                // A layer, a line type, a text style and a dimension style are added so each
                // drop-down has a known new entry to pick.
                doc.Layers.Add("Walls");
                doc.LineTypes.Add("Dashed", new double[] { 0.5, -0.25 });
                doc.TextStyles.Add("Arial", "", "Narrow", CodePageEnum.SYSTEM, 0.5, 0);
                sdDimStyle wide = new sdDimStyle(doc);
                wide.Name = "Wide";
                doc.DimStyles.DimStyleList.Add(wide);
                sdInsert insert = doc.Entities.OfType<sdInsert>().Last();
                // A second block named other, built from a fresh line, gives the insert a block to
                // switch to.
                sdBlock other = doc.AddBlock(new List<sdBase> { doc.AddLine(new Point3D(0, 0, 0), new Point3D(1, 1, 0)) }, "other", new Point3D(0, 0, 0), AddBlockType.delete);
                Forms.Click(form, "btText_Click");
                Forms.Click(form, "butRotDim_Click");
                Forms.Click(form, "btPolyhatch_Click");
                // Last of each type is taken as the entity the three handlers just added.
                sdText text = doc.Entities.OfType<sdText>().Last();
                sdDimRotated dim = doc.Entities.OfType<sdDimRotated>().Last();
                sdPolyhatch hatch = doc.Entities.OfType<sdPolyhatch>().Last();

                PropertyGrid grid = Select003(form, text);
                // Both sides are sorted, so only the set of layer names is compared, not their
                // order.
                Assert.Equal(doc.Layers.Layers.Values.Cast<sdLayer>().Select(l => l.Name).OrderBy(n => n), Offered(Item(grid, "LayerName")).OrderBy(n => n));
                Enter(Item(grid, "LayerName"), "Walls");
                Assert.Equal("Walls", text.OwnerLayer.Name);

                // IndexOf finds "Dashed" by value; if it were absent it would give -1 and nothing
                // would be clicked.
                EditorService lineTypes = new EditorService(list => list.Items.IndexOf("Dashed"));
                Edit(grid, Item(grid, "LineType"), lineTypes);
                // The rows are ByBlock and ByLayer first, then the drawing's line types in table
                // order.
                Assert.Equal(new[] { "ByBlock", "ByLayer" }.Concat(doc.LineTypes.LineTypeList.Select(t => t.Name)), lineTypes.Rows);
                Assert.Equal("Dashed", text.LineType.Name);
                Assert.Equal(ByType.ByOwn, text.LineType.ByLineType);

                // "Narrow" is the style name given as the third argument to TextStyles.Add above.
                EditorService styles = new EditorService(list => list.Items.IndexOf("Narrow"));
                Edit(grid, Item(grid, "FontType"), styles);
                Assert.Equal(doc.TextStyles.FontStyles.Select(s => s.Style), styles.Rows);
                Assert.Equal("Narrow", text.FontType.Style);
                Assert.Equal("Narrow", Shown(Item(grid, "FontType")));
                // Generated points before and after a longer text; more points show that the text
                // was laid out again.
                Point3D[] glyphs = null;
                text.GetGeneratedPoints(ref glyphs);
                Enter(Item(grid, "Text"), "Simple Draw, longer");
                Point3D[] longer = null;
                text.GetGeneratedPoints(ref longer);
                Assert.True(longer.Length > glyphs.Length, "the text was not laid out again");

                grid = Select003(form, dim);
                Assert.Equal(doc.DimStyles.DimStyleList.Select(s => s.Name), Offered(Item(grid, "DimStyleName")));
                // Wide's dimension line colour is set only after the style was added, so the
                // assert shows the dimension takes the style's current settings when the name is
                // entered.
                wide.DimLineColor.FromSystemColor(Color.Lime);
                Enter(Item(grid, "DimStyleName"), "Wide");
                Assert.Equal("Wide", dim.DimStyle.Name);
                Assert.Equal(Color.Lime.ToArgb(), dim.DimLineColor.RGBColor.ToArgb());

                grid = Select003(form, insert);
                // Only the two known block names are compared, so other blocks the drawing holds
                // don't matter.
                Assert.Equal(new[] { "other", "testing" }, Offered(Item(grid, "BlockName")).Where(n => n == "other" || n == "testing").OrderBy(n => n));
                Enter(Item(grid, "BlockName"), "other");
                Assert.Same(other, insert.Block);

                grid = Select003(form, hatch);
                Point3D[] before = null;
                hatch.GetGeneratedPoints(ref before);
                // The HatchPattern row opens a dialog instead of a list; the service answers -1,
                // so only the timer's selection of pattern 6 makes the choice.
                Answering<HatchEditors.HatchPatternDialog>(dialog =>
                {
                    Assert.Equal(doc.HatchPatterns.Patterns.Select(p => p.Name), dialog.PatternListView.Items.Cast<ListViewItem>().Select(i => i.Text));
                    dialog.PatternListView.Items[6].Selected = true;
                }, () => Edit(grid, Item(grid, "HatchPattern"), new EditorService(list => -1)));
                Assert.Same(doc.HatchPatterns.Patterns[6], hatch.HatchPattern);
                Point3D[] after = null;
                hatch.GetGeneratedPoints(ref after);
                // A changed count of generated points is taken as a sign that the hatch was
                // regenerated with the new pattern.
                Assert.NotEqual(before.Length, after.Length);
                return 0;
            }, "btInsert_Click");
        }

        [Fact]
        public void SeveralSelectedEntitiesShareTheirPropertiesAndAnEditReachesAll()
        {
            OnForm(() => new Samples.Form1(), (form, doc) =>
            {
                doc.Layers.Add("Walls");
                sdCircle circle = doc.AddCircle(new Point3D(0, 0, 0), 3);
                sdArc arc = doc.AddArc(new Point3D(5, 0, 0), 0, 90, 2);
                sdLine line = doc.AddLine(new Point3D(0, 0, 0), new Point3D(1, 0, 0));

                // With a circle and an arc selected, the merged rows keep Radius but not Center.
                PropertyGrid grid = Select003(form, circle, arc);
                Assert.Contains("Radius", Labels(grid));
                Assert.DoesNotContain("Center", Labels(grid));
                // One entry reaches both entities; the arc's radius is compared to nine decimals.
                Enter(Item(grid, "Radius"), "7");
                Assert.Equal(7, circle.Radius);
                Assert.Equal(7, arc.Radius, 9);

                // Adding a line removes Radius from the shared rows, while LayerName and LineType
                // stay.
                grid = Select003(form, circle, arc, line);
                Assert.DoesNotContain("Radius", Labels(grid));
                Enter(Item(grid, "LayerName"), "Walls");
                Assert.All(new sdBase[] { circle, arc, line }, e => Assert.Equal("Walls", e.OwnerLayer.Name));
                // Row 0 of the line-type list is ByBlock, as the row order checked in the
                // drop-down test shows, and it reaches all three entities.
                Edit(grid, Item(grid, "LineType"), new EditorService(list => 0));
                Assert.All(new sdBase[] { circle, arc, line }, e => Assert.Equal(ByType.ByBlock, e.LineType.ByLineType));
                return 0;
            });
        }

        [Fact]
        public void MultiSelectionsListTheDrawingsTablesAndTakeALineType()
        {
            OnForm(() => new Samples.Form1(), (form, doc) =>
            {
                doc.LineTypes.Add("Dashed", new double[] { 0.5, -0.25 });
                // The handlers clicked twice each give two texts and two rotated dimensions.
                sdText[] texts = doc.Entities.OfType<sdText>().ToArray();
                sdDimRotated[] dims = doc.Entities.OfType<sdDimRotated>().ToArray();
                PropertyDescriptor dimStyleName = TypeDescriptor.GetProperties(dims[0])["DimStyleName"];
                // Given an object[] of two dimensions as context, the converter still lists every
                // dimension style of the drawing.
                Assert.Equal(doc.DimStyles.DimStyleList.Select(s => s.Name),
                    dimStyleName.Converter.GetStandardValues(new Context(new object[] { dims[0], dims[1] }, dimStyleName)).Cast<string>());
                // The internal TextStyleNameConverter is built directly and given a context with
                // no descriptor.
                Assert.Equal(doc.TextStyles.FontStyles.Select(s => s.Style),
                    Internal<TypeConverter>("TextStyleNameConverter").GetStandardValues(new Context(new object[] { texts[0], texts[1] }, null)).Cast<string>());
                PropertyDescriptor fontType = TypeDescriptor.GetProperties(texts[0])["FontType"];
                // Answering -1 only records the rows the editor filled for the two texts.
                EditorService styles = new EditorService(list => -1);
                ((UITypeEditor)fontType.GetEditor(typeof(UITypeEditor))).EditValue(new Context(new object[] { texts[0], texts[1] }, fontType), styles, texts[0].FontType);
                Assert.Equal(doc.TextStyles.FontStyles.Select(s => s.Style), styles.Rows);
                // Two internal LayerStyle objects built on the document; for them the converter
                // lists two table strings before the drawing's line types.
                object[] layerStyles = { Internal<object>("LayerStyling.LayerStyle", doc), Internal<object>("LayerStyling.LayerStyle", doc) };
                Assert.Equal(new[] { StringTable.StringTable.aml(18610), StringTable.StringTable.aml(18628) }.Concat(doc.LineTypes.LineTypeList.Select(t => t.Name)),
                    Internal<TypeConverter>("LineTypeNameConverter").GetStandardValues(new Context(layerStyles, null)).Cast<string>());

                // A layer first in the selection still lists the drawing's line types; the choice reaches the entities.
                PropertyDescriptor lineType = TypeDescriptor.GetProperties(texts[0])["LineType"];
                UITypeEditor editor = (UITypeEditor)lineType.GetEditor(typeof(UITypeEditor));
                // Layer "0" comes first in the instance array, ahead of the two texts.
                editor.EditValue(new Context(new object[] { doc.Layers.Find("0"), texts[0], texts[1] }, lineType), new EditorService(list => list.Items.IndexOf("Dashed")), texts[0].LineType);
                Assert.All(texts, t => Assert.Equal("Dashed", t.LineType.Name));
                return 0;
            }, "btText_Click", "btText_Click", "butRotDim_Click", "butRotDim_Click");
        }

        [Fact]
        public void ColourEditorGivesLayersAndSelectionsTheClickedPaletteColour()
        {
            OnForm(() => new Samples.Form1(), (form, doc) =>
            {
                sdLayer walls = doc.Layers.Add("Walls");
                sdLayer doors = doc.Layers.Add("Doors");
                sdCircle circle = doc.AddCircle(new Point3D(0, 0, 0), 3);
                sdLine line = doc.AddLine(new Point3D(0, 0, 0), new Point3D(1, 0, 0));
                PropertyDescriptor lineColor = TypeDescriptor.GetProperties(circle)["LineColor"];
                Context entities = new Context(new object[] { circle, line }, TypeDescriptor.CreateProperty(typeof(sdBase), lineColor, new DisplayNameAttribute(StringTable.StringTable.GetString(19304))));
                UITypeEditor editor = (UITypeEditor)lineColor.GetEditor(typeof(UITypeEditor));

                // Without the by-block and by-layer rows the first row is palette colour 1.
                editor.EditValue(entities, new EditorService(list => 1), circle.LineColor);
                Assert.All(new sdBase[] { circle, line }, e => Assert.Equal(ByType.ByOwn, e.LineColor.ByColor));
                Assert.All(new sdBase[] { circle, line }, e => Assert.Equal(2, e.LineColor.ColorIndex));
                Color[] swatches = null;
                // The pick reads the list's private colors array before answering row 0; for
                // layers swatch 0 is red and row 0 gives both layers palette index 1.
                editor.EditValue(new Context(new object[] { walls, doors }, lineColor), new EditorService(list =>
                {
                    swatches = (Color[])list.GetType().GetField("colors", Any).GetValue(list);
                    return 0;
                }), walls.LineColor);
                Assert.Equal(Color.Red, swatches[0]);
                Assert.All(new[] { walls, doors }, l => Assert.Equal(1, l.LineColor.ColorIndex));

                // A palette colour chosen in the dialog is given as it is.
                Answering<ColorEditors.FormColor>(dialog => ((ListBox)Ui.Find(dialog, "paletteList")).SelectedIndex = 4,
                    () => editor.EditValue(Labelled(circle, "LineColor", StringTable.StringTable.GetString(19304)), new EditorService(list => list.Items.Count - 1), circle.LineColor));
                Assert.Equal(5, circle.LineColor.ColorIndex);
                return 0;
            });
        }

        [Fact]
        public void SelectionGridEditsTheModeAndFilterTheNextSelectionUses()
        {
            OnForm(() => new Selection.Form1(), (form, doc) =>
            {
                PropertyGrid grid = Grid(form);
                // The grid shows the form's own settings object, the same reference held in its
                // private settings field.
                Selection.SelectionSettings temp = (Selection.SelectionSettings)grid.SelectedObject;
                Assert.Same(form.GetType().GetField("settings", Any).GetValue(form), temp);
                GridItem mode = Item(grid, "CurSelMode");
                // The mode row offers the enum's names in Enum.GetNames order.
                Assert.Equal(Enum.GetNames(typeof(SelectionMode)), Offered(mode));
                // Both entries are text: the enum converter parses "CrossWindow" and the boolean
                // converter parses "True".
                Enter(mode, "CrossWindow");
                Enter(Item(grid, "Filter"), "True");
                Assert.Equal(SelectionMode.CrossWindow, temp.CurSelMode);
                Assert.True(temp.Filter);
                return 0;
            });
        }

        /// <summary>
        /// Every entity 003 draws can go into its grid: each listed row shows a text through its
        /// converter, and no obfuscated or internal member is listed.
        /// </summary>
        [Theory]
        [InlineData("btArc_Click")]
        [InlineData("btEllipse_Click")]
        [InlineData("btText_Click")]
        [InlineData("btMText_Click")]
        [InlineData("btLwpolyline_Click")]
        [InlineData("btPolyhatch_Click")]
        [InlineData("btPolyface_Click")]
        [InlineData("btInsert_Click")]
        [InlineData("butRotDim_Click")]
        [InlineData("butAngDim_Click")]
        [InlineData("butLeader_Click")]
        [InlineData("butMLine_Click")]
        public void EveryEntityOfSamplesShowsItsRowsThroughTheirConverters(string button)
        {
            OnForm(() => new Samples.Form1(), (form, doc) =>
            {
                // The entity the clicked button added is taken as the last in the entity list.
                sdBase entity = doc.Entities[doc.Entities.Count - 1];
                PropertyGrid grid = Select003(form, entity);
                List<string> labels = Labels(grid);
                Assert.Contains("LineColor", labels);
                foreach (string label in labels)
                {
                    PropertyDescriptor descriptor = Item(grid, label).PropertyDescriptor;
                    // Each row's converter has to produce a text, not null, for the entity's
                    // current value of that property.
                    Assert.NotNull(descriptor.Converter.ConvertToString(new Context(entity, descriptor), descriptor.GetValue(entity)));
                }
                // Internal members and entities' helper lists must not show as rows.
                Assert.Empty(labels.Intersect(new[] { "DrawArea", "Layer", "EntityLineType", "Frame", "PatternStartPoints", "PatternEndPoints", "DashPattern",
                    "TextStyle", "Attributes", "TEnAJU2kq", "allpointList", "NeedsRegen", "VertexList", "OwnerLayer", "Block", "DimStyle" }));
                return 0;
            }, button);
        }

        /// <summary>
        /// The colour dialog answers a palette index, from the preselection or a row of its list,
        /// and counts as a true colour only when its colour is not that index's palette colour.
        /// </summary>
        [Theory]
        [InlineData(5, -1, -1, 5, 0x0000FF, false)]
        [InlineData(5, 0, -1, 1, 0xFF0000, false)]
        [InlineData(5, 249, -1, 250, 0x000000, false)]
        [InlineData(5, -1, 0x0000FF, 5, 0x0000FF, false)]
        [InlineData(5, -1, 0x0A141E, 5, 0x0A141E, true)]
        [InlineData(3, 0, 0x0A141E, 1, 0x0A141E, true)]
        public void ColourDialogAnswersAPaletteIndexOrATrueColour(int preselected, int row, int rgb, int index, int answered, bool trueColor)
        {
            using (Licence.Granted())
            {
                Ui.Run(() =>
                {
                    using (ColorEditors.FormColor dialog = new ColorEditors.FormColor(null))
                    {
                        dialog.SelectColor(preselected);
                        // A row r of the palette list gives index r + 1: row 0 gives 1 and row 249
                        // gives 250.
                        if (row >= 0)
                            ((ListBox)Ui.Find(dialog, "paletteList")).SelectedIndex = row;
                        // Color.FromArgb(int) with a 24-bit value has alpha 0, so alpha is forced
                        // to 255 to get an opaque colour.
                        if (rgb >= 0)
                            dialog.selectedRGBColor = Color.FromArgb(255, Color.FromArgb(rgb));
                        Assert.Equal(index, dialog.selectedColorIndex);
                        Assert.Equal(trueColor, dialog.IsTrueColor());
                        // Only the red, green and blue bits are compared; the mask drops alpha.
                        Assert.Equal(answered, dialog.selectedRGBColor.ToArgb() & 0xFFFFFF);
                    }
                    return 0;
                });
            }
        }
    }
}
