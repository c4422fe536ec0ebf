/*
 * Combines two solids into a result solid through a pipeline over a shared list of faces. Faces
 * are collected with AddFace, then TryCombine refines them, sorts each into the result by the
 * integer operation code, calls HandOverFaces on each operand toward the other, restores both
 * operands, and ends with straight-line removal in the shared FaceMergeManager. PendingFaces, the
 * side-face list and Topology persist across calls until Reset clears them together.
 */
namespace Modeling
{
    using Common;
    using FaceMerging;
    using QuataFen.Objects.Solid;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using RuntimeSupport;

    [Serializable, LicenseProvider(typeof(LicenseKeyProvider))]
    internal class SolidCombiner
    {
        /// <summary>
        /// Shared merge state, passed to every SortIntoSolid call and to TryRemoveStraightLines;
        /// ProcessSolids reads its vertices afterwards.
        /// </summary>
        internal FaceMergeManager Topology;
        internal List<sd3dFace> Faces;
        internal List<sd3dFace> PendingFaces;
        /// <summary>
        /// Filled during sorting and straight-line removal; ProcessSideFaces works only on these
        /// faces.
        /// </summary>
        private List<sd3dFace> sideFaces;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SolidCombiner()
        {
            // Runs before any field is set, so a failed license check throws and no combiner is
            // built.
            LicenseManager.Validate(typeof(SolidCombiner));
            Bootstrapper.YmHxBIozQysQa();
            this.Topology = new FaceMergeManager();
            this.Faces = new List<sd3dFace>();
            this.PendingFaces = new List<sd3dFace>();
            this.sideFaces = new List<sd3dFace>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Reset()
        {
            this.Faces.Clear();
            this.PendingFaces.Clear();
            // Clears all four collections so one instance can be reused for another combine; the
            // face objects themselves are not touched.
            this.Topology.Reset();
            this.sideFaces.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ContainsFace(sd3dFace face)
        {
            for (int i = 0; i < this.Faces.Count; i++)
            {
                if (this.Faces[i] == face)
                {
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddFace(sd3dFace face)
        {
            // Duplicates are ignored, but each add scans the whole list, so adding n faces costs
            // about n² comparisons.
            if (!this.ContainsFace(face))
            {
                this.Faces.Add(face);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RefineFaces()
        {
            // Collects faces split off by SeparateOuterLoops and SeparateStrayHoles; they are
            // appended only at the end, so no stage below visits them in this pass.
            List<sd3dFace> list = new List<sd3dFace>();
            // Each stage runs over every face before the next stage starts, so a stage always sees
            // all faces in the state the previous stage left.
            for (int i = 0; i < this.Faces.Count; i++)
            {
                this.Faces[i].RecomputeNormal();
            }
            for (int j = 0; j < this.Faces.Count; j++)
            {
                this.Faces[j].CleanLoops();
            }
            for (int k = 0; k < this.Faces.Count; k++)
            {
                this.Faces[k].AdoptPointers();
            }
            for (int m = 0; m < this.Faces.Count; m++)
            {
                this.Faces[m].SeparateOuterLoops(list, this);
            }
            for (int n = 0; n < this.Faces.Count; n++)
            {
                this.Faces[n].MarkOuterWinding();
            }
            for (int i = 0; i < this.Faces.Count; i++)
            {
                this.Faces[i].Retriangulate();
            }
            for (int i = 0; i < this.Faces.Count; i++)
            {
                this.Faces[i].SeparateStrayHoles(list, this);
            }
            for (int i = 0; i < this.Faces.Count; i++)
            {
                this.Faces[i].UpdateVertexes();
            }
            // After holes are split off and vertexes updated, loops are cleaned and outer loops
            // separated a second time.
            for (int i = 0; i < this.Faces.Count; i++)
            {
                this.Faces[i].CleanLoops();
            }
            for (int i = 0; i < this.Faces.Count; i++)
            {
                this.Faces[i].SeparateOuterLoops(list, this);
            }
            this.Faces.AddRange(list);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool TryCombine(sd3dSolid first, sd3dSolid second, sd3dSolid result, int operation)
        {
            try
            {
                this.RefineFaces();
                for (int i = 0; i < this.Faces.Count; i++)
                {
                    // Stops at the first face that fails; faces already sorted into the result
                    // stay there.
                    if (!this.Faces[i].SortIntoSolid(result, this.PendingFaces, operation, this.Topology, first, second, this.sideFaces))
                    {
                        return false;
                    }
                }
                result.ResetResultFlags();
                first.HandOverFaces(second, result);
                second.HandOverFaces(first, result);
                result.CompleteResult(first, second);
                first.RestoreOperand();
                second.RestoreOperand();
                // The overall outcome is that of straight-line removal once all faces are sorted.
                return this.Topology.TryRemoveStraightLines(first, second, result, operation, this.sideFaces);
            }
            catch (Exception)
            {
                // Any exception reports failure with no rollback, so operands and result may be
                // partly changed.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ProcessSolids(sd3dSolid solid)
        {
            for (int i = 0; i < this.Topology.Vertices.Count; i++)
            {
                // Skips vertices already added or with Status 1; setting IsAdded makes later calls
                // skip them too.
                if (!this.Topology.Vertices[i].IsAdded && (this.Topology.Vertices[i].Status != 1))
                {
                    this.Topology.Vertices[i].AddToSolid(solid);
                    this.Topology.Vertices[i].IsAdded = true;
                    this.Topology.Vertices[i].AddToSolid(solid);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ProcessSideFaces()
        {
            for (int i = 0; i < this.sideFaces.Count; i++)
            {
                this.sideFaces[i].RemoveStraightVertices(null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddPendingFace(sd3dFace face)
        {
            // Same reference-based duplicate check as AddFace, here over PendingFaces.
            for (int i = 0; i < this.PendingFaces.Count; i++)
            {
                if (this.PendingFaces[i] == face)
                {
                    return;
                }
            }
            this.PendingFaces.Add(face);
        }
    }
}
