/*
 * Holds a face's outline as a main point loop plus hole loops, with a flat list of all their
 * points, and classifies points against that region. LoadFace fills the loops either from the
 * face's split edge loops or from its outline vertices. Transform moves all stored points by a
 * matrix, and Clear empties everything for reuse. The Locate methods combine the results of each
 * loop's Classify.
 */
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
        /// <summary>
        /// True once LoadFace has run, and false after construction or Clear.
        /// </summary>
        internal bool IsLoaded;
        internal PointLoops.PointLoop MainLoop;
        internal List<PointLoops.PointLoop> HoleLoops;
        internal bool IncludeBoundary;
        internal Point3DList Vertices;
        /// <summary>
        /// Total point count over the main loop and all holes, which Transform uses to bound the
        /// transform of Vertices.
        /// </summary>
        internal int VertexCount;

        internal FaceRegion()
        {
            LicenseManager.Validate(typeof(FaceRegion));
            this.MainLoop = new PointLoops.PointLoop();
            this.HoleLoops = new List<PointLoops.PointLoop>();
            this.Vertices = new Point3DList();
            this.IsLoaded = false;
            // A zero PointCount is what lets the first LoadFace skip its Clear.
            this.MainLoop.PointCount = 0;
            this.MainLoop.Points = null;
        }

        internal void Reset()
        {
            this.Clear();
        }

        /// <summary>
        /// Returns 1 only when the main loop gives 1 and no hole gives 1 or -1, because a hole
        /// result of 1 maps to 0. For example, main loop 1 with first hole 1 yields 0, while main
        /// loop 1 with every hole 0 yields 1.
        /// </summary>
        internal int LocatePoint(Point3D point)
        {
            int location = MainLoop.Classify(point, IncludeBoundary);
            if (location == 0) return 0;
            if (location == -1) return -1;
            for (int i = 0; i < this.HoleLoops.Count; i++)
            {
                location = HoleLoops[i].Classify(point, IncludeBoundary);
                if (location == 1) return 0;
                else if (location == -1) return -1;
            }
            return 1;
        }

        internal int LocateInMainLoop(Point3D point)
        {
            int location = MainLoop.Classify(point, IncludeBoundary);
            if (location == 0) return 0;
            if (location == -1) return -1;
            return 1;
        }

        /// <summary>
        /// Unlike LocatePoint, a hole result of 0 is passed through as 0, and a result of 1 moves
        /// on to the next hole. With no holes the answer is 1.
        /// </summary>
        internal int LocateInHoles(Point3D point)
        {
            int location;
            for (int i = 0; i < this.HoleLoops.Count; i++)
            {
                location = HoleLoops[i].Classify(point, IncludeBoundary);
                if (location == 0) return 0;
                else if (location == -1) return -1;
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

        internal void LoadFace(sd3dFace face)
        {
            if (this.MainLoop.PointCount != 0) this.Clear();
            this.IsLoaded = true;
            int count = 0;
            // With related faces the loops come from SplitLoops, one point per edge pointer taken
            // at its from-vertex. Otherwise only the outline vertices form the main loop, and no
            // holes are added.
            if (face.RelatedFaces.Count > 0)
            {
                List<sd3dEdgePointer> outer = new List<sd3dEdgePointer>();
                List<List<sd3dEdgePointer>> holes = new List<List<sd3dEdgePointer>>();
                face.SplitLoops(outer, holes);
                this.MainLoop.Allocate(outer.Count);
                VertexCount = 0;
                for (int i = 0; i < this.MainLoop.PointCount; i++)
                {
                    this.MainLoop.Points[i] = outer[i].FromVertex().Position;
                    this.Vertices.Add(this.MainLoop.Points[i]);
                    count++;
                }
                int holeCount = holes.Count;
                for (int j = 0; j < holeCount; j++)
                {
                    PointLoops.PointLoop holeLoop = new PointLoops.PointLoop();
                    holeLoop.Allocate(holes[j].Count);
                    for (int k = 0; k < holeLoop.PointCount; k++)
                    {
                        holeLoop.Points[k] = holes[j][k].FromVertex().Position;
                        this.Vertices.Add(holeLoop.Points[k]);
                        count++;
                    }
                    HoleLoops.Add(holeLoop);
                }
            }
            else
            {
                MainLoop.Allocate(face.OutlineVertices.Count);
                VertexCount = 0;
                for (int i = 0; i < this.MainLoop.PointCount; i++)
                {
                    this.MainLoop.Points[i] = face.OutlineVertices[i].Position;
                    this.Vertices.Add(this.MainLoop.Points[i]);
                    count++;
                }
            }
            // count runs over both the main loop and every hole, for example 4 outer points plus
            // one 3-point hole gives 7.
            VertexCount = count;
        }

        internal void Transform(sdMatrix matrix)
        {
            // Vertices is transformed up to VertexCount, while each loop's whole Points array is
            // passed, including the spare slots from Allocate.
            matrix.TransFormPts(ref this.Vertices,VertexCount);
            matrix.TransFormPts(this.MainLoop.Points);
            for (int i = 0; i < this.HoleLoops.Count; i++)
                matrix.TransFormPts(this.HoleLoops[i].Points);
        }
    }
}
