using System;
using System.Collections.Generic;

namespace QuataFen.sdGeometry
{
    public partial class Point3DList
    {
        public Point3D[] _array { get; set; }
        public Point3DList(Point3D[] a0) { }
        public void Add(Point3D a0) { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
        public void CopyTo(Point3D[] a0) { throw new NotImplementedException(); }
        public int Count { get; set; }
        public Point3D this[int a0] { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public Point3DList() { }
        public void AddRange(Point3D[] a0) { throw new NotImplementedException(); }
        public void AddRange(Point3DList a0) { throw new NotImplementedException(); }
        public void RemoveAt(int a0) { throw new NotImplementedException(); }
    }
}
