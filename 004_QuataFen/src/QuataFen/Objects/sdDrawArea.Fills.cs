using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Places the texture's picture with its lower left corner at insertion, width wide and
        /// turned by rotation degrees about Z.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdImage AddImage(sdTextureItem texture, Point3D insertion, double width, int rotation)
        {
            sdImage image = new sdImage(texture, insertion, width, rotation);
            AddObject(image);
            return image;
        }

        /// <summary>A hatch of the active pattern with no boundary paths yet.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdPolyhatch AddPolyhatch()
        {
            sdPolyhatch hatch = new sdPolyhatch();
            hatch.HatchPattern = currentHatchPattern;
            AddObject(hatch);
            return hatch;
        }

        /// <summary>A polyface over the points, with no faces yet.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdPolyface AddPolyface(Point3DList points)
        {
            sdPolyface polyface = new sdPolyface(points);
            AddObject(polyface);
            return polyface;
        }
    }
}
