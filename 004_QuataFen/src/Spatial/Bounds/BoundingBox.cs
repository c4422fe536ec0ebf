/*
 * Axis-aligned box built from max and min pairs per axis, which also keeps a centre and half its
 * diagonal as a bounding sphere. The range tests compare another box against the stored bounds,
 * while the circle and sphere tests compare the distance to the centre with HalfDiagonal plus a
 * radius. ContainsPoint and DistanceToPoint test or measure a single point, and the double
 * overloads narrow their arguments to float. Center, HalfDiagonal and the corner points are
 * computed only in the constructor, so writing the bound fields afterwards leaves them stale.
 */
using System;

namespace Spatial.Bounds
{
   [Serializable]
   internal class BoundingBox
   {
       public float HalfDiagonal;
       public QuataFen.sdGeometry.Point3D Center;
       internal float MaxZ;
       internal float MinZ;
       internal float MinX;
       internal float MaxX;
       internal float MaxY;
       internal float MinY;
       internal QuataFen.sdGeometry.Point3D MinCorner;
       internal QuataFen.sdGeometry.Point3D MaxCorner;

       /// <summary>
       /// Arguments come in max-then-min pairs per axis, so x1, y1 and z1 are the upper bounds;
       /// MaxZ holds the upper Z bound and MinZ the lower one.
       /// </summary>
       public BoundingBox(float x1,float x2,float y1,float y2,float z1,float z2)
       {
           HalfDiagonal = 1;
           Center = new QuataFen.sdGeometry.Point3D(0, 0, 0);
           MinCorner = new QuataFen.sdGeometry.Point3D();
           MaxCorner = new QuataFen.sdGeometry.Point3D();
           MinCorner = new QuataFen.sdGeometry.Point3D(x2, y2, z2);
           MaxCorner = new QuataFen.sdGeometry.Point3D(x1, y1, z1);
           MaxX = x1;
           MinX = x2;
           MaxY = y1;
           MinY = y2;
           MaxZ = z1;
           MinZ = z2;
           // For example, bounds 0..2, 0..2 and 0..1 give a diagonal of sqrt(4+4+1) = 3, so
           // HalfDiagonal is 1.5 and Center is (1, 1, 0.5).
           HalfDiagonal = (float)Math.Sqrt(Math.Pow(MaxX - MinX, 2) + Math.Pow(MaxY - MinY, 2) + Math.Pow(MaxZ - MinZ, 2));
           HalfDiagonal /=2;
           Center.x =(MaxX+MinX)/2;
           Center.y = (MaxY + MinY) / 2;
           Center.z = (MaxZ + MinZ) / 2;
       }

       public BoundingBox(double x1, double x2, double y1, double y2, double z1, double z2)
           : this( (float)x1, (float)x2, (float)y1, (float)y2, (float)z1, (float)z2)
       {

       }

       public Boolean Intersects(BoundingBox other)
       {
           // The other box's max is passed before its min, matching the argument order.
           return IntersectsRange(other.MaxX, other.MinX, other.MaxY, other.MinY, other.MaxZ, other.MinZ);
       }

       public Boolean IntersectsRange(float x1, float x2, float y1, float y2, float z1, float z2)
       {
           // A range fails when its lower bound is at or above this box's max, or its upper bound
           // is below this box's min; on Z, an upper bound equal to MinZ also fails. For example,
           // this box on X 0..2 and a range on X 2..3 gives 2 >= 2, so the result is false.
           if (x2 >= MaxX || x1 < MinX || y2 >= MaxY || y1 < MinY ||
               z2 >= MaxZ || z1 <= MinZ)
           {
               return false;
           }
           return true;
       }

       public Boolean IntersectsStrict(double x1, double x2, double y1, double y2, double z1, double z2)
       {
           // This works like IntersectsRange, but every lower-side comparison uses <=, so a range
           // whose max equals this box's min on any axis also fails.
           if (x2 >= MaxX || x1 <= MinX || y2 >= MaxY || y1 <= MinY ||
               z2 >= MaxZ || z1 <= MinZ)
           {
               return false;
           }
           return true;
       }

       public bool TouchesCircleXY(float x,float y,float radius)
       {

           // The test is coarse: the box is treated as a circle of radius HalfDiagonal around its
           // centre in XY. For example, with centre (1, 1) and HalfDiagonal 1.5, a circle at (3,
           // 1) with radius 0.6 is at distance 2 < 2.1, so the result is true.
           double distance = Math.Sqrt((x - Center.x) * (x - Center.x) + (y - Center.y) * (y - Center.y));
           if (distance < HalfDiagonal + radius)
           {
               return true;
           }
           return false;
       }

       public bool TouchesSphere(float x, float y, float z, float radius)
       {

           // This is the same coarse test in 3D, using the full centre.
           double distance = Math.Sqrt((x - Center.x) * (x - Center.x) + (y - Center.y) * (y - Center.y) + (z - Center.z) * (z - Center.z));
           if (distance < HalfDiagonal + radius)
           {
               return true;
           }
           return false;
       }

       public bool ContainsPoint(float x, float y, float z)
       {
           // Inclusive on every face, so points lying on the boundary count as inside.
           if (x <= MaxX && x >= MinX && y <= MaxY && y >= MinY && z <= MaxZ && z >= MinZ)
               return true;
           return false;
       }

       public bool ContainsPoint(double x, double y, double z)
       {
           if (x <= MaxX && x >= MinX && y <= MaxY && y >= MinY && z <= MaxZ && z >= MinZ)
               return true;
           return false;
       }

       /// <summary>
       /// Indices 0-3 lie on the upper Z face (MaxZ) and 4-7 on the lower Z face, each going
       /// counter-clockwise from the MinX, MaxY corner.
       /// </summary>
       public QuataFen.sdGeometry.Point3D[] GetCorners()
       {
           QuataFen.sdGeometry.Point3D[] corners = new QuataFen.sdGeometry.Point3D[8];
           corners[0] = new QuataFen.sdGeometry.Point3D(MinX, MaxY, MaxZ);
           corners[1] = new QuataFen.sdGeometry.Point3D(MinX, MinY, MaxZ);
           corners[2] = new QuataFen.sdGeometry.Point3D(MaxX, MinY, MaxZ);
           corners[3] = new QuataFen.sdGeometry.Point3D(MaxX, MaxY, MaxZ);
           corners[4] = new QuataFen.sdGeometry.Point3D(MinX, MaxY, MinZ);
           corners[5] = new QuataFen.sdGeometry.Point3D(MinX, MinY, MinZ);
           corners[6] = new QuataFen.sdGeometry.Point3D(MaxX, MinY, MinZ);
           corners[7] = new QuataFen.sdGeometry.Point3D(MaxX, MaxY, MinZ);
           return corners;
       }

       public double DistanceToPoint(float x, float y, float z)
       {
           // On each axis the offset is 0 inside the range, otherwise the distance to the nearer
           // face, and the three offsets are combined as a Euclidean length. For example, box 0..2
           // on every axis with point (3, 1, -1) gives dx = 1, dy = 0 and dz = 1, so the distance
           // is about 1.414.
           double dz,dx,dy;
           if (MinX <= x && x <= MaxX)
               dx = 0;
           else
               dx = Math.Min(Math.Abs(x - MaxX), Math.Abs(x - MinX));
           if (MinY <= y && y <= MaxY)
               dy = 0;
           else
               dy = Math.Min(Math.Abs(y - MinY), Math.Abs(y - MaxY));
           if (MinZ <= z && z <= MaxZ)
               dz = 0;
           else
               dz = Math.Min(Math.Abs(z - MaxZ), Math.Abs(z - MinZ));

           return Math.Sqrt(dz * dz + dx * dx + dy * dy);
       }

       public double DistanceToPoint(double x, double y, double z)
       {
           // The coordinates are narrowed to float, so large values lose precision before the
           // distance is measured.
           return DistanceToPoint((float)x, (float)y, (float)z);
       }
   }
}
