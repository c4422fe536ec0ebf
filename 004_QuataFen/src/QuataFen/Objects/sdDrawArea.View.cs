using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// How solids and polyfaces are displayed, as SetShade chose: hidden lines, wireframe,
        /// flat or Gouraud shading; wireframe until it is called.
        /// </summary>
        internal bool shadeHidden, shadeWire = true, shadeFlat, shadeGouraud;

        /// <summary>
        /// The control pixel (x right, y down) and depth at which the active view shows the world
        /// point at the control's current size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D GetWindowPoint(Point3D world)
        {
            SetupFrameView();
            return renderer.ProjectPoint(world);
        }

        /// <summary>
        /// The world point under a control pixel, in the view plane: the plane across the line of
        /// sight through the view centre.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D GetMapPoint(Point2D pixel)
        {
            SetupFrameView();
            return ActiveView.MapToWorld(pixel);
        }

        /// <summary>Fits the active view to the extents of every entity; an empty drawing keeps the view.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ZoomAll()
        {
            if (addedObjects.Count == 0)
                return;
            Point3D max = new Point3D(), min = new Point3D();
            GetMaxMinWorld(ref max, ref min);
            ActiveView.ZoomExtents(min, max);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetShade(bool hidden, bool wire, bool flat, bool gouraud)
        {
            shadeHidden = hidden;
            shadeWire = wire;
            shadeFlat = flat;
            shadeGouraud = gouraud;
        }

        /// <summary>The centre of the extents of every entity, or the view centre when there are none.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point3D GetCtrOfObjects()
        {
            return ActiveView.GetCenterPoint(addedObjects);
        }

        /// <summary>Loads the projection and model-view that a frame of the control uses now.</summary>
        private void SetupFrameView()
        {
            if (isInitialized)
                renderer.MakeContextCurrent();
            renderer.SetupViewport(host.ClientSize.Width, host.ClientSize.Height);
        }
    }
}
