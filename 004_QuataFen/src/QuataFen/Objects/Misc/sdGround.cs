/*
 * Holds a flat rectangular ground centred on the origin and draws it through an sdRender in one of
 * three ways: as a lit polygon, as a blended floor that may be textured, or as a stencil floor.
 * SetPlane builds the plane corners and the four floor vertices from Xdim, Ydim and height. The
 * setters for those three call it, so the geometry stays current. Each draw method reads the
 * shared floorPoints and draws nothing while Show is false.
 */
using QuataFen;
using QuataFen.sdGeometry;
using System.Drawing;
using System.ComponentModel;

namespace QuataFen.Objects.Misc
{
    [LicenseProviderAttribute(typeof(Common.LicenseKeyProvider))]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class sdGround
    {
        internal sdPlane plane;
        private bool show = false;
        private double height = 0d;//Height
        private Point3D cornerMin;
        private Point3D cornerMax;
        private Point3D cornerSide;

        private double xDim = 100;//xlength of ground
        private double yDim = 100;//ylength of ground

        private bool showTexture = false;

        public sdTextureItem textureItem;
        private Color penColor = Color.White;
        private Point3DList floorPoints = new Point3DList();
        private double textureSize = 10;
        private float opacity = 1f;

        public float Opacity { get { return opacity; } set { opacity = value; } }
        public double TextureSize { get { return textureSize; } set { textureSize = value; } }
        public bool ShowTexture { get { return showTexture; } set { showTexture = value; } }
        public Color PenColor { get { return penColor; } set { penColor = value; } }
        public double Xdim { get { return xDim; } set { xDim = value; SetPlane(); } }
        public double Ydim { get { return yDim; } set { yDim = value; SetPlane(); } }
        public double Height { get { return height; } set { height = value; SetPlane(); } }
        public bool Show { get { return show; } set { show = value; } }
        public sdGround()
        {
            LicenseManager.Validate(typeof(sdGround));
            // The plane must exist before SetPlane runs, because SetPlane calls plane.Set;
            // swapping these lines would cause a NullReferenceException.
            plane = new sdPlane();
            SetPlane();
        }
        public void SetPlane()
        {
            // Corners run from -Xdim to Xdim, so the ground is twice Xdim wide; with the default
            // of 100 it spans -100 to 100 on both x and y.
            cornerMin = new Point3D(-Xdim, -Ydim, height);
            cornerMax = new Point3D(Xdim, Ydim, height);
            cornerSide = new Point3D(Xdim, -Ydim, height);
            plane.Set(cornerMin, cornerMax, cornerSide);
            floorPoints.Clear();
            // Floor vertices sit 0.1 below height, for example at -0.1 with the default height of
            // 0. They are listed counterclockwise as seen from +z.
            floorPoints.Add(new Point3D(-Xdim, -Ydim, height - 0.1));
            floorPoints.Add(new Point3D(Xdim, -Ydim, height - 0.1));
            floorPoints.Add(new Point3D(Xdim, Ydim, height - 0.1));
            floorPoints.Add(new Point3D(-Xdim, Ydim, height - 0.1));
        }
        public void Render(sdRender render)
        {
            if (Show)
            {
                // Depth testing is turned off only for this polygon and turned back on afterwards,
                // and lighting is switched on just around it.
                render.DisableDepthTest();
                render.EnableLight();
                render.sdinRender_LightDisablePixelDepthMask(false);
                // Colour channels are scaled from 0–255 to 0–1, so R 255 gives 1.0, and opacity
                // becomes the alpha value.
                render.DrawPolygon(floorPoints, plane.normal(),
                    new float[] { (float)(penColor.R / 255d), (float)(penColor.G / 255d), (float)(penColor.B / 255d), opacity });
                render.DisableLight();
                render.EnableDepthTest();
            }
        }
        public void DrawBlendingFloor(sdRender render)
        {
            if (!Show)
                return;
            render.sdinRender_LightDisablePixelDepthMask(false);

            render.sdin_Render_SetShadeModel();
            float[] mesh_color = new float[] { (float)(penColor.R / 255d), (float)(penColor.G / 255d), (float)(penColor.B / 255d), opacity };
            render.BeginFloorBlending(mesh_color);
            // Texturing needs both the flag and a texture item; only the first texture id is used,
            // with TextureSize passed along.
            if (ShowTexture && textureItem != null)
            {
                render.sdBeginFloorBlendingWithTexture(textureItem.textureIds[0], this.floorPoints, TextureSize);
            }
            else
            {
                render.DrawPolygon(this.floorPoints);
            }
            render.EndFloorBlending();
        }
        public void DrawStencilFloor(sdRender render)
        {
            if (!Show)
                return;
            // The floor polygon is drawn between the stencil begin and end calls.
            render.BeginDrawStencilFloor();
            render.sdinRender_LightDisablePixelDepthMask(false);
            render.DrawPolygon(this.floorPoints);
            render.EndDrawStencilFloor();
        }
    }
}
