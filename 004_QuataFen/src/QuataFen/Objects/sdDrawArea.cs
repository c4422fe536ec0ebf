/*
 * Holds the drawing area's state fields and its boolean operations on 3D solids: union,
 * intersection and subtraction. Each public Create method passes its operands to CombineSolids
 * with an operation code: 0 for union, 1 for intersection and 2 for subtraction. Overloads that
 * take a single second solid first wrap it in a one-element list. The Add methods call a Create
 * method and, when the result is not null, pass it to AddObject before returning it. The private
 * pairwise routines and SolidUnionSingle follow one sequence: prepare and tag both operands and a
 * fresh result solid, collect intersections, build edge indexes, split with the same operation
 * code, merge coplanar faces on either side of ProcessSideFaces, validate, then copy out the
 * result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Professional.Misc;
using QuataFen.Objects;
using QuataFen.Objects.Collections;
using QuataFen.Objects.Constants;
using QuataFen.Objects.Misc;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using Modeling;
using App.Tools.Capture;
namespace QuataFen.Objects {
[Serializable()]
[LicenseProvider(typeof(Common.LicenseKeyProvider))]
public partial class sdDrawArea {
/// <summary>
/// Backing fields holding the delegates for the area's mouse, print-extent, drawing, object,
/// document and polar tooltip events.
/// </summary>
private MouseDownEventHandler mouseDownHandler;
private MouseMoveEventHandler mouseMoveHandler;
private MouseUpEventHandler mouseUpHandler;
private GetPrintMaxMinWinHandler getPrintMaxMinWinHandler;
private DrawOSnapBeforeEventHandler drawOSnapBeforeHandler;
private DrawBeforeEventHandler drawBeforeHandler;
private DrawAfterEventHandler drawAfterHandler;
private DrawOverlayEventHandler drawOverlayHandler;
private AddObjectEventHandler addObjectHandler;
private RemoveObjEventHandler removeObjHandler;
private AfterAddObjectEventHandler afterAddObjectHandler;
private AfterNewDocumentEventHandler afterNewDocumentHandler;
private PolarToolTipEventHandler polarToolTipHandler;
internal int precisionDigits;
internal bool isModified;
internal System.DateTime createdTime;
internal System.DateTime modifiedTime;
internal bool isReadOnly;
private List<string> loadedNames;
/// <summary>
/// Static, so one table is shared by every sdDrawArea instance in the process; the same holds for
/// debugMode, undoStack, idCounter, colorIndices and penCache.
/// </summary>
internal static System.Collections.Hashtable sharedCache;
internal DrawAreaPrintSettings printSettings;
internal DrawAreaPointerState activePointer;
internal DrawAreaPointerState lastPointer;
internal bool isPanning;
internal bool isDragging;
private bool isInitialized;
internal static bool debugMode;
internal static System.Collections.ArrayList undoStack;
internal List<string> selectedNames;
internal bool isSuspended;
private sdGround ground;
private string fileName;
private bool isLoading;
private DrawAreaSnapState snapState;
private bool isSnapEnabled;
internal App.ViewHistory.ViewUndoStack viewHistory;
private int commandCount;
internal System.Collections.Hashtable layerTable;
private UtilityMethod utility;
internal List<sdLightMap> lightMaps;
internal bool hasLightMaps;
private bool showGrid;
private bool showAxes;
private string filePath;
internal DrawAreaViewState viewState;
internal bool isOrtho;
private bool showSelectionBox;
internal sdBox selectionBox;
internal DrawAreaGridSettings gridSettings;
internal DrawAreaRenderState capturePreview;
private bool isRendering;
private int renderCount;
private sdMatrix viewMatrix;
internal bool hasSelection;
internal sdSelection selection;
internal sdMLineStyles multiLineStyles;
internal DrawAreaBlockState blockState;
internal bool isBlockEditing;
internal List<sdBase> objects;
internal DrawAreaLayerState layerState;
internal DrawAreaHelpers.DrawAreaRenderer sceneRenderer;
private Hashtable imageCache;
private Image[] images;
private string imagePath;
internal UserControl host;
internal IntPtr hostHandle;
internal DrawAreaCursorState cursorState;
/// <summary>
/// The three point lists are created along with the object, before any constructor body runs, so
/// they exist until something assigns over them.
/// </summary>
internal Point3DList gridPoints = new Point3DList(),snapPoints = new Point3DList(),clipPoints = new Point3DList();
private sdObjectSnap objectSnap;
internal sdObjectSnap activeObjectSnap;
internal bool hasPolar;
internal Point3D cursorPoint;
internal QuataFen.Objects.Constants.LineWeightEnum lineWeight;
internal double lineScale;
internal double angleStep;
internal double snapIncrement;
internal double gridIncrement;
internal string lastCommand;
internal List<DrawAreaHandle> handles;
private sdTextureManager textureManager;
private List<sdBase> tempObjects;
private bool isPrinting;
private PrinterAttribute printerAttribute;
private QuataFen.Objects.Constants.EnumLineType lineType;
private bool showLineWeight;
private double thickness;
private bool isNavigating;
private QuataFen.Objects.Constants.ViewNavigation previousNavigation;
private sdRubberBand rubberBand;
private sdMLineStyle currentMLineStyle;
private bool isRubberBandVisible;
private bool isCommandActive;
private bool isInterpreting;
private sdInterpreter interpreter;
private bool showCursor;
private bool isPolarEnabled;
private sdPolar polar;
private sdCursor cursor;
private bool isCursorHidden;
private bool useCustomCursor;
public System.Windows.Forms.Cursor ExCursor;
internal System.Windows.Forms.Cursor panCursor;
internal System.Windows.Forms.Cursor zoomCursor;
private bool isMouseInside;
internal QuataFen.Objects.Misc.sdBackGroundColor backgroundColor;
private bool isInputEnabled;
private DrawAreaInputState inputState;
internal DrawAreaHandle activeHandle;
internal static int idCounter;
internal static int[] colorIndices;
private bool hasTempPoints;
private Point3D[] tempPoints;
private bool isGripEditing,isGripHover,isMoving,isCopying,isRotating;
internal bool isOrthoLocked;
private bool isTracking;
internal sdHatchPatterns hatchPatterns;
internal QuataFen.Objects.Collections.sdBlocks blocks;
internal List<sdBase> addedObjects,removedObjects,changedObjects;
internal bool isDirtyView;
internal List<sdViewport> viewports;
internal System.Collections.ArrayList clipboard;
internal bool hasClipboard;
internal sdSelection hoverSelection;
internal int mouseX,mouseY;
internal Point2D lastPoint2D,startPoint2D;
internal int viewIndex;
private QuataFen.Objects.Constants.ViewMode viewMode;
internal QuataFen.Objects.Constants.ViewNavigation navigation;
private sdDimStyles dimStyles;
internal QuataFen.Objects.Collections.sdTextStyles textStyles,fallbackTextStyles;
internal sdBitTextStyles bitTextStyles;
internal bool isTextEditing,isZoomWindow,isPanMode,isOrbit;
private float zoomFactor;
private sdLayer currentLayer;
internal QuataFen.Objects.Misc.sdColor color;
private string lineTypeName;
private float textAngle;
private sdTextStyle currentTextStyle;
private double currentTextHeight;
internal sdLineType currentLineType;
private QuataFen.Objects.Collections.sdLayers layers;
private Point3D basePoint;
internal bool[] flags;
internal QuataFen.Objects.Constants.SelectMode selectMode;
internal sdVertex vertex;
internal QuataFen.Objects.Constants.DrawToolType drawTool;
internal DrawAreaTool[] drawTools;
internal Overlays.SnapMarker startSnap;
internal Overlays.SnapMarker endSnap;
internal sdClipPlanes clipPlanes;
internal sdRender renderer;
internal List<sdBase> visibleObjects;
private Point3D lastPoint3D;
private double lastDistance;
private System.DateTime lastClickTime,lastRenderTime;
private int clickCount;
private bool isDoubleClick;
internal double cameraDistance;
private System.Drawing.Color clearColor;
private int displayListId;
internal float[] xCoords,yCoords;
internal int[] indexBuffer;
internal int bufferCount;
internal bool isBufferDirty,hasBuffer,isBufferReady;
internal DrawAreaTextureState gpuState;
private int textureCount;
private sdGlobalVisualProperty visualProperty;
private double fieldOfView;
internal sdLight[] lights;
private QuataFen.Objects.Misc.sdCamera camera;
private List<sdLineType> loadedLineTypes;
private sdHatchPattern currentHatchPattern;
internal string hatchName;
private sdDimStyle currentDimStyle;
private QuataFen.Objects.Constants.TextJustification textJustification;
private sdBitTextStyle currentBitTextStyle;
private sdLineTypes lineTypes;
internal static System.Collections.Hashtable penCache;
internal QuataFen.Professional.Misc.ZoomAnimate zoomAnimator;
private bool isAnimating;
internal float animationProgress;
private double animationScale;
private float animationStartX;
private float animationStartY;
internal Point3D targetPoint;
internal int targetIndex;
internal bool isTargetValid;
internal int stepCount;
internal bool isStepping;
private bool isZoomPending;
internal DrawAreaZoomState zoomTracker;
internal System.Collections.ArrayList zoomHistory;
internal Point2D pickPoint2D;
internal System.Windows.Forms.MouseEventArgs mouseArgs;
private int wheelDelta;
private bool isLeftDown,isRightDown,isMiddleDown,isShiftDown,isCtrlDown,isAltDown,isKeyHandled;
private int lastKeyCode;
private bool isRedrawPending;
private int redrawCount;
private bool isClosing;
private int frameCount;
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid AddSolidSubtract(sd3dSolid pA,sd3dSolid pB,bool KeepA,bool KeepB) {
// Goes through the list overload of CreateSolidSubtract, not the single-solid one, so a result
// reaches AddObject without first being passed to AttachEntity.
List<sd3dSolid> others = new List<sd3dSolid>();
others.Add(pB);
sd3dSolid result = CreateSolidSubtract(pA,others,KeepA,KeepB);
if (result == null)
	return null;
AddObject(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid AddSolidSubtract(sd3dSolid pA,List<sd3dSolid> pBs,bool KeepA,bool KeepBs) {
// On a null result nothing is added to the area and null is returned to the caller.
sd3dSolid result = CreateSolidSubtract(pA,pBs,KeepA,KeepBs);
if (result == null)
	return null;
AddObject(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid CreateSolidSubtract(sd3dSolid pA,List<sd3dSolid> pBs,bool KeepA,bool KeepBs) {
// Code 2 is the subtraction code, the same value SubtractSolids passes to SplitSolids; both keep
// flags go to CombineSolids unchanged.
return CombineSolids(pA,pBs,2,KeepA,KeepBs);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid CreateSolidSubtract(sd3dSolid pA,sd3dSolid pB,bool KeepA,bool KeepB) {
List<sd3dSolid> others = new List<sd3dSolid>();
others.Add(pB);
// Unlike the list overload, this one passes a non-null result to AttachEntity before returning it.
sd3dSolid result = CreateSolidSubtract(pA,others,KeepA,KeepB);
if (result == null)
	return null;
AttachEntity(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
private List<sd3dSolid> SubtractSolids(sd3dSolid solidA,sd3dSolid solidB) {
// resultSolid gathers the faces SplitSolids produces; further down they are moved onto A, so A
// itself ends up carrying the difference.
sd3dSolid resultSolid = new sd3dSolid();
solidA.PrepareBoolean();
solidB.PrepareBoolean();
// The three solids get distinct operand tags, 10 for A, 11 for B and 12 for the result, before
// CollectIntersections and SplitSolids run; every routine here uses these same three values.
solidA.OperandTag = 10;
solidB.OperandTag = 11;
resultSolid.OperandTag = 12;
// Filled by CollectIntersections and then handed to SplitSolids.
List<SettingsStore.SolidFace> intersections = new List<SettingsStore.SolidFace>();
CollectIntersections(intersections,solidA,solidB);
// Only B gets an edge index in this routine, and neither operand has ResetFaceFlags called, unlike
// the intersect and union routines.
solidB.BuildEdgeIndex();
List<sd3dSolid> results = new List<sd3dSolid>();
SolidCombiner combiner = new SolidCombiner();
// If SplitSolids returns false, null comes back at once and every later step, including
// RestoreState on B, is skipped.
if (!SplitSolids(intersections,solidA,solidB,resultSolid,combiner,2))
	return null;
// Nothing was split off either solid, so the operands do not overlap and A comes back whole as a
// copy; unless A lost all its faces, lying inside B.
if (combiner.Faces.Count == 0 && resultSolid.Faces.Count == 0 && solidA.Faces.Count > 0) {
	results.Add(solidA.Duplicate());
	return results;
}
// The faces SplitSolids left on the result solid move onto A, which from here on holds the
// difference.
resultSolid.TransferFacesTo(solidA);
// Coplanar faces are merged both before and after the combiner handles side faces, so faces coming
// from either step are coalesced.
solidA.MergeCoplanarFaces();
combiner.ProcessSideFaces();
solidA.MergeCoplanarFaces();
// When A fails validation, the result solid's faces are cleared and null is returned; B is not
// restored on this path.
if (!solidA.Validate()) {
	resultSolid.ClearFaces();
	return null;
}
// An A left with no faces yields an empty list, after B is restored.
if (solidA.Faces.Count == 0) {
	solidB.RestoreState();
	return results;
}
// With combiner faces present, a duplicate of A is split into one solid per connected part and
// then released; with none, a single duplicate of A is the whole result.
if (combiner.Faces.Count > 0) {
	sd3dSolid merged = solidA.Duplicate();
	results = merged.SeparateUnConnectedPart();
	merged.ReleaseFaces(true);
	merged.Dispose();
}
else {
	results.Add(solidA.Duplicate());
}
solidB.RestoreState();
resultSolid.Dispose();
return results;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid AddSolidIntersect(sd3dSolid pA,sd3dSolid pB,bool KeepA,bool KeepBs) {
List<sd3dSolid> others = new List<sd3dSolid>();
others.Add(pB);
sd3dSolid result = CreateSolidIntersect(pA,others,KeepA,KeepBs);
if (result == null)
	return null;
AddObject(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid CreateSolidIntersect(sd3dSolid pA,List<sd3dSolid> pBs,bool KeepA,bool KeepBs) {
// Code 1 is the intersection code, the same value IntersectSolids passes to SplitSolids.
return CombineSolids(pA,pBs,1,KeepA,KeepBs);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid CreateSolidIntersect(sd3dSolid pA,sd3dSolid pB,bool KeepA,bool KeepBs) {
List<sd3dSolid> others = new List<sd3dSolid>();
others.Add(pB);
sd3dSolid result = CreateSolidIntersect(pA,others,KeepA,KeepBs);
if (result == null)
	return null;
AttachEntity(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
private List<sd3dSolid> IntersectSolids(sd3dSolid solidA,sd3dSolid solidB) {
sd3dSolid resultSolid = new sd3dSolid();
solidA.PrepareBoolean();
solidB.PrepareBoolean();
solidA.OperandTag = 10;
solidB.OperandTag = 11;
resultSolid.OperandTag = 12;
// Both operands have their face flags reset and, after the intersections are collected, get an
// edge index each.
solidA.ResetFaceFlags();
solidB.ResetFaceFlags();
List<SettingsStore.SolidFace> intersections = new List<SettingsStore.SolidFace>();
CollectIntersections(intersections,solidA,solidB);
solidA.BuildEdgeIndex();
solidB.BuildEdgeIndex();
List<sd3dSolid> results = new List<sd3dSolid>();
SolidCombiner combiner = new SolidCombiner();
// A false from SplitSolids returns null straight away, without restoring either operand.
if (!SplitSolids(intersections,solidA,solidB,resultSolid,combiner,1))
	return null;
// For an intersection the kept pieces land on the result solid, so an empty result solid gives an
// empty list; neither operand is restored on this path.
if (resultSolid.Faces.Count == 0)
	return results;
resultSolid.MergeCoplanarFaces();
combiner.ProcessSideFaces();
resultSolid.MergeCoplanarFaces();
// A result solid that fails validation gives null, and both operands keep their prepared state.
if (!resultSolid.Validate())
	return null;
// The validated result solid is attached. A duplicate of it is then split into connected parts,
// and the result solid itself is disposed.
AttachEntity(resultSolid);
sd3dSolid merged = resultSolid.Duplicate();
results = merged.SeparateUnConnectedPart();
merged.ReleaseFaces(true);
merged.Dispose();
resultSolid.Dispose();
solidB.RestoreState();
solidA.RestoreState();
return results;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid AddSolidUnion(sd3dSolid pA,List<sd3dSolid> pBs,bool KeepA,bool KeepBs) {
// The list overload of CreateSolidUnion does not attach, so the result only reaches AddObject.
sd3dSolid result = CreateSolidUnion(pA,pBs,KeepA,KeepBs);
if (result == null)
	return null;
AddObject(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid CreateSolidUnion(sd3dSolid pA,List<sd3dSolid> pBs,bool KeepA,bool KeepBs) {
// Code 0 is the union code, matching what UnionSolids and SolidUnionSingle pass to SplitSolids.
return CombineSolids(pA,pBs,0,KeepA,KeepBs);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid CreateSolidUnion(sd3dSolid pA,sd3dSolid pB,bool KeepA,bool KeepB) {
List<sd3dSolid> others = new List<sd3dSolid>();
others.Add(pB);
// Calls CombineSolids directly with the one-element list, then attaches a non-null result.
sd3dSolid result = CombineSolids(pA,others,0,KeepA,KeepB);
if (result == null)
	return null;
AttachEntity(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid AddSolidUnion(sd3dSolid pA,sd3dSolid pB,bool KeepA,bool KeepB) {
// Goes through the single-solid CreateSolidUnion, so a result is passed to AttachEntity there and
// then to AddObject here.
sd3dSolid result = CreateSolidUnion(pA,pB,KeepA,KeepB);
if (result == null)
	return null;
AddObject(result);
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
private List<sd3dSolid> UnionSolids(sd3dSolid solidA,sd3dSolid solidB) {
// Of the routines here, only the union routine calls PrepareSolidOperation before preparing its
// operands.
PrepareSolidOperation();
sd3dSolid resultSolid = new sd3dSolid();
solidA.PrepareBoolean();
solidB.PrepareBoolean();
solidA.OperandTag = 10;
solidB.OperandTag = 11;
resultSolid.OperandTag = 12;
solidA.ResetFaceFlags();
solidB.ResetFaceFlags();
List<SettingsStore.SolidFace> intersections = new List<SettingsStore.SolidFace>();
CollectIntersections(intersections,solidA,solidB);
solidA.BuildEdgeIndex();
solidB.BuildEdgeIndex();
List<sd3dSolid> results = new List<sd3dSolid>();
SolidCombiner combiner = new SolidCombiner();
if (!SplitSolids(intersections,solidA,solidB,resultSolid,combiner,0))
	return null;
// An A emptied by the split ends the union with an empty list; only B is restored on this path.
if (solidA.Faces.Count == 0) {
	solidB.RestoreState();
	return results;
}
// B's faces left by the split are added to A even when the combiner produced none: B then lies
// apart from A, all its faces kept, or inside A, none of them kept.
solidB.AppendFacesTo(solidA);
solidA.MergeCoplanarFaces();
combiner.ProcessSideFaces();
solidA.MergeCoplanarFaces();
// On failed validation both operands are restored before null is returned.
if (!solidA.Validate()) {
	solidA.RestoreState();
	solidB.RestoreState();
	return null;
}
// With combiner faces present, A itself is separated into connected parts; with none, a clone of A
// is the single result. Either way both operands are restored afterwards.
if (combiner.Faces.Count > 0)
	results = solidA.SeparateUnConnectedPart();
else {
	sd3dSolid copy = solidA.Clone() as sd3dSolid;
	results.Add(copy);
}
solidA.RestoreState();
solidB.RestoreState();
return results;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public sd3dSolid SolidUnionSingle(sd3dSolid pA,sd3dSolid pB) {
// Runs the same union steps as UnionSolids on the caller's solids, but returns one duplicate of
// the merged A instead of a list of connected parts.
sd3dSolid resultSolid = new sd3dSolid();
pA.PrepareBoolean();
pB.PrepareBoolean();
pA.OperandTag = 10;
pB.OperandTag = 11;
resultSolid.OperandTag = 12;
pA.ResetFaceFlags();
pB.ResetFaceFlags();
List<SettingsStore.SolidFace> intersections = new List<SettingsStore.SolidFace>();
CollectIntersections(intersections,pA,pB);
pA.BuildEdgeIndex();
pB.BuildEdgeIndex();
SolidCombiner combiner = new SolidCombiner();
// A false from SplitSolids returns null before any face is moved or any solid disposed.
if (!SplitSolids(intersections,pA,pB,resultSolid,combiner,0))
	return null;
// There is no check for an emptied A here, unlike in UnionSolids; B's remaining faces are appended
// to A regardless.
pB.AppendFacesTo(pA);
pA.MergeCoplanarFaces();
combiner.ProcessSideFaces();
pA.MergeCoplanarFaces();
// On failed validation both inputs are restored and null is returned, so pA and pB stay usable.
if (!pA.Validate()) {
	pA.RestoreState();
	pB.RestoreState();
	return null;
}
// After the merged A is duplicated, both inputs and the result solid are disposed, so after a
// non-null return the caller holds only the returned union and must not use pA or pB.
sd3dSolid union = pA.Duplicate();
pA.Dispose();
pB.Dispose();
resultSolid.Dispose();
return union;
}
}
}
