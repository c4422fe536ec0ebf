/*
 * Sets up the drawing area and exposes its parts. The constructor checks the licence and creates
 * the entity lists and style tables, picking a starting entry from each. It then builds one
 * viewport and the renderer, selection, cursor, snap, polar and interpreter objects, giving them
 * references back to this area. Last, it sizes the tool array and fills it through
 * InitializeCommands. NewDocument empties entities, selection, blocks and textures and then tells
 * its listener. The properties mostly hand out these objects or read and write the current choices
 * that new entities take.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects.Collections;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdDrawArea(UserControl d)
        {
            // LicenseManager.Validate throws a LicenseException when no valid licence is granted,
            // so this runs before any state is built.
            LicenseManager.Validate(typeof(sdDrawArea));
            host = d;
            addedObjects = new List<sdBase>();
            removedObjects = new List<sdBase>();
            changedObjects = new List<sdBase>();
            tempObjects = new List<sdBase>();
            visibleObjects = new List<sdBase>();
            SupportPath = new List<string>();
            selectedNames = new List<string>();

            // Each current pick comes after its table is built, since it is looked up there: the
            // layer "0", the line type "ByLayer" and the first text, dimension and bitmap text
            // styles.
            layers = new sdLayers(this);
            currentLayer = layers.Find("0");
            lineTypes = new sdLineTypes(this);
            currentLineType = lineTypes.Find("ByLayer");
            lineTypeName = "ByLayer";
            textStyles = new sdTextStyles(this);
            currentTextStyle = textStyles.FontStyles[0];
            dimStyles = new sdDimStyles(this);
            currentDimStyle = dimStyles.GetStyleList()[0];
            bitTextStyles = new sdBitTextStyles(this);
            currentBitTextStyle = bitTextStyles.FontStyles[0];
            hatchPatterns = new sdHatchPatterns(this);
            blocks = new sdBlocks(this);
            multiLineStyles = new sdMLineStyles(this);
            color = new sdColor();
            lineWeight = LineWeightEnum.ByLayer;
            backgroundColor = new sdBackGroundColor();
            // clearColor, read by GetBackColor, is a plain Color kept apart from the
            // backgroundColor object.
            clearColor = Color.Black;

            viewports = new List<sdViewport>();
            // ActiveView indexes this list with viewIndex, so one viewport at index 0 must exist
            // from the start.
            viewports.Add(new sdViewport());
            viewIndex = 0;
            renderer = new sdRender();
            // The renderer and interpreter get a field pointing back to this area; the selection,
            // cursor and other helpers take it through their constructors.
            renderer.drawArea = this;
            sceneRenderer = new DrawAreaHelpers.DrawAreaRenderer(this);
            selection = new sdSelection(this);
            cursor = new sdCursor(this);
            objectSnap = new sdObjectSnap();
            // The active snap starts as the same object as Osnap, not a copy.
            activeObjectSnap = objectSnap;
            polar = new sdPolar();
            interpreter = new sdInterpreter();
            interpreter.doc = this;
            textureManager = new sdTextureManager();
            visualProperty = new sdGlobalVisualProperty(this);
            printerAttribute = new PrinterAttribute();
            utility = new UtilityMethod(this);
            // The array must exist, sized by NumberOfDrawTools, before InitializeCommands writes
            // each tool by DrawToolType index; that call also sets a grip size of 5 and an angle
            // step of 90.
            drawTools = new DrawAreaTool[(int)DrawToolType.NumberOfDrawTools];
            drawTool = DrawToolType.none;
            InitializeCommands();
            lineScale = 1.0;
            isInputEnabled = true;
        }

        /// <summary>Empties the document of its entities, selection, blocks and textures; the view stays.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewDocument()
        {
            // Layers, line types, styles, viewports and the undo and redo lists are kept.
            addedObjects.Clear();
            removedObjects.Clear();
            changedObjects.Clear();
            tempObjects.Clear();
            selection.SelectedObjs.Clear();
            blocks.m_blocks.Clear();
            textureManager.Items.Clear();
            // The listener runs last, so it sees the document already empty.
            if (afterNewDocumentHandler != null)
                afterNewDocumentHandler();
        }

        public sdLayers Layers { get { return layers; } }
        public sdLineTypes LineTypes { get { return lineTypes; } }
        public sdTextStyles TextStyles { get { return textStyles; } }
        public sdDimStyles DimStyles { get { return dimStyles; } }
        public sdBitTextStyles FontBitmapList { get { return bitTextStyles; } }
        public sdHatchPatterns HatchPatterns { get { return hatchPatterns; } }
        public sdBlocks Blocks { get { return blocks; } }
        /// <summary>
        /// The live list is returned, not a copy, so changes made through it change the document.
        /// </summary>
        public List<sdBase> Entities { get { return addedObjects; } }
        public sdSelection Selections { get { return selection; } }
        public sdRender RenderGraphic { get { return renderer; } }
        public sdCursor MainCursor { get { return cursor; } }
        public sdObjectSnap Osnap { get { return objectSnap; } }
        public sdPolar Polar { get { return polar; } }
        public sdInterpreter Inter { get { return interpreter; } }
        public sdTextureManager TextureMng { get { return textureManager; } }
        public sdGlobalVisualProperty GlobalVisualProperty { get { return visualProperty; } }
        public PrinterAttribute PrinterAtt { get { return printerAttribute; } }
        public UtilityMethod UtilityMethodEx { get { return utility; } }
        public sdBackGroundColor BackgroundColor { get { return backgroundColor; } }
        public List<string> SupportPath { get; set; }

        public sdLayer ActiveLayer
        {
            get { return currentLayer; }
            set { currentLayer = value; }
        }

        public string ActiveLayerStr
        {
            get { return currentLayer.Name; }
            // An unknown layer name creates that layer instead of failing.
            set { currentLayer = layers.Find(value) ?? layers.Add(value); }
        }

        public sdColor ActiveLineColor
        {
            get { return color; }
            set { color = value; }
        }

        public sdLineType ActiveLineType
        {
            get { return currentLineType; }
            // The name is cached alongside the line type; a null value throws here at value.Name.
            set { currentLineType = value; lineTypeName = value.Name; }
        }

        public string ActiveLineTypeStr
        {
            get { return lineTypeName; }
            // Whatever Find returns is stored and the string is kept as given, with no fallback
            // like the one in ActiveLayerStr.
            set { currentLineType = lineTypes.Find(value); lineTypeName = value; }
        }

        public LineWeightEnum ActiveLineWeight
        {
            get { return lineWeight; }
            set { lineWeight = value; }
        }

        public sdTextStyle ActiveTextStyle
        {
            get { return currentTextStyle; }
            set { currentTextStyle = value; }
        }

        public sdDimStyle ActiveDimStyle
        {
            get { return currentDimStyle; }
            set { currentDimStyle = value; }
        }

        public sdHatchPattern ActiveHatchPattern
        {
            get { return currentHatchPattern; }
            set { currentHatchPattern = value; }
        }

        public sdBitTextStyle ActiveBitmapFont
        {
            get { return currentBitTextStyle; }
            set { currentBitTextStyle = value; }
        }

        public DrawToolType ActiveTool
        {
            get { return drawTool; }
            // Setting this only changes the tool index; unlike StartCommand, it neither ends the
            // running command nor starts the new tool.
            set { drawTool = value; }
        }

        public sdViewport ActiveView
        {
            // Same result as GetActiveView: the viewport at viewIndex.
            get { return viewports[viewIndex]; }
        }

        public sdViewport GetActiveView()
        {
            return viewports[viewIndex];
        }

        public Color GetBackColor()
        {
            return clearColor;
        }

        public void SetBackColor(Color c)
        {
            clearColor = c;
        }

        public double gLineTypeScale
        {
            get { return lineScale; }
            set { lineScale = value; }
        }

        public bool AutoInput
        {
            get { return isInputEnabled; }
            set { isInputEnabled = value; }
        }

        public bool EnablePolar
        {
            get { return isPolarEnabled; }
            set { isPolarEnabled = value; }
        }

        public bool UseAxis3D
        {
            get { return showAxes; }
            set { showAxes = value; }
        }

        public double ActivePointSize { get; set; }
        public int ActivePointStyle { get; set; }
        /// <summary>
        /// InitializeCommands sets this to 5, and BeginGripEdit counts a press within that many
        /// pixels of a vertex as a grip hit.
        /// </summary>
        public int GripSize { get; set; }
        public bool isTransparent { get; set; }
        public bool RelToScrPtSize { get; set; }
        public bool UseMaterialColor { get; set; }
        public Point3D Rotate3DCtr { get; set; }
        /// <summary>
        /// Static, so one value is shared by every drawing area.
        /// </summary>
        public static string ConstantDefaultDimArrow { get; set; }

        public event DrawAfterEventHandler OnDrawAfter
        {
            add { drawAfterHandler += value; }
            remove { drawAfterHandler -= value; }
        }
    }
}
