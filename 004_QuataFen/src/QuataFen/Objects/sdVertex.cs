/*
 * A vertex handle that keeps no coordinates of its own: it names a slot in its owner's VertexList
 * by index. X, Y, Z, Position, point and the move methods all read or write that shared list.
 * Besides the index it holds per-vertex data: colour, hidden, detached and marked flags, a normal,
 * a displacement, a lock flag and the list of adjacent faces. Faces given through SetFaces feed
 * RecalculateNormal, CollectUniqueEdges and DrawFaces. Construction either appends a new point to
 * the owner's list and takes the last index, or binds to an index already there. Detach clears the
 * faces and drops the owner, after which coordinate access needs an owner again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
	[Serializable]
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	public partial class sdVertex
	{
		public Color Colour;

		internal bool IsHidden;

		internal bool IsDetached;

		/// <summary>
		/// The index is positional: if earlier entries are removed from the owner's list, it refers
		/// to a different point unless SetIndex updates it.
		/// </summary>
		internal int VertexIndex;

		/// <summary>
		/// This owner's VertexList holds the real coordinates; it is null after Detach or when the
		/// point constructor gets no owner.
		/// </summary>
		internal sdBase Owner;

		/// <summary>
		/// Entries are cast to Face3d by the normal, edge and drawing loops.
		/// </summary>
		private ArrayList faces;

		internal bool Marked;

		internal Point3D Normal;

		internal Point3D Displacement;

		private bool locked;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override String ToString()
		{
			// Each coordinate is read live through Owner, and the three values are joined by two
			// separators fetched from the string table.
			return X.ToString() + StringTable.StringTable.aml(28604) + Y.ToString() + StringTable.StringTable.aml(28610) + Z.ToString();
		}

		public bool Lock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.locked;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.locked = value;
			}
		}

		public double X
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Read from the owner's list on every call, so changes made through SetPosition,
				// TranslatePosition or other handles on the same slot show at once.
				return this.Owner.VertexList[this.VertexIndex].x;
			}
		}

		public double Y
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.Owner.VertexList[this.VertexIndex].y;
			}
		}

		public double Z
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.Owner.VertexList[this.VertexIndex].z;
			}
		}

		internal virtual Point3D Position
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.Owner.VertexList[this.VertexIndex];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.Owner.VertexList[this.VertexIndex] = value;
			}
		}

		public virtual Point3D point
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Same slot as Position; GetPoint goes through this property, so an override of
				// point also changes GetPoint.
				return this.Owner.VertexList[this.VertexIndex];
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.Owner.VertexList[this.VertexIndex] = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ArrayList GetFaces()
		{
			return this.faces;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetFaces(ArrayList value)
		{
			this.faces = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool GetMarked()
		{
			return this.Marked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetMarked(bool value)
		{
			this.Marked = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Point3D GetNormal()
		{
			return this.Normal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetNormal(Point3D value)
		{
			this.Normal = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Point3D GetPoint()
		{
			return this.point;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal sdVertex(Point3D point, sdBase owner)
		{
			LicenseManager.Validate(typeof(sdVertex));
			this.Colour = Color.White;
			this.faces = new ArrayList();
			this.Normal = new Point3D(0.0, 0.0, 0.0);
			this.Displacement = new Point3D(0.0, 0.0, 0.0);
			// New vertices start locked in every constructor.
			this.locked = true;
			// With no owner the vertex is left unbound: Owner stays null, VertexIndex stays 0 and
			// nothing is added to any list.
			if (owner == null)
			{
				return;
			}
			this.Owner = owner;
			owner.VertexList.Add(point);
			// Append, then take the last slot: an owner list of 3 points puts the new point at
			// index 3.
			this.VertexIndex = owner.VertexList.Count - 1;
			this.IsDetached = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal sdVertex(int id, sdBase owner)
		{
			LicenseManager.Validate(typeof(sdVertex));
			this.Colour = Color.White;
			this.faces = new ArrayList();
			this.Normal = new Point3D(0.0, 0.0, 0.0);
			this.Displacement = new Point3D(0.0, 0.0, 0.0);
			this.locked = true;
			this.Owner = owner;
			this.VertexIndex = id;
			this.IsDetached = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal sdVertex(double x, double y, double z, sdBase owner)
		{
			LicenseManager.Validate(typeof(sdVertex));
			this.Colour = Color.White;
			this.faces = new ArrayList();
			this.Normal = new Point3D(0.0, 0.0, 0.0);
			this.Displacement = new Point3D(0.0, 0.0, 0.0);
			this.locked = true;
			this.Owner = owner;
			// Unlike the point constructor, this one dereferences owner at once, so owner must not
			// be null.
			this.Owner.VertexList.Add(new Point3D(x, y, z));
			this.VertexIndex = owner.VertexList.Count - 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Refresh()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void TransformPosition(Point3D factor)
		{
			// The result of Point3D's multiplication with factor is written back into the owner's
			// slot.
			this.Owner.VertexList[this.VertexIndex] *= factor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int GetIndex()
		{
			return this.VertexIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetIndex(int index)
		{
			this.VertexIndex = index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void TranslatePosition(Point3D offset)
		{
			this.Owner.VertexList[this.VertexIndex] += offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetPosition(Point3D point)
		{
			this.Owner.VertexList[this.VertexIndex] = point;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RecalculateNormal()
		{
			Point3D pt = new Point3D(0.0, 0.0, 0.0);
			// With no faces the stored normal is left as it was. Example: face normals (0,0,1) and
			// (0,1,0) sum to (0,1,1), divide to (0,0.5,0.5) and normalize to about
			// (0,0.707,0.707).
			if (this.GetFaces().Count != 0)
			{
				int count = this.GetFaces().Count;
				for (int i = 0; i < count; i++)
				{
					Face3d face = this.GetFaces()[i] as Face3d;
					Point3D point3d = face.GetNormal();
					pt.X += point3d.X;
					pt.Y += point3d.Y;
					pt.Z += point3d.Z;
				}
				pt.X /= count;
				pt.Y /= count;
				pt.Z /= count;
				pt.Normalize();
				this.SetNormal(pt);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ArrayList CollectUniqueEdges()
		{
			ArrayList edges = new ArrayList();
			ArrayList faceEdges = new ArrayList();
			int count = this.GetFaces().Count;
			for (int i = 0; i < count; i++)
			{
				Face3d face = this.GetFaces()[i] as Face3d;
				// The same faceEdges list is passed for every face and is not cleared in this
				// method; the Equal test below keeps any edge from entering edges twice.
				face.GetVertexEdges(this.VertexIndex, faceEdges);
				for (int j = 0; j < faceEdges.Count; j++)
				{
					Line3D line3D = faceEdges[j] as Line3D;
					bool found = false;
					// Linear search per candidate, so the cost grows with the square of the number
					// of edges.
					for (int k = 0; k < edges.Count; k++)
					{
						Line3D existing = edges[k] as Line3D;
						if (line3D.Equal(existing))
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						edges.Add(line3D);
					}
				}
			}
			return edges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void DrawFaces(sdRender render)
		{
			int count = this.GetFaces().Count;
			for (int i = 0; i < count; i++)
			{
				Face3d face = this.GetFaces()[i] as Face3d;
				face.DrawOutline(render);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Detach()
		{
			// VertexIndex and IsDetached are not changed, and the point stays in the former
			// owner's list.
			this.faces.Clear();
			this.Owner = null;
		}
	}
}
