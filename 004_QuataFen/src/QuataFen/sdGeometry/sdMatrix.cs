/*
 * Holds an affine 4x4 transform in a public array that Translate, Scale and Rotate change in
 * place. Each builds a fresh step from the identity and premultiplies it through Then and
 * matrix4x4PreMultiply. Points are mapped by the private Transform, which every TransFormPts
 * overload reaches through TransformPoints or directly, and which reads only the top three rows.
 * Inverse uses Gauss-Jordan elimination on a copy. The static array helpers move values between
 * mat and flat 16-value arrays, and ArrayToMatrix undoes sdToglMatrix.
 */
using System;

namespace QuataFen.sdGeometry
{
    /// <summary>
    /// A 4x4 transform acting on column vectors: mat[row, col], translation in column 3. Translate,
    /// Scale and Rotate apply their step after the transform already held. The OpenGL arrays are
    /// column-major, gl[col * 4 + row].
    /// </summary>
    public class sdMatrix
    {
        /// <summary>
        /// Public and written directly by callers, for example sdMath's frame builders. It is
        /// always 4x4.
        /// </summary>
        public double[,] mat;

        public sdMatrix()
        {
            mat = new double[4, 4];
            // A new matrix starts as the identity, so a first Translate gives a pure translation.
            SetIdentity();
        }

        public void SetIdentity()
        {
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    mat[r, c] = r == c ? 1 : 0;
        }

        public bool IsIdentity()
        {
            // Exact comparison, so drift as small as 1E-16 left by a rotate and its reverse counts
            // as not identity.
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    if (mat[r, c] != (r == c ? 1 : 0)) return false;
            return true;
        }

        /// <summary>A new matrix holding the inverse; this one is left unchanged.</summary>
        public sdMatrix Inverse()
        {
            // Row operations that reduce the copy a to the identity are applied alike to inv,
            // which starts as the identity, so inv ends as the inverse.
            double[,] a = (double[,])mat.Clone();
            sdMatrix result = new sdMatrix();
            double[,] inv = result.mat;
            for (int col = 0; col < 4; col++)
            {
                // Partial pivoting takes the row at or below col with the largest entry in this
                // column, to limit rounding. For a singular matrix the pivot is zero, so scale
                // becomes infinity and the result fills with infinities or NaN; no exception is
                // thrown.
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
                SwapRows(a, col, pivot);
                SwapRows(inv, col, pivot);
                double scale = 1 / a[col, col];
                for (int c = 0; c < 4; c++)
                {
                    a[col, c] *= scale;
                    inv[col, c] *= scale;
                }
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    // factor is read before row r changes. Because row col already has 1 on its
                    // diagonal, subtracting factor times it zeroes a[r, col].
                    double factor = a[r, col];
                    for (int c = 0; c < 4; c++)
                    {
                        a[r, c] -= factor * a[col, c];
                        inv[r, c] -= factor * inv[col, c];
                    }
                }
            }
            return result;
        }

        /// <summary>b = a * b: the transform b followed by a, written into b.</summary>
        public void matrix4x4PreMultiply(double[,] a, double[,] b)
        {
            // The product goes into a new array first, because writing into b while still reading
            // it would corrupt the sum. Array.Copy then copies all 16 values of the 4x4 arrays in
            // row order.
            double[,] product = Multiply(a, b);
            Array.Copy(product, b, 16);
        }

        public void Translate(double x, double y, double z)
        {
            // Identity returns a fresh array each call, so the step is never shared.
            double[,] step = Identity();
            step[0, 3] = x;
            step[1, 3] = y;
            step[2, 3] = z;
            Then(step);
        }

        /// <summary>Scales about center.</summary>
        public void Scale(double sx, double sy, double sz, Point3D center)
        {
            double[,] step = Identity();
            step[0, 0] = sx;
            step[1, 1] = sy;
            step[2, 2] = sz;
            // The translation center*(1-s) keeps center fixed. With center.x = 10 and sx = 2, x
            // maps to 2x - 10, so 10 maps to 10.
            step[0, 3] = center.x * (1 - sx);
            step[1, 3] = center.y * (1 - sy);
            step[2, 3] = center.z * (1 - sz);
            Then(step);
        }

        /// <summary>
        /// Turns by angle degrees about the axis through p0 and p1. A positive angle turns
        /// clockwise seen from p1 looking towards p0, so the callers pass the negated
        /// counter-clockwise angle of DXF and hatch patterns.
        /// </summary>
        public void Rotate(Point3D p0, Point3D p1, double angle)
        {
            // If p0 equals p1, u is a zero vector; Normalize makes it NaN, and the whole matrix
            // becomes NaN.
            Point3D u = sdMath.Vector(p1, p0);
            u.Normalize();
            // Negating the angle before the standard formula gives the clockwise sense. For p0 =
            // origin, p1 = (0,0,1) and angle 90: c = 0, s = -1, step[0,1] = 1 and step[1,0] = -1,
            // so (1,0,0) maps to (0,-1,0), which is clockwise seen from above.
            double a = -angle * Math.PI / 180.0;
            double c = Math.Cos(a), s = Math.Sin(a), t = 1 - c;
            double[,] step = Identity();
            // Rodrigues' rotation matrix: c times the identity, plus s times the cross matrix of
            // u, plus t times u times its own transpose.
            step[0, 0] = t * u.x * u.x + c;
            step[0, 1] = t * u.x * u.y - s * u.z;
            step[0, 2] = t * u.x * u.z + s * u.y;
            step[1, 0] = t * u.x * u.y + s * u.z;
            step[1, 1] = t * u.y * u.y + c;
            step[1, 2] = t * u.y * u.z - s * u.x;
            step[2, 0] = t * u.x * u.z - s * u.y;
            step[2, 1] = t * u.y * u.z + s * u.x;
            step[2, 2] = t * u.z * u.z + c;
            // Keep p0 fixed: p0 - R * p0.
            for (int r = 0; r < 3; r++)
                step[r, 3] = p0.x * ((r == 0 ? 1 : 0) - step[r, 0])
                    + p0.y * ((r == 1 ? 1 : 0) - step[r, 1])
                    + p0.z * ((r == 2 ? 1 : 0) - step[r, 2]);
            // The rotation is applied after the transform already held.
            Then(step);
        }

        /// <summary>
        /// Overwrites the caller's point with its transformed value.
        /// </summary>
        public void TransFormPts(ref Point3D p)
        {
            p = Transform(mat, p);
        }

        public void TransFormPts(Point3D[] points)
        {
            TransformPoints(points, mat, points.Length);
        }

        public void TransFormPts(Point3D[] points, int count)
        {
            TransformPoints(points, mat, count);
        }

        /// <summary>
        /// count is checked only by the array length, not by Count, so slots past Count can also be
        /// transformed.
        /// </summary>
        public void TransFormPts(Point3DList points, int count)
        {
            TransformPoints(points._array, mat, count);
        }

        /// <summary>
        /// Same as the overload above; the ref reference itself is never reassigned.
        /// </summary>
        public void TransFormPts(ref Point3DList points, int count)
        {
            TransformPoints(points._array, mat, count);
        }

        /// <summary>Transforms the first count points in place.</summary>
        public static void TransformPoints(Point3D[] points, double[,] m, int count)
        {
            // Each point is replaced in place by Transform, with no division by w.
            for (int i = 0; i < count; i++)
                points[i] = Transform(m, points[i]);
        }

        public static void sdToglMatrix(double[,] m, double[] gl)
        {
            // gl needs at least 16 entries. The x translation mat[0,3] lands at gl[12].
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    gl[c * 4 + r] = m[r, c];
        }

        /// <summary>Only the 3x3 part of m, with no translation.</summary>
        public static void sdToglMatrix9(double[,] m, double[] gl)
        {
            // Everything outside the 3x3 block is set to the identity, so gl gets zero translation
            // and a bottom row of 0 0 0 1.
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    gl[c * 4 + r] = r < 3 && c < 3 ? m[r, c] : (r == c ? 1 : 0);
        }

        public static void MatrixToArray(double[,] m, double[] gl)
        {
            sdToglMatrix(m, gl);
        }

        /// <summary>The reverse of sdToglMatrix: a column-major array into m.</summary>
        public static void ArrayToMatrix(double[] gl, double[,] m)
        {
            // Calling sdToglMatrix and then this reproduces m exactly.
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = gl[c * 4 + r];
        }

        private void Then(double[,] step)
        {
            matrix4x4PreMultiply(step, mat);
        }

        private static Point3D Transform(double[,] m, Point3D p)
        {
            // The bottom row of m is never read, so any perspective terms in it have no effect.
            return new Point3D(
                m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3],
                m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3],
                m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3]);
        }

        private static double[,] Multiply(double[,] a, double[,] b)
        {
            double[,] product = new double[4, 4];
            // The product accumulates into a new zero-filled array.
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    for (int k = 0; k < 4; k++)
                        product[r, c] += a[r, k] * b[k, c];
            return product;
        }

        private static double[,] Identity()
        {
            // Builds a whole sdMatrix only to take its identity array.
            return new sdMatrix().mat;
        }

        private static void SwapRows(double[,] m, int a, int b)
        {
            // Swapping a row with itself is a no-op; Inverse hits this case whenever the pivot is
            // already on the diagonal.
            if (a == b) return;
            for (int c = 0; c < 4; c++)
            {
                double t = m[a, c];
                m[a, c] = m[b, c];
                m[b, c] = t;
            }
        }
    }
}
