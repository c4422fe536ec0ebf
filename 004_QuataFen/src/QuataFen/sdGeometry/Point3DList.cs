/*
 * An array-backed list of points that starts with 16 slots and at least doubles when full. Only
 * the first Count slots hold points, and RemoveAt and Clear reset the slots they free to the
 * default point. _array is public so sdMatrix.TransFormPts can rewrite points in place. Growth
 * replaces the array, so a reference taken earlier stops seeing later changes.
 */
using System;

namespace QuataFen.sdGeometry
{
    /// <summary>
    /// A growable list of points. Callers change points in place through _array, whose length
    /// may exceed Count.
    /// </summary>
    public class Point3DList
    {
        /// <summary>
        /// Backing store reassigned by EnsureCapacity. Its length is the capacity, not the point
        /// count.
        /// </summary>
        public Point3D[] _array;
        private int _count;

        public Point3DList()
        {
            _array = new Point3D[16];
        }

        public Point3DList(Point3D[] points)
        {
            // Capacity is the larger of the input length and 16, so the AddRange that follows
            // never grows the array.
            _array = new Point3D[Math.Max(points.Length, 16)];
            AddRange(points);
        }

        public int Count
        {
            get { return _count; }
        }

        public Point3D this[int index]
        {
            get
            {
                CheckIndex(index);
                return _array[index];
            }
            set
            {
                CheckIndex(index);
                _array[index] = value;
            }
        }

        public void Add(Point3D p)
        {
            EnsureCapacity(_count + 1);
            // Writes at the old count, then advances it.
            _array[_count++] = p;
        }

        public void AddRange(Point3D[] points)
        {
            // An empty array adds nothing and still succeeds.
            EnsureCapacity(_count + points.Length);
            Array.Copy(points, 0, _array, _count, points.Length);
            _count += points.Length;
        }

        public void AddRange(Point3DList points)
        {
            EnsureCapacity(_count + points._count);
            Array.Copy(points._array, 0, _array, _count, points._count);
            _count += points._count;
        }

        public void RemoveAt(int index)
        {
            CheckIndex(index);
            // Shifts the tail left one slot. Removing index 1 of 4 points copies slots 2 and 3
            // into 1 and 2, then clears slot 3.
            _count--;
            Array.Copy(_array, index + 1, _array, index, _count - index);
            _array[_count] = default(Point3D);
        }

        public void Clear()
        {
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public void CopyTo(Point3D[] destination)
        {
            // destination must hold at least Count points; any slots past Count are left as they
            // were.
            Array.Copy(_array, 0, destination, 0, _count);
        }

        public Point3D[] ToArray()
        {
            Point3D[] points = new Point3D[_count];
            CopyTo(points);
            return points;
        }

        private void CheckIndex(int index)
        {
            // Checks against Count, not the array length, so the indexer cannot reach slots past
            // Count.
            if (index < 0 || index >= _count)
                throw new ArgumentOutOfRangeException("index");
        }

        private void EnsureCapacity(int capacity)
        {
            if (capacity <= _array.Length) return;
            // The new size is the larger of the need and double the old size. A full 16-slot list
            // grows to 32 for one more point but to 50 for an AddRange of 34.
            Point3D[] grown = new Point3D[Math.Max(capacity, _array.Length * 2)];
            Array.Copy(_array, grown, _count);
            _array = grown;
        }
    }
}
