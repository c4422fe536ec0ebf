/*
 * Groups faces into FacePlaneMerger sets by coplanarity and then merges each set. ToggleFace and
 * ToggleFaceAtPoint put a face into the first set that accepts it or start a new set with it.
 * RemoveFace takes a face out of the first set holding it, and TryRemoveStraightLines runs every
 * set's merge in list order. Reset empties each set before dropping the sets and the vertex list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;
using QuataFen.Objects.Solid;
using SolidFaceMerging;

namespace FaceMerging
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal class FaceMergeManager
	{
		public List<sd3dVertex> Vertices;

		private List<FacePlaneMerger> mergers;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FaceMergeManager()
		{
			LicenseManager.Validate(typeof(FaceMergeManager));
			Vertices = new List<sd3dVertex>();
			mergers = new List<FacePlaneMerger>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Reset()
		{
			for (int i = 0; i < mergers.Count; i++)
			{
				mergers[i].ClearFaces();
			}
			mergers.Clear();
			Vertices.Clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryRemoveStraightLines(sd3dSolid firstSolid, sd3dSolid secondSolid, sd3dSolid resultSolid, int mode, List<sd3dFace> RemoveStraightLineFromFaces)
		{
			// Stops at the first set whose merge fails and returns false; with no sets it returns
			// true.
			for (int i = 0; i < mergers.Count; i++)
			{
				if (!mergers[i].MergeFaces(firstSolid, secondSolid, resultSolid, mode, RemoveStraightLineFromFaces))
				{
					return false;
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveFace(sd3dFace face)
		{
			for (int i = 0; i < mergers.Count; i++)
			{
				// Only the first matching set loses the face, and a set left empty stays in the
				// list.
				if (mergers[i].ContainsFace(face))
				{
					mergers[i].Faces.Remove(face);
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ToggleFace(sd3dFace face)
		{
			bool flag = false;
			for (int i = 0; i < mergers.Count; i++)
			{
				if (mergers[i].IsCoplanar(face))
				{
					flag = true;
					mergers[i].AddFace(face);
					break;
				}
			}
			// No existing set accepted the face, so a new set is built from it, then has the face
			// added and joins the list.
			if (!flag)
			{
				FacePlaneMerger merger = new FacePlaneMerger(face);
				merger.AddFace(face);
				mergers.Add(merger);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ToggleFaceAtPoint(sd3dFace face, double x, double y)
		{
			bool flag = false;
			for (int i = 0; i < mergers.Count; i++)
			{
				if (mergers[i].IsCoplanar(face, x, y))
				{
					flag = true;
					mergers[i].AddFace(face);
					break;
				}
			}
			if (!flag)
			{
				FacePlaneMerger merger = new FacePlaneMerger(face);
				merger.AddFace(face);
				mergers.Add(merger);
			}
		}
	}
}
