using System;
using System.Collections.Generic;
using QuataFen;
using QuataFen.Objects.Solid;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using System.ComponentModel;

namespace FaceRegions
{
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class FaceRegion
    {
        internal bool IsLoaded;
        internal PointLoops.PointLoop MainLoop;
        internal List<PointLoops.PointLoop> HoleLoops;
        internal bool IncludeBoundary;
        internal Point3DList Vertices;
        internal int VertexCount;

        internal FaceRegion()
        {
            LicenseManager.Validate(typeof(FaceRegion));
            this.MainLoop = new PointLoops.PointLoop();
            this.HoleLoops = new List<PointLoops.PointLoop>();
            this.Vertices = new Point3DList();
            this.IsLoaded = false;
            this.MainLoop.PointCount = 0;
            this.MainLoop.Points = null;
        }

        internal void Reset()
        {
            this.Clear();
        }

        /// <summary>
        /// Returns 1 inside the region, 0 outside and -1 on an edge. A point inside a hole counts
        /// as outside the face, so hole results of 1 map to 0.
        /// </summary>
        internal int LocatePoint(Point3D a)
        {
            int b = MainLoop.Classify(a, IncludeBoundary);
            // Outside or on the outer outline settles the answer without looking at the holes.
            if (b == 0) return 0;
            if (b == -1) return -1;
            for (int i = 0; i < this.HoleLoops.Count; i++)
            {
                b = HoleLoops[i].Classify(a, IncludeBoundary);
                if (b == 1) return 0;
                else if (b == -1) return -1;
            }
            // Reached only when the point is inside the outer outline and outside every hole.
            return 1;
        }

        internal int LocateInMainLoop(Point3D a)
        {
            int b = MainLoop.Classify(a, IncludeBoundary);
            if (b == 0) return 0;
            if (b == -1) return -1;
            return 1;
        }

        /// <summary>
        /// Unlike LocatePoint, being inside a hole returns 1 here. Returns 0 as soon as any hole
        /// leaves the point outside, so 1 means inside all holes and is also the result when there
        /// are no holes.
        /// </summary>
        internal int LocateInHoles(Point3D a)
        {
            int b;
            for (int i = 0; i < this.HoleLoops.Count; i++)
            {
                b = HoleLoops[i].Classify(a, IncludeBoundary);
                if (b == 0) return 0;
                else if (b == -1) return -1;
            }
            return 1;
        }

        internal void Clear()
        {
            this.IsLoaded = false;
            this.MainLoop.Reset();
            this.HoleLoops.Clear();
            this.Vertices.Clear();
            this.VertexCount = 0;
        }

        internal void LoadFace(sd3dFace a)
        {
            // Reloading only clears when a main loop is already present, so hole loops from an
            // earlier load survive if the main loop was empty.
            if (this.MainLoop.PointCount != 0) this.Clear();
            this.IsLoaded = true;
            int Count = 0;
            // Faces with edge pointers take the outer loop and hole loops from them. Otherwise the
            // plain vertex list becomes a single outline with no holes.
            if (a.iIIg6ROe2E.Count > 0)
            {
                List<sd3dEdgePointer> c0 = new List<sd3dEdgePointer>();
                List<List<sd3dEdgePointer>> c1 = new List<List<sd3dEdgePointer>>();
                a.lC0t0R54lf(c0, c1);
                this.MainLoop.Allocate(c0.Count);
                VertexCount = 0;
                for (int i = 0; i < this.MainLoop.PointCount; i++)
                {
                    this.MainLoop.Points[i] = c0[i].pSRS1vl8H().SXaCN9Fyn;
                    this.Vertices.Add(this.MainLoop.Points[i]);
                    Count++;
                }
                int Count2 = c1.Count;
                for (int j = 0; j < Count2; j++)
                {
                    PointLoops.PointLoop holeLoop = new PointLoops.PointLoop();
                    holeLoop.Allocate(c1[j].Count);
                    for (int k = 0; k < holeLoop.PointCount; k++)
                    {
                        holeLoop.Points[k] = c1[j][k].pSRS1vl8H().SXaCN9Fyn;
                        this.Vertices.Add(holeLoop.Points[k]);
                        Count++;
                    }
                    HoleLoops.Add(holeLoop);
                }
            }
            else
            {
                MainLoop.Allocate(a.hcugDsxPpL.Count);
                VertexCount = 0;
                for (int i = 0; i < this.MainLoop.PointCount; i++)
                {
                    this.MainLoop.Points[i] = a.hcugDsxPpL[i].SXaCN9Fyn;
                    this.Vertices.Add(this.MainLoop.Points[i]);
                    Count++;
                }
            }
            // Count runs over both the main loop and every hole, for example 4 outer points plus
            // one 3-point hole gives 7.
            VertexCount = Count;
        }

        internal void Transform(sdMatrix a)
        {
            // Hole and loop arrays are transformed through their full length, spare slots
            // included, while Vertices is limited to VertexCount.
            a.TransFormPts(ref this.Vertices,VertexCount);
            a.TransFormPts(this.MainLoop.Points);
            for (int i = 0; i < this.HoleLoops.Count; i++)
                a.TransFormPts(this.HoleLoops[i].Points);
        }
    }
}
