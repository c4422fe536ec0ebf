using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// Polar tracking: from the last point a tool placed, a cursor close to a ray at a whole
    /// multiple of the angle step is pulled onto that ray. Angles are counter-clockwise on the
    /// screen from the right.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdPolar
    {
        private Point3D basePoint;
        private bool hasBasePoint;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdPolar()
        {
            LicenseManager.Validate(typeof(sdPolar));
            basePoint = new Point3D(0, 0, 0);
        }

        /// <summary>The point the rays start from.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBasePoint(Point3D point)
        {
            basePoint = point;
            hasBasePoint = true;
        }

        internal bool HasBasePoint
        {
            get { return hasBasePoint; }
        }

        internal Point3D BasePoint
        {
            get { return basePoint; }
        }

        internal void Clear()
        {
            hasBasePoint = false;
        }

        /// <summary>
        /// The cursor pulled onto the nearest ray from the base (both window pixels, y down) at a
        /// multiple of step degrees, when it lies within tolerance pixels of that ray and ahead of
        /// the base; otherwise the cursor as it is.
        /// </summary>
        internal static Point2D Track(Point2D cursor, Point2D origin, double step, double tolerance)
        {
            double dx = cursor.x - origin.x, dy = origin.y - cursor.y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0 || step <= 0)
                return cursor;
            double angle = Math.Atan2(dy, dx);
            double stepRadians = step * Math.PI / 180.0;
            double ray = Math.Round(angle / stepRadians) * stepRadians;
            double along = length * Math.Cos(angle - ray);
            double across = Math.Abs(length * Math.Sin(angle - ray));
            if (along <= 0 || across > tolerance)
                return cursor;
            return new Point2D(origin.x + along * Math.Cos(ray), origin.y - along * Math.Sin(ray));
        }
    }
}
