/*
 * Sets up a Windows OpenGL rendering context for a drawing area and holds the view, picking and
 * drawing state that the renderer's other parts share. CreateRenderContext is the entry point.
 * When the drawing area is transparent, it first tries CreateAlphaContext, which relies on
 * ProbePixelFormat. Otherwise, or if that returns false, it builds a classic pixel format, or uses
 * the one ChooseArbPixelFormat stored earlier, and binds a context to the host window's device
 * context. Both paths then create the render textures and record extension support.
 * ReleaseGlContext and ReleaseGlHandles undo the context and device-context acquisition; the
 * context must be unbound before it is deleted.
 */
using Culling;
namespace QuataFen.Objects {
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Management;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Resources;
	using System.Collections.Generic;

	using Gl = Tao.OpenGl.Gl;
	using Wgl = Tao.Platform.Windows.Wgl;
	using User = Tao.Platform.Windows.User;
	using Kernel = Tao.Platform.Windows.Kernel;
	using Gdi = Tao.Platform.Windows.Gdi;

	using QuataFen.sdGeometry;
	using QuataFen.Objects.Constants;


	[Serializable]
	[LicenseProviderAttribute(typeof(Common.LicenseKeyProvider))]
	public partial class sdRender {


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ProjectionState GetProjectionState() {
			return projectionState;
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetProjectionState(ProjectionState value) {
			projectionState = value;
		}
	

		/// <summary>
		/// Returns the projection kind; a new renderer starts as ProjType.Orthographic.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ProjType GetProjectionType() {
			return projectionType;
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetProjectionType(ProjType value) {
			projectionType = value;
		}
	



		/// <summary>
		/// Kept as a constant path string; nothing in these methods reads it.
		/// </summary>
		private const string FontPath = "C:\\windows\\fonts\\ARIALN.TTF";
		private Size ClientSize;
		/// <summary>
		/// These hold the pieces of a GDI off-screen bitmap: the section handle, its header, the
		/// pointer to its pixel bits and a memory device context.
		/// </summary>
		private IntPtr dibSectionHandle;
		private BitmapInfo bitmapInfo;
		private IntPtr dibBits = IntPtr.Zero;
		private IntPtr memDc;
	
		// Extra Renderer fields
		private IntPtr imageContext = IntPtr.Zero;
		private IntPtr fontHandle = IntPtr.Zero;
		private IntPtr previousDc;
		private IntPtr oldBitmapHandle = IntPtr.Zero;
	
		internal Primitives.RenderEntity[] renderEntities;
		internal int layerIndex = 0;
	
		internal sdLineType lineType = null;
		internal Color backColor = Color.White;
		internal Color foreColor;
		internal double dashOffset;
		internal IRenderSurface renderSurface;
		internal Culling.FrustumCuller frustumCuller = new Culling.FrustumCuller();
		internal static bool showLicenseNotice = false;
	
		private List<sdBase> sceneObjects = new List<sdBase>();
		private ArrayList hiddenObjects = new ArrayList();
		internal bool isDirty = false;
		internal float lineWidth = 0.7F;
		internal Point cursorPosition = new Point();
		private int pickAperture;
		internal double zoomFactor;
		internal double viewCenterX;
		private Point3D viewTarget = new Point3D(0, 0, 0);
		private double viewDistance = 200;
		internal int[] selectionBuffer = new int[1];
		internal double viewCenterY;
		private double lineTypeScaleValue = 1.0;
		internal int textureId;
		internal int depthTextureId;
		internal bool isAntialiased;
		internal sdTextStyle textStyle = new sdTextStyle();
		/// <summary>
		/// This pair of native handles is released by ReleaseGlHandles, separately from
		/// deviceContext and windowContext.
		/// </summary>
		private OpenGlContextHandles glHandles = new OpenGlContextHandles();
	
		internal int hoverIndex;
		internal string glVendor;
		internal string glVersion;
		internal string glRenderer;
		private byte[] stipplePattern = new byte[] {
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55,
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55,
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55,
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55,
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55,
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55,
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55,
			0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55, 0xAA, 0xAA, 0xAA, 0xAA, 0x55, 0x55, 0x55, 0x55};
		internal int[] vertexIndices = new int[1000];
		internal int vertexCount;
		internal Hashtable userData = new Hashtable();
		internal int renderPass = 0;
		internal int[] edgeIndices = new int[1000];
		private int bufferCount = 0;
		private ProjectionState projectionState;
		private Color gridColor;
		internal double gridSpacing;
		internal double gridOffset;
		internal int[] pickIds = new int[2];
		internal int pickCount;
		/// <summary>
		/// Each of these two arrays holds 16 doubles, the size of a 4x4 matrix.
		/// </summary>
		internal double[] modelMatrix = new double[16];
		internal double[] projectionMatrix = new double[16];
		/// <summary>
		/// Four ints, the shape OpenGL uses for a viewport (x, y, width and height).
		/// </summary>
		internal int[] viewportRect = new int[4];
		internal QuataFen.Objects.Constants.ViewNavigation previousNavigationMode;
		internal QuataFen.Objects.Constants.ViewNavigation navigationMode;
		internal int selectedIndex = 0;
		internal int hitCount;
		internal Point3D lightDirection = new Point3D(0, 0, 0);
		internal bool isWireframe;
		internal IntPtr pixelDc;
		internal IntPtr backupDc;
		private ProjType projectionType = ProjType.Orthographic;
		internal SnapSettings snapSettings;
		internal ArrayList sceneLayers = new ArrayList();
		private double[] cameraMatrix = new double[16];
		private double cameraAngleX;
		private double cameraAngleY;
		private double nearClip;
		private double farClip;
		private double fieldOfView;
		internal double perspectiveAngle = 45;
		private double cameraDistance = -100;
		private double[] inverseMatrix = new double[16];
		private double[] matrixSnapshotThree = new double[16];
		private double depthScale;
		private bool isMatrixDirty;
		private double[] matrixSnapshotFour = new double[16];
		internal int maxVertices = 10000;
		internal sdDrawArea drawArea;
		/// <summary>
		/// These 27 points are filled and scaled by InitializeMarkerVertices when the renderer is
		/// constructed.
		/// </summary>
		private sdGeometry.Point3D[] markerVertices = new sdGeometry.Point3D[27];
		internal sdGeometry.Point3D centerOfObjects = new sdGeometry.Point3D(0, 0, 0);
		/// <summary>
		/// This is the window device context, set by CreateRenderContext or CreateAlphaContext and
		/// reset to IntPtr.Zero by ReleaseGlContext.
		/// </summary>
		internal IntPtr deviceContext = IntPtr.Zero;
		/// <summary>
		/// This is the WGL context made current by MakeContextCurrent; it is zero whenever no
		/// context exists.
		/// </summary>
		private IntPtr windowContext = IntPtr.Zero;
		private IntPtr ownerWindow = IntPtr.Zero;
		private bool useDoubleBuffer = true;
		private bool usePixelBuffer;
		private bool enableDepthTest = true;
		private bool enableBlending = true;
		/// <summary>
		/// These bit counts are copied into the classic pixel format descriptors. With the
		/// defaults, colour is 32, depth 32, stencil 8 and accumulation 64.
		/// </summary>
		private byte accumBits = 64;
		private byte colorBits = 32;
		private byte depthBits = 32;
		private byte stencilBits = 8;
		private int multisampleCount;
		internal bool supportsFramebufferObject;
		internal bool supportsPointParameters;
	
		private int antialiasLevel = 4;
		/// <summary>
		/// Both values are written only by ChooseArbPixelFormat. CreateRenderContext reads them to
		/// decide between wglChoosePixelFormat and this stored format.
		/// </summary>
		private int arbPixelFormat;
		private bool hasArbPixelFormat;
		private int frameCount;
		internal int activeTexture;
		private int rotateStep;
		private int panStep;
		private int zoomStep;
		private int minZoom;
		private int maxZoom;
		private bool extensionSupported;
		internal bool isGridVisible;
		private int pixelWidth;
		private int pixelHeight;
		private double[] dashPattern = null;
		private int pickRadius = 5;
		private int snapTolerance;
		private double pickTolerance = 5;
		private int undoDepth;
		private float scaleFactorX;
		private float scaleFactorY;
		private double rotationSpeed;
		private sdGeometry.Point3D lastPoint;
		private sdGeometry.Point3D anchorPoint;
		private double zoomEpsilon = 0.01;
		private double angleEpsilon = 0.01;


		/// <summary>
		/// Imports gdi32 CreateDIBSection. Its arguments are the device context, the bitmap header,
		/// the colour usage, an out pointer to the pixel bits, an optional section handle and an
		/// offset. It returns the bitmap handle.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern IntPtr CreateDIBSection(
			IntPtr p0, [In, MarshalAs(UnmanagedType.LPStruct)] 
			BitmapInfo p1, uint p2, out IntPtr p3, 
			IntPtr p4, uint p5
		);

		
	
		[DllImport("gdi32.dll")]
		internal static extern IntPtr CreateCompatibleDC(IntPtr p0);


		[DllImport("gdi32.dll")]
		internal static extern IntPtr DeleteDC(IntPtr p0);


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal sdRender() {
			// LicenseManager.Validate asks the provider named in the class attribute for a licence
			// and throws if none is granted, so construction stops before any state is set up.
			LicenseManager.Validate(typeof(sdRender));
			InitializeMarkerVertices();
			renderPass = 0;
		}

		/// <summary>
		/// A plain stored scale value, default 1.0, with no range checking.
		/// </summary>
		public double LineTypeScale {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return lineTypeScaleValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				lineTypeScaleValue = value;
			}
		}

		/// <summary>
		/// Fills the 27 axis-marker points. Each axis uses 8 points: the origin, the tip at 1, two
		/// arrowhead points at 0.75 along the axis with a 0.25 offset in one plane, the tip again,
		/// two arrowhead points offset in the other plane, and the tip once more. Points 24 to 26
		/// lie at 1.5 on X, Y and Z.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void InitializeMarkerVertices() {
			int i = 0;
			// Every slot gets a fresh Point3D first, because the assignments below set coordinates
			// on existing objects.
			while (i < 27) {
				markerVertices[i] = new sdGeometry.Point3D(0, 0, 0);
				++i;
			}
	
	
			// x axis
			markerVertices[0].X = 0;
			markerVertices[0].Y = 0;
			markerVertices[0].Z = 0;
			markerVertices[1].X = 1;
			markerVertices[1].Y = 0;
			markerVertices[1].Z = 0;
			markerVertices[2].X = 0.75;
			markerVertices[2].Y = 0.25;
			markerVertices[2].Z = 0;
			markerVertices[3].X = 0.75;
			markerVertices[3].Y = -0.25;
			markerVertices[3].Z = 0;
			markerVertices[4].X = 1;
			markerVertices[4].Y = 0;
			markerVertices[4].Z = 0;
			markerVertices[5].X = 0.75;
			markerVertices[5].Y = 0;
			markerVertices[5].Z = 0.25;
			markerVertices[6].X = 0.75;
			markerVertices[6].Y = 0;
			markerVertices[6].Z = -0.25;
			markerVertices[7].X = 1;
			markerVertices[7].Y = 0;
			markerVertices[7].Z = 0;
	
			// y axis
			markerVertices[8].X = 0;
			markerVertices[8].Y = 0;
			markerVertices[8].Z = 0;
			markerVertices[9].X = 0;
			markerVertices[9].Y = 1;
			markerVertices[9].Z = 0;
			markerVertices[10].X = 0;
			markerVertices[10].Y = 0.75;
			markerVertices[10].Z = 0.25;
			markerVertices[11].X = 0;
			markerVertices[11].Y = 0.75;
			markerVertices[11].Z = -0.25;
			markerVertices[12].X = 0;
			markerVertices[12].Y = 1;
			markerVertices[12].Z = 0;
			markerVertices[13].X = 0.25;
			markerVertices[13].Y = 0.75;
			markerVertices[13].Z = 0;
			markerVertices[14].X = -0.25;
			markerVertices[14].Y = 0.75;
			markerVertices[14].Z = 0;
			markerVertices[15].X = 0;
			markerVertices[15].Y = 1;
			markerVertices[15].Z = 0;
	
			// z axis
			markerVertices[16].X = 0;
			markerVertices[16].Y = 0;
			markerVertices[16].Z = 0;
			markerVertices[17].X = 0;
			markerVertices[17].Y = 0;
			markerVertices[17].Z = 1;
			markerVertices[18].X = 0.25;
			markerVertices[18].Y = 0;
			markerVertices[18].Z = 0.75;
			markerVertices[19].X = -0.25;
			markerVertices[19].Y = 0;
			markerVertices[19].Z = 0.75;
			markerVertices[20].X = 0;
			markerVertices[20].Y = 0;
			markerVertices[20].Z = 1;
			markerVertices[21].X = 0;
			markerVertices[21].Y = 0.25;
			markerVertices[21].Z = 0.75;
			markerVertices[22].X = 0;
			markerVertices[22].Y = -0.25;
			markerVertices[22].Z = 0.75;
			markerVertices[23].X = 0;
			markerVertices[23].Y = 0;
			markerVertices[23].Z = 1;
	
			markerVertices[24].X = 1.5;
			markerVertices[24].Y = 0;
			markerVertices[24].Z = 0;
			markerVertices[25].X = 0;
			markerVertices[25].Y = 1.5;
			markerVertices[25].Z = 0;
			markerVertices[26].X = 0;
			markerVertices[26].Y = 0;
			markerVertices[26].Z = 1.5;
	
			// Every point is then multiplied by 10 with Point3D's operator, so the unit layout
			// above is the shape and this factor sets its size.
			int index = 0;
			while (index < 27) {
				markerVertices[index] *= 10;
				++index;
			}
		}
	
			
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void MakeContextCurrent() { 
			// Binds windowContext to deviceContext on the calling thread. GL calls such as texture
			// creation and ReloadFunctions need a current context.
			Wgl.wglMakeCurrent(deviceContext, windowContext);
		}

	
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReleaseGlContext() {
			// before we destroy the main window we should get rid of the gl context since it is locked to its window handle
	
			if (windowContext != IntPtr.Zero) {
				// The context is unbound before it is deleted, and both fields are zeroed so a
				// second call does nothing.
				Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
				Wgl.wglDeleteContext(windowContext);
				windowContext = IntPtr.Zero;
			}
	
	
			if (deviceContext != IntPtr.Zero) {
				if (ownerWindow != IntPtr.Zero) {
					// The DC is given back only when the owning window is known, but deviceContext
					// is cleared in either case.
					User.ReleaseDC(ownerWindow, deviceContext);
				}
				deviceContext = IntPtr.Zero;
			}
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReleaseGlHandles() {
			if (glHandles.renderContext != IntPtr.Zero) { 
				Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero); // release the render context
				Wgl.wglDeleteContext(glHandles.renderContext); // deletes context
				glHandles.renderContext = IntPtr.Zero;
			}
	
			if (glHandles.deviceContext != IntPtr.Zero) {
				if (ownerWindow != IntPtr.Zero) {
					User.ReleaseDC(ownerWindow, glHandles.deviceContext); // releases the device context
				}
				glHandles.deviceContext = IntPtr.Zero; // marks the device context as invalid
			}
		}
	
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool CreateRenderContext() { 
			// If the transparent setup succeeds, the plain context below is skipped; the textures
			// and extension flags are made for either context.
			if (drawArea.isTransparent && CreateAlphaContext()) {
				CreateRenderTextures();
				supportsPointParameters = Gl.IsExtensionSupported("GL_EXT_point_parameters");
				supportsFramebufferObject = Gl.IsExtensionSupported("GL_EXT_framebuffer_object");
				return true;
			}
	
			// From here the plain, non-alpha context is built. A missing host handle ends the
			// process with exit code -1 after a message box.
			ownerWindow = drawArea.hostHandle;
	
			if (ownerWindow == IntPtr.Zero) {
				MessageBox.Show("Couldn't obtain window handle from specified window object.", "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Environment.Exit(-1);
			}
			int PixelFormat;
			Gdi.PIXELFORMATDESCRIPTOR pfd = new Gdi.PIXELFORMATDESCRIPTOR();
			// Windows checks nSize against the structure size, so it must be the marshalled size
			// of the descriptor.
			pfd.nSize = (short)Marshal.SizeOf(pfd);
			pfd.nVersion = 1;	 // version number
			pfd.dwFlags = 37; // 0x25: draw to window, OpenGL, double buffer
			pfd.iPixelType = 0; // PFD_TYPE_RGBA
			pfd.cColorBits = colorBits;
			pfd.cRedBits = 8;
			pfd.cRedShift = 16;
			pfd.cGreenBits = 8;
			pfd.cGreenShift = 8;
			pfd.cBlueBits = 8;
			pfd.cBlueShift = 0;
			pfd.cAlphaBits = 0;
			pfd.cAlphaShift = 0;
			pfd.cAccumBits = accumBits;
			pfd.cAccumRedBits = 16;
			pfd.cAccumGreenBits = 16;
			pfd.cAccumBlueBits = 16;
			pfd.cAccumAlphaBits = 0;
	
			pfd.cDepthBits = depthBits;
			pfd.cStencilBits = stencilBits;
			pfd.cAuxBuffers = 0;
			pfd.iLayerType = 0; // main layer
			pfd.bReserved = 0;
			pfd.dwLayerMask = 0;
			pfd.dwVisibleMask = 0;
			pfd.dwDamageMask = 0;
			// If ChooseArbPixelFormat succeeded earlier, its multisample format is described and
			// used here. Otherwise Windows picks the closest match to the descriptor above.
			deviceContext = User.GetDC(ownerWindow);
			if (hasArbPixelFormat == false) {
				PixelFormat = Wgl.wglChoosePixelFormat(deviceContext, ref pfd);
			} else {
				int nMaxFormats = 40;
				PixelFormat = arbPixelFormat;
				// With 40 bytes, the size of the descriptor, wglDescribePixelFormat overwrites pfd
				// with the real description of the chosen format before SetPixelFormat gets it.
				Wgl.wglDescribePixelFormat(deviceContext, PixelFormat, nMaxFormats, ref pfd);
				Wgl.wglSwapBuffers(deviceContext);
			}
			Gdi.SetPixelFormat(deviceContext, PixelFormat, ref pfd);
			windowContext = Wgl.wglCreateContext(deviceContext);
	
			MakeContextCurrent();
			// Passing -1 for both sizes asks Windows to trim the process working set as far as it
			// can.
			Kernel.SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
			Gl.glDisable(Gl.GL_MULTISAMPLE);
	
			CreateRenderTextures();
	
			// Function pointers are reloaded only after the new context is current, because WGL
			// entry points are resolved against the current context.
			Gl.ReloadFunctions();
			Wgl.ReloadFunctions();
	
			// Extension flags are queried after the context exists, since extension strings come
			// from the current context.
			supportsPointParameters = Gl.IsExtensionSupported("GL_EXT_point_parameters");
			supportsFramebufferObject = Gl.IsExtensionSupported("GL_EXT_framebuffer_object");
			return true; 
		}
	
		/// <summary>
		/// Allocates two 600 by 600 textures in the current context, storing the ids in textureId
		/// and depthTextureId. The first is RGB with linear filtering; the second is a 24-bit depth
		/// texture with nearest filtering. Passing null data reserves storage without uploading
		/// pixels. Each call generates new ids and overwrites the fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateRenderTextures() {
			int pxwidth = 600;
			int pxheight = 600;
	
			Gl.glGenTextures(1, out textureId);
			Gl.glBindTexture(Gl.GL_TEXTURE_2D, textureId);
			Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGB, pxwidth, pxheight, 0, Gl.GL_RGB, Gl.GL_UNSIGNED_BYTE, (object)null);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
	
			Gl.glGenTextures(1, out depthTextureId);
			Gl.glBindTexture(Gl.GL_TEXTURE_2D, depthTextureId);
			Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_DEPTH_COMPONENT24, pxwidth, pxheight, 0, Gl.GL_DEPTH_COMPONENT, Gl.GL_UNSIGNED_BYTE, (object)null);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_NEAREST);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_NEAREST);
		}


		/// <summary>
		/// Finds a hardware-accelerated multisample pixel format through the WGL ARB extensions and
		/// writes it to pixelFormat; it returns false when it cannot. A window's pixel format can
		/// be set only once, so a throwaway Control supplies the window for the temporary context.
		/// Missing base formats or contexts throw, while missing extensions show a message and
		/// return false. Every exit releases the DC and disposes the control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool ProbePixelFormat(ref int pixelFormat, int flags) {
			Control dummyControl = new Control();
			IntPtr dc = User.GetDC(dummyControl.Handle);
			Gdi.PIXELFORMATDESCRIPTOR pfd = new Gdi.PIXELFORMATDESCRIPTOR();
			// A value of 32 requests OpenGL support, and the caller adds its own flags;
			// CreateAlphaContext passes 4, draw to window.
			pfd.dwFlags = 32 | flags;
			pfd.iPixelType = 0;
			pfd.cColorBits = 0;
			int format = Gdi.ChoosePixelFormat(dc, ref pfd);
			if (format <= 0) {
				User.ReleaseDC(dummyControl.Handle, dc);
				dummyControl.Dispose();
				throw (new Exception("GDI cant't find a suitable PIXELFORMAT"));
			}
			Wgl.wglDescribePixelFormat(dc, format, 40, ref pfd);
			Wgl.wglSwapBuffers(dc);
			Gdi.SetPixelFormat(dc, format, ref pfd);
			IntPtr tempContext = Wgl.wglCreateContext(dc);
			if (tempContext == IntPtr.Zero) {
				User.ReleaseDC(dummyControl.Handle, dc);
				dummyControl.Dispose();
				throw (new Exception("Wgl core profile DC creation failed!"));
			}
			// The temporary context must be current before Wgl.ReloadFunctions can load the
			// extension entry points used below.
			Wgl.wglMakeCurrent(dc, tempContext);
			Wgl.ReloadFunctions();
			bool hasExtensions = Wgl.IsExtensionSupported("WGL_ARB_extensions_string");
			Wgl.wglGetProcAddress("wglGetExtensionsStringARB");
			if (!hasExtensions) {
				MessageBox.Show("Hardware doesn't support WGL extensions.");
				Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
				Wgl.wglDeleteContext(tempContext);
				User.ReleaseDC(dummyControl.Handle, dc);
				dummyControl.Dispose();
				return false;
			}
			string extensionString = Wgl.wglGetExtensionsStringEXT();
			// The extension string is space-separated, and splitting with RemoveEmptyEntries keeps
			// exact names so Contains matches whole tokens.
			List<string> extensions = new List<string>(extensionString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			bool hasCreateContext = extensions.Contains("WGL_ARB_create_context");
			if (!hasCreateContext) {
	
				MessageBox.Show("Hardware doesn't support WGL_ARB_create_context extension!");
				Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
				Wgl.wglDeleteContext(tempContext);
				User.ReleaseDC(dummyControl.Handle, dc);
				dummyControl.Dispose();
				return false;
			}
			bool hasPixelFormat = extensions.Contains("WGL_ARB_pixel_format");
			if (!hasPixelFormat) {
				MessageBox.Show("Hardware doesn't support WGL_ARB_pixel_format extension!");
				Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
				Wgl.wglDeleteContext(tempContext);
				User.ReleaseDC(dummyControl.Handle, dc);
				dummyControl.Dispose();
				return false;
			}
			int[] attributes = {
				0x2010, 1,      // WGL_SUPPORT_OPENGL_ARB
				0x2001, 1,      // WGL_DRAW_TO_WINDOW_ARB
				0x2003, 0x2027, // WGL_ACCELERATION_ARB, WGL_FULL_ACCELERATION_ARB
				0x2013, 0x202B, // WGL_PIXEL_TYPE_ARB, WGL_TYPE_RGBA_ARB
				0x2014, 24,     // WGL_COLOR_BITS_ARB
				0x201B, 8,      // WGL_ALPHA_BITS_ARB
				0x2022, 16,     // WGL_DEPTH_BITS_ARB
				0x2011, 1,      // WGL_DOUBLE_BUFFER_ARB
				0x2041, 1,      // WGL_SAMPLE_BUFFERS_ARB
				0x2042, 4,      // WGL_SAMPLES_ARB
				0, 0
			};
	
			// wglChoosePixelFormatARB fills formats with at most formats.Length entries (here one)
			// and reports the match count in numFormats[0].
			int[] formats = new int[1];
			int[] numFormats = new int[1];
			bool found = Wgl.wglChoosePixelFormatARB(dc, attributes, null, formats.Length, formats, numFormats);
			if ((found == false | numFormats[0] <= 0)) {
				// Index 19 is the value of the WGL_SAMPLES_ARB pair, so the retry asks for 2
				// samples instead of 4.
				attributes[19] = 2; // try with fewer samples
				found = Wgl.wglChoosePixelFormatARB(dc, attributes, null, formats.Length, formats, numFormats);
			}
	
			// destroy temp context
			Wgl.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
			Wgl.wglDeleteContext(tempContext);
			User.ReleaseDC(dummyControl.Handle, dc);
			dummyControl.Dispose();
			if ((found == false | numFormats[0] <= 0)) {
				MessageBox.Show("Couldn't obtain hardware accelerated rendering context.");
				return false;
			}
			// The format number is valid for the real window too, since pixel format numbers are
			// per device and not per window.
			pixelFormat = formats[0];
			return true;
		}
	
		/// <summary>
		/// Builds a context with an 8-bit alpha channel on the host window, using the format
		/// ProbePixelFormat chose. It returns false only when probing fails. A zero DC exits the
		/// process, and failures of SetPixelFormat or context creation throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool CreateAlphaContext() {
			int pixelFormat = 0;
			if (ProbePixelFormat(ref pixelFormat, 4) == false)
				return false;
			ownerWindow = drawArea.hostHandle;
			deviceContext = User.GetDC(ownerWindow);
			if (deviceContext == IntPtr.Zero) {
				MessageBox.Show("Couldn't obtain window handle from specified window object.", "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Environment.Exit(-1);
			}
			Gdi.PIXELFORMATDESCRIPTOR pfd;
			pfd = new Gdi.PIXELFORMATDESCRIPTOR();		// Create a new PIXELFORMATDESCRIPTOR
			pfd.nSize = (short)Marshal.SizeOf(pfd);
			pfd.nVersion = 1;		// Version Number
			pfd.dwFlags = -2147483611; // 0x80000025: draw to window, OpenGL, double buffer, stereo don't care
			pfd.iPixelType = 0;	// PFD_TYPE_RGBA
			pfd.cColorBits = colorBits;
			pfd.cRedBits = 8;
			pfd.cRedShift = 16;
			pfd.cGreenBits = 8;
			pfd.cGreenShift = 8;
			pfd.cBlueBits = 8;
			pfd.cBlueShift = 0;
			pfd.cAlphaBits = 8;  // alpha channel for transparency
			pfd.cAlphaShift = 0;
			pfd.cAccumBits = accumBits;
			pfd.cAccumRedBits = 16;
			pfd.cAccumGreenBits = 16;
			pfd.cAccumBlueBits = 16;
			pfd.cAccumAlphaBits = 0;
			pfd.cDepthBits = depthBits;
			pfd.cStencilBits = stencilBits;
			pfd.cAuxBuffers = 0;
			pfd.iLayerType = 0; // main layer
			pfd.bReserved = 0;
			pfd.dwLayerMask = 0;
			pfd.dwVisibleMask = 0;
			pfd.dwDamageMask = 0;
			// The hand-filled fields above are replaced here by the chosen format's real
			// description.
			Wgl.wglDescribePixelFormat(deviceContext, pixelFormat, 40, ref pfd);
			Wgl.wglSwapBuffers(deviceContext);
			bool pixelFormatSet = Gdi.SetPixelFormat(deviceContext, pixelFormat, ref pfd);
			if (!pixelFormatSet) {
				throw (new Exception("SetPixelFormat Failed!"));
			}
			windowContext = Wgl.wglCreateContext(deviceContext);
			if ((windowContext == IntPtr.Zero)) {
				throw (new Exception("Failed to create rendering context!"));
			}
			// The context is made current before ReloadFunctions so the GL and WGL entry points
			// resolve against it.
			MakeContextCurrent();
			Gl.ReloadFunctions();
			Wgl.ReloadFunctions();
			Kernel.SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
			return true;
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool ChooseArbPixelFormat() {
			Wgl.ReloadFunctions();
			if (!Wgl.IsExtensionSupported("WGL_ARB_multisample"))
			{
				hasArbPixelFormat = false;
				return false;
			}
			int[] formats = new int[1];
			int[] numFormats = new int[1];
			float[] floatAttributes = new float[2];
	
			int[] permittedAttributes = new int[] {
				0x2001, 1,      // WGL_DRAW_TO_WINDOW_ARB
				0x2010, 1,      // WGL_SUPPORT_OPENGL_ARB
				0x2003, 0x2027, // WGL_ACCELERATION_ARB, WGL_FULL_ACCELERATION_ARB
				0x2014, 24,     // WGL_COLOR_BITS_ARB
				0x201B, 8,      // WGL_ALPHA_BITS_ARB
				0x2022, 16,     // WGL_DEPTH_BITS_ARB
				0x2023, 0,      // WGL_STENCIL_BITS_ARB
				0x2011, 1,      // WGL_DOUBLE_BUFFER_ARB
				0x2041, 1,      // WGL_SAMPLE_BUFFERS_ARB
				0x2042, 4,      // WGL_SAMPLES_ARB
				0, 0
			};
			bool found = Wgl.wglChoosePixelFormatARB(deviceContext, permittedAttributes, floatAttributes, 1, formats, numFormats);
			if (found && (numFormats[0] >= 1))
			{
				hasArbPixelFormat = true;
				arbPixelFormat = formats[0];
				return hasArbPixelFormat;
			}
			// Index 19 holds the WGL_SAMPLES_ARB value, so 4 becomes 2 for the second attempt.
			permittedAttributes[19] = 2; // try with fewer samples
			found = Wgl.wglChoosePixelFormatARB(deviceContext, permittedAttributes, floatAttributes, 1, formats, numFormats);
			if (found && (numFormats[0] >= 1))
			{
				hasArbPixelFormat = true;
				arbPixelFormat = formats[0];
				return hasArbPixelFormat;
			}
			// When neither attempt matches, the flag is not reset, so this returns whatever
			// hasArbPixelFormat held before the call.
			return hasArbPixelFormat;
		}
	}
}
