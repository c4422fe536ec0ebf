/*
 * Derives six normalized clipping planes from a projection matrix and a modelview matrix, then
 * tests points, spheres and segments against them. ExtractPlanes must run first: it fills a double
 * array and mirrors it into two float arrays, one two-dimensional and one flat. The point,
 * distance and segment queries read the double planes, while the sphere-inside tests and
 * PlaneDistances read the flat floats. The sphere and segment tests use only the first four
 * planes. ReleaseBuffers nulls the double array, after which only the float-based queries still
 * work.
 */
using Culling;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Rendering;
using QuataFen.sdGeometry;

namespace Culling
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class FrustumCuller
    {
        /// <summary>
        /// Holds the same six planes as single floats, four per plane (a, b, c, d), so plane p
        /// occupies indices 4p to 4p+3. ContainsSphere, IsSphereInside and PlaneDistances read this
        /// copy.
        /// </summary>
        private float[] flatPlanes = new float[24];
        private float[,] floatPlanes = new float[6, 4];
        /// <summary>
        /// Master copy of the six planes in double precision, one row per plane with columns a, b,
        /// c, d of a·x + b·y + c·z + d. ContainsPoint, FirstOutsideDistance, IntersectsSphere and
        /// ComputeIntersection read it.
        /// </summary>
        private double[,] planes = new double[6, 4];
        private int[] viewport = new int[4];

        /// <summary>
        /// SetLastError lets a caller read the native error code through Marshal.GetLastWin32Error
        /// after a call.
        /// </summary>
        [DllImport("TriangleTest.dll", SetLastError = true, EntryPoint = "SphereInFrustumInside")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int SphereInFrustumInside(float[] planeData, float x, float y, float z, float radius);

        /// <summary>
        /// Drops the double plane array. Afterwards ExtractPlanes and every query that reads planes
        /// throw NullReferenceException, while the float copies stay usable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReleaseBuffers()
        {
            this.viewport = null;
            this.planes = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FrustumCuller()
        {
            LicenseManager.Validate(typeof(FrustumCuller));
        }

        /// <summary>
        /// Divides all four coefficients by the length of the normal (a, b, c) so the plane
        /// equation yields true signed distances; for example (0, 3, 4, 10) becomes (0, 0.6, 0.8,
        /// 2). A zero-length normal gives infinities or NaN rather than an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void NormalizePlane(double[,] planeSet, int row)
        {
            double length = Math.Sqrt(planeSet[row, 0] * planeSet[row, 0] + planeSet[row, 1] * planeSet[row, 1] + planeSet[row, 2] * planeSet[row, 2]);
            planeSet[row, 0] = planeSet[row, 0] / length;
            planeSet[row, 1] = planeSet[row, 1] / length;
            planeSet[row, 2] = planeSet[row, 2] / length;
            planeSet[row, 3] = planeSet[row, 3] / length;
        }

        /// <summary>
        /// Both arguments are 16-element matrices in column-major order. The final loop mirrors the
        /// result into both float copies, so all three arrays agree after this call. Before the
        /// first call every plane is all zeros, so ContainsPoint returns false and ContainsSphere
        /// returns true for any positive radius.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExtractPlanes(double[] projection, double[] modelview)
        {
            // clip is the combined matrix; clip[3], clip[7], clip[11] and clip[15] form the w row
            // that each plane below adds another row to or subtracts it from.
            double[] clip = new double[16];
            clip[0] = modelview[0] * projection[0] + modelview[1] * projection[4] + modelview[2] * projection[8] + modelview[3] * projection[12];
            clip[1] = modelview[0] * projection[1] + modelview[1] * projection[5] + modelview[2] * projection[9] + modelview[3] * projection[13];
            clip[2] = modelview[0] * projection[2] + modelview[1] * projection[6] + modelview[2] * projection[10] + modelview[3] * projection[14];
            clip[3] = modelview[0] * projection[3] + modelview[1] * projection[7] + modelview[2] * projection[11] + modelview[3] * projection[15];
            clip[4] = modelview[4] * projection[0] + modelview[5] * projection[4] + modelview[6] * projection[8] + modelview[7] * projection[12];
            clip[5] = modelview[4] * projection[1] + modelview[5] * projection[5] + modelview[6] * projection[9] + modelview[7] * projection[13];
            clip[6] = modelview[4] * projection[2] + modelview[5] * projection[6] + modelview[6] * projection[10] + modelview[7] * projection[14];
            clip[7] = modelview[4] * projection[3] + modelview[5] * projection[7] + modelview[6] * projection[11] + modelview[7] * projection[15];
            clip[8] = modelview[8] * projection[0] + modelview[9] * projection[4] + modelview[10] * projection[8] + modelview[11] * projection[12];
            clip[9] = modelview[8] * projection[1] + modelview[9] * projection[5] + modelview[10] * projection[9] + modelview[11] * projection[13];
            clip[10] = modelview[8] * projection[2] + modelview[9] * projection[6] + modelview[10] * projection[10] + modelview[11] * projection[14];
            clip[11] = modelview[8] * projection[3] + modelview[9] * projection[7] + modelview[10] * projection[11] + modelview[11] * projection[15];
            clip[12] = modelview[12] * projection[0] + modelview[13] * projection[4] + modelview[14] * projection[8] + modelview[15] * projection[12];
            clip[13] = modelview[12] * projection[1] + modelview[13] * projection[5] + modelview[14] * projection[9] + modelview[15] * projection[13];
            clip[14] = modelview[12] * projection[2] + modelview[13] * projection[6] + modelview[14] * projection[10] + modelview[15] * projection[14];
            clip[15] = modelview[12] * projection[3] + modelview[13] * projection[7] + modelview[14] * projection[11] + modelview[15] * projection[15];
            // Each plane is the w row minus or plus the x, y or z row, giving in order right,
            // left, bottom, top, far and near. Normals point inward, so a positive value means the
            // inside of that plane.
            this.planes[0, 0] = clip[3] - clip[0];
            this.planes[0, 1] = clip[7] - clip[4];
            this.planes[0, 2] = clip[11] - clip[8];
            this.planes[0, 3] = clip[15] - clip[12];
            this.NormalizePlane(this.planes, 0);
            this.planes[1, 0] = clip[3] + clip[0];
            this.planes[1, 1] = clip[7] + clip[4];
            this.planes[1, 2] = clip[11] + clip[8];
            this.planes[1, 3] = clip[15] + clip[12];
            this.NormalizePlane(this.planes, 1);
            this.planes[2, 0] = clip[3] + clip[1];
            this.planes[2, 1] = clip[7] + clip[5];
            this.planes[2, 2] = clip[11] + clip[9];
            this.planes[2, 3] = clip[15] + clip[13];
            this.NormalizePlane(this.planes, 2);
            this.planes[3, 0] = clip[3] - clip[1];
            this.planes[3, 1] = clip[7] - clip[5];
            this.planes[3, 2] = clip[11] - clip[9];
            this.planes[3, 3] = clip[15] - clip[13];
            this.NormalizePlane(this.planes, 3);
            this.planes[4, 0] = clip[3] - clip[2];
            this.planes[4, 1] = clip[7] - clip[6];
            this.planes[4, 2] = clip[11] - clip[10];
            this.planes[4, 3] = clip[15] - clip[14];
            this.NormalizePlane(this.planes, 4);
            this.planes[5, 0] = clip[3] + clip[2];
            this.planes[5, 1] = clip[7] + clip[6];
            this.planes[5, 2] = clip[11] + clip[10];
            this.planes[5, 3] = clip[15] + clip[14];
            this.NormalizePlane(this.planes, 5);
            // flatIndex runs on across rows, so plane p's coefficients land at 4p to 4p+3.
            int flatIndex = 0;
            for (int plane = 0; plane < 6; ++plane)
            {
                for (int component = 0; component < 4; ++component)
                {
                    this.floatPlanes[plane, component] = (float)this.planes[plane, component];
                    this.flatPlanes[flatIndex++] = (float)this.planes[plane, component];
                }
            }
        }

        /// <summary>
        /// Returns through the ref arguments the signed distances from point to plane 0 and to
        /// plane 2, using the float coefficients widened to double. Positive values lie inside
        /// those planes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void PlaneDistances(ref Point3D point, ref double rightDistance, ref double bottomDistance)
        {
            rightDistance = (double)this.flatPlanes[0] * point.x + (double)this.flatPlanes[1] * point.y + (double)this.flatPlanes[2] * point.z + (double)this.flatPlanes[3];
            bottomDistance = (double)this.flatPlanes[8] * point.x + (double)this.flatPlanes[9] * point.y + (double)this.flatPlanes[10] * point.z + (double)this.flatPlanes[11];
        }

        /// <summary>
        /// Tests all six planes; a point exactly on any plane (distance 0) counts as outside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ContainsPoint(float x, float y, float z)
        {
            for (int plane = 0; plane < 6; ++plane)
            {
                if (this.planes[plane, 0] * (double)x + this.planes[plane, 1] * (double)y + this.planes[plane, 2] * (double)z + this.planes[plane, 3] <= 0.0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Scans planes 0 to 5 in order and returns the signed distance for the first plane the
        /// point is on or outside of, e.g. -2.5 if it sits 2.5 units beyond plane 0. A point inside
        /// all six returns 0.0, the same value as a point lying exactly on a plane.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double FirstOutsideDistance(float x, float y, float z)
        {
            for (int plane = 0; plane < 6; ++plane)
            {
                double distance = this.planes[plane, 0] * (double)x + this.planes[plane, 1] * (double)y + this.planes[plane, 2] * (double)z + this.planes[plane, 3];
                if (distance <= 0.0)
                    return distance;
            }
            return 0.0;
        }

        /// <summary>
        /// Checks only planes 0 to 3, so near and far are ignored. A sphere is rejected only when
        /// its centre lies outside a plane by more than its radius: distance -3 with radius 2 gives
        /// false, while distance -2 with radius 2 still gives true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IntersectsSphere(double x, double y, double z, double radius)
        {
            for (int plane = 0; plane < 4; ++plane)
            {
                double distance = this.planes[plane, 0] * x + this.planes[plane, 1] * y + this.planes[plane, 2] * z + this.planes[plane, 3];
                if (distance <= 0.0 && Math.Abs(distance) > radius)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// segment must hold at least two points. Takes the first of planes 0 to 3 whose normal has
        /// a negative dot product with the normalized direction from sdMath.Vector. Returns the
        /// point where the line through segment[0] meets that plane, with t not limited to the
        /// segment's length. If no plane qualifies, segment[1] is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Point3D ComputeIntersection(Point3D[] segment)
        {
            for (int plane = 0; plane < 4; ++plane)
            {
                Point3D normal = new Point3D(this.planes[plane, 0], this.planes[plane, 1], this.planes[plane, 2]);
                double offset = this.planes[plane, 3];
                Point3D intersection = new Point3D(0.0, 0.0, 0.0);
                Point3D direction = sdMath.Vector(segment[1], segment[0]);
                direction.Normalize();
                // numerator is minus the signed distance of segment[0]. With distance 2 and a dot
                // product of -0.5, t = -2 / -0.5 = 4, so the hit lies 4 units along the direction.
                double numerator = -(normal.X * segment[0].X + normal.Y * segment[0].Y + normal.Z * segment[0].Z + offset);
                double denominator = sdMath.Dot(normal, direction);
                // Only a negative dot product is used, which also avoids dividing by zero when the
                // direction runs parallel to the plane.
                if (denominator < 0.0)
                {
                    double t = numerator / denominator;
                    intersection.X = segment[0].X + direction.X * t;
                    intersection.Y = segment[0].Y + direction.Y * t;
                    intersection.Z = segment[0].Z + direction.Z * t;
                    return intersection;
                }
            }
            return segment[1];
        }

        /// <summary>
        /// Float version of the side-plane test on planes 0 to 3 of flatPlanes. Its boundary is
        /// stricter than IntersectsSphere's: a centre at exactly -radius from a plane is rejected
        /// here but accepted there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ContainsSphere(float x, float y, float z, float radius)
        {
            if (this.flatPlanes[0] * x + this.flatPlanes[1] * y + this.flatPlanes[2] * z + this.flatPlanes[3] <= -radius) return false;
            if (this.flatPlanes[4] * x + this.flatPlanes[5] * y + this.flatPlanes[6] * z + this.flatPlanes[7] <= -radius) return false;
            if (this.flatPlanes[8] * x + this.flatPlanes[9] * y + this.flatPlanes[10] * z + this.flatPlanes[11] <= -radius) return false;
            if (this.flatPlanes[12] * x + this.flatPlanes[13] * y + this.flatPlanes[14] * z + this.flatPlanes[15] <= -radius) return false;
            return true;
        }

        /// <summary>
        /// Runs the same four-plane test as ContainsSphere on any array holding at least 16 floats
        /// in the flat layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SphereInsidePlanes(float[] planeData, float x, float y, float z, float radius)
        {
            if (planeData[0] * x + planeData[1] * y + planeData[2] * z + planeData[3] <= -radius) return false;
            if (planeData[4] * x + planeData[5] * y + planeData[6] * z + planeData[7] <= -radius) return false;
            if (planeData[8] * x + planeData[9] * y + planeData[10] * z + planeData[11] <= -radius) return false;
            if (planeData[12] * x + planeData[13] * y + planeData[14] * z + planeData[15] <= -radius) return false;
            return true;
        }

        /// <summary>
        /// Gives the same result as ContainsSphere, since it passes flatPlanes to
        /// SphereInsidePlanes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSphereInside(float x, float y, float z, float radius)
        {
            return this.SphereInsidePlanes(this.flatPlanes, x, y, z, radius);
        }

        /// <summary>
        /// Returns true for every input; neither the arguments nor the planes are read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AlwaysVisible(double x, double y, double z, double radius)
        {
            return true;
        }
    }
}
