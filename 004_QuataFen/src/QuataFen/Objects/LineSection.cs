/*
 * Describes one segment of an sdLwPolyline between two vertex indices, with a bulge and start and
 * end widths, and turns it into drawable points. A zero-width segment yields centreline points
 * through GetSegmentPoints, and a wide one yields four-point quads through GetWidthPolygon. Each
 * records in PointStartIndex and PointCount where its points begin in allpointList or
 * JoinOrFilletPoints, taking that list's count at call time, so the indices hold only if the
 * returned points are appended right afterwards. CollectSnapPoints reads back through those two
 * fields, and WriteBinary and ReadBinary store them in a versioned record.
 */
using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;
using System.IO;
using App.Logging;

namespace QuataFen.Objects
{
	/// <summary>
	/// 线段
	/// 宽线线段化之后，不含等宽宽线的线段
	/// </summary>
	public class LineSection
	{
		/// <summary>
		/// 起点索引
		/// </summary>
		internal int StartIndex;
		/// <summary>
		/// 终点索引
		/// </summary>
		internal int EndIndex;
		/// <summary>
		/// 生成点的起始索引
		/// </summary>
		internal int PointStartIndex;
		/// <summary>
		/// 生成点个数
		/// </summary>
		internal int PointCount;
		/// <summary>
		/// 起点弯曲度
		/// </summary>
		private double _bulge;
		/// <summary>
		/// 起点宽度
		/// </summary>
		private double _startWidth;
		/// <summary>
		/// 终点宽度
		/// </summary>
		private double _endWidth;
		/// <summary>
		/// 所属等宽线
		/// </summary>
		internal sdLwPolyline Polyline;
		/// <summary>
		/// 弯曲度
		/// </summary>
		public double Bulge
		{
			// Setting any of the three shape values sets the owning polyline's NeedsRegen flag
			// to true, and only when a polyline is attached.
			get { return this._bulge; }
			set
			{
				this._bulge = value;
				if (this.Polyline != null)
				{
					this.Polyline.NeedsRegen = true;
				}
			}
		}
		/// <summary>
		/// 起点宽度
		/// </summary>
		public double StartWidth
		{
			get { return this._startWidth; }
			set
			{
				this._startWidth = value;
				if (this.Polyline != null)
				{
					this.Polyline.NeedsRegen = true;
				}
			}
		}
		/// <summary>
		/// 终点宽度
		/// </summary>
		public double EndWidth
		{
			get { return this._endWidth; }
			set
			{
				this._endWidth = value;
				if (this.Polyline != null)
				{
					this.Polyline.NeedsRegen = true;
				}
			}
		}
		/// <summary>
		/// 起顶点
		/// </summary>
		/// <returns>返回起点</returns>
		internal Point3D GetStartPoint()
		{
			// Index into the owning polyline's VertexList; this needs Polyline set and StartIndex
			// in range.
			return this.Polyline.VertexList[this.StartIndex];
		}
		/// <summary>
		/// 终点
		/// </summary>
		/// <returns>终点</returns>
		internal Point3D GetEndPoint()
		{
			return this.Polyline.VertexList[this.EndIndex];
		}
		internal LineSection()
		{
			
		}
		/// <summary>
		/// Polyline is still null here, so the setters flag nothing; the bulge is written straight
		/// to the field.
		/// </summary>
		public LineSection(double sWidth, double eWidth, double bulge)
		{
			this.StartWidth = sWidth;
			this.EndWidth = eWidth;
			this._bulge = bulge;
		}
		/// <summary>
		/// LineSection
		/// </summary>
		internal LineSection(sdLwPolyline polyline, int startIndex, int endIndex, double sWidth, double eWidth, double bulge)
		{
			
			// Polyline is assigned first so the width setters below flag it for regeneration; the
			// bulge goes to the field and does not.
			this.Polyline = polyline;
			this.StartIndex = startIndex;
			this.EndIndex = endIndex;
			this.StartWidth = sWidth;
			this.EndWidth = eWidth;
			this._bulge = bulge;
		}
		/// <summary>
		/// 顶点信息
		/// </summary>
		/// <param name="sWidth">起点宽度</param>
		/// <param name="eWidth">终点宽度</param>
		/// <param name="bulge">起点弯曲度</param>
		public void SetValue(double sWidth, double eWidth, double bulge)
		{
			this.StartWidth = sWidth;
			this.EndWidth = eWidth;
			this._bulge = bulge;
			// Flagged explicitly because the bulge bypasses its setter; the widths have already
			// flagged through theirs.
			if (this.Polyline != null)
			{
				this.Polyline.NeedsRegen = true;
			}
		}
		/// <summary>
		/// 写文件
		/// </summary>
		/// <param name="sW">BinaryWriter</param>
		internal void WriteBinary(BinaryWriter sW)
		{
			// Record layout, version 1: Int16 version, Int16 start and end index, three doubles
			// for bulge, start width and end width, then Int16 point start and point count, 34
			// bytes in all. Indices and counts are cast to Int16, so values above 32767 do not
			// survive the round trip.
			int iVesion = 1;
			sW.Write((Int16)iVesion);

			sW.Write((Int16)this.StartIndex);
			sW.Write((Int16)this.EndIndex);
			sW.Write(this.Bulge);
			sW.Write(this.StartWidth);
			sW.Write(this.EndWidth);
			sW.Write((Int16)this.PointStartIndex);
			sW.Write((Int16)this.PointCount);
		}
		/// <summary>
		/// 读文件
		/// </summary>
		/// <param name="sR">BinaryReader</param>
		internal void ReadBinary(BinaryReader sR)
		{
			// The leading Int16 picks the reader; any version other than 1 throws, with the stream
			// already past the version field.
			int iVesion = sR.ReadInt16();
			switch (iVesion)
			{
				case 1:
					DeserializeVersion1(sR);
					break;
				default:
					throw new Exception(ResString.GetResString("ExceptionDeserialize"));
			}
		}
		/// <summary>
		/// 读文件
		/// </summary>
		private void DeserializeVersion1(BinaryReader sR)
		{
			// Fields are read in the order WriteBinary wrote them, and going through the property
			// setters flags the polyline when one is attached.
			this.StartIndex = sR.ReadInt16();
			this.EndIndex = sR.ReadInt16();
			this.Bulge = sR.ReadDouble();
			this.StartWidth = sR.ReadDouble();
			this.EndWidth = sR.ReadDouble();
			this.PointStartIndex = sR.ReadInt16();
			this.PointCount = sR.ReadInt16();
		}
		/// <summary>
		/// 线段是否是中心线
		/// </summary>
		internal bool HasZeroWidth()
		{
			// A nonzero GlobalWidth counts as width even when both segment widths are zero.
			if (this.StartWidth == 0 && this.EndWidth == 0 && this.Polyline.GlobalWidth == 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 计算线段化后的点列表
		/// </summary>
		internal Point3D[] GetSegmentPoints(double dZ)
		{
			if (this.EndIndex >= this.Polyline.VertexList.Count)
			{
				return null;
			}
		
			// The straight case returns before the coincidence test, so a straight segment with
			// equal endpoints still yields its two points.
			if (this.Bulge == 0)
			{
				Point3D[] centerVertice = new Point3D[2];
				centerVertice[0] = GetStartPoint();
				centerVertice[1] = GetEndPoint();
				this.PointStartIndex = this.Polyline.allpointList.Count;
				this.PointCount = 2;
				return centerVertice;
			}
			//起点终点重合，无线段
			if (GetStartPoint().Equal(GetEndPoint(), 0.0001))
			{
				return null;
			}

			Point3D[] dest = sdMath.CalculateArcEndPoints(GetStartPoint(), GetEndPoint(), this.Bulge, sdLwPolyline.ArcPointCount);
			//加上偏移
			for (int i = 0; i < dest.Length; i++)
			{
				// Only arc points receive the dZ offset; the straight case returns the vertices as
				// stored.
				dest[i].z += dZ;
			}
			int iIndex = 0;
			// Each arc step becomes a start and end pair: points a, b, c give a, b, b, c, so five
			// arc points give eight entries.
			Point3D[] lineVertexList = new Point3D[(dest.Length - 1) * 2];
			for (int i = 0; i < dest.Length - 1; i++)
			{
				lineVertexList[iIndex++] = dest[i];
				lineVertexList[iIndex++] = dest[i + 1];
			}

			// Records where these points will start once they are appended to allpointList.
			this.PointStartIndex = this.Polyline.allpointList.Count;
			this.PointCount = lineVertexList.Length;
			return lineVertexList;

		}
		internal int GetExtendedVertexCount()
		{
			// This count must match what GetWidthPolygon returns: 4 for a straight segment, and
			// (ArcPointCount-1)*4 for an arc, one quad per arc step.
			if (this.StartWidth != 0 || this.EndWidth != 0 || this.Polyline.GlobalWidth != 0)
			{
				if (this.Bulge == 0)
				{
					return 4;
				}
				else
				{
					return (sdLwPolyline.ArcPointCount - 1) * 4;
				}
			}
			return 0;
		}
		/// <summary>
		/// 得到宽线线段所有的顶点
		/// </summary>
		internal Point3D[] GetWidthPolygon(double dZ)
		{
			if (this.EndIndex >= this.Polyline.VertexList.Count)
			{
				return null;
			}
		
			Point3D[] lineVertexList = null;

			//直线
			if (this.Bulge == 0)
			{
				// The quad runs start on the true side, start on the false side, end on the false
				// side, end on the true side, so its corners go round the outline in order. A
				// nonzero GlobalWidth overrides both segment widths. A width of zero or less
				// collapses that end to the centre point, so widths 0 and 2 give a triangle with
				// two equal start corners.
				Line2D line = new Line2D(new Point2D(GetStartPoint().x, GetStartPoint().y), new Point2D(GetEndPoint().x, GetEndPoint().y));
				Point2D[] arrVertex = new Point2D[4];
				if (this.Polyline.GlobalWidth != 0)
				{
					if (this.Polyline.GlobalWidth > 0)
					{
						// GetParallel is given half the width, so a width of 2 puts each edge 1
						// unit from the centre line.
						arrVertex[0] = line.GetParallel(this.Polyline.GlobalWidth / 2, true) + line.P0;
						arrVertex[1] = line.GetParallel(this.Polyline.GlobalWidth / 2, false) + line.P0;
					}
					else
					{
						arrVertex[0] = new Point2D(GetStartPoint().x, GetStartPoint().y);
						arrVertex[1] = new Point2D(GetStartPoint().x, GetStartPoint().y);
					}
					if (this.Polyline.GlobalWidth > 0)
					{
						arrVertex[2] = line.GetParallel(this.Polyline.GlobalWidth / 2, false) + line.P1;
						arrVertex[3] = line.GetParallel(this.Polyline.GlobalWidth / 2, true) + line.P1;
					}
					else
					{
						arrVertex[2] = new Point2D(GetEndPoint().x, GetEndPoint().y);
						arrVertex[3] = new Point2D(GetEndPoint().x, GetEndPoint().y);
					}
				}
				else
				{
					if (this.StartWidth > 0)
					{
						arrVertex[0] = line.GetParallel(this.StartWidth / 2, true) + line.P0;
						arrVertex[1] = line.GetParallel(this.StartWidth / 2, false) + line.P0;
					}
					else
					{
						arrVertex[0] = new Point2D(GetStartPoint().x, GetStartPoint().y);
						arrVertex[1] = new Point2D(GetStartPoint().x, GetStartPoint().y);
					}
					if (this.EndWidth > 0)
					{
						arrVertex[2] = line.GetParallel(this.EndWidth / 2, false) + line.P1;
						arrVertex[3] = line.GetParallel(this.EndWidth / 2, true) + line.P1;
					}
					else
					{
						arrVertex[2] = new Point2D(GetEndPoint().x, GetEndPoint().y);
						arrVertex[3] = new Point2D(GetEndPoint().x, GetEndPoint().y);
					}
				}
				lineVertexList = new Point3D[4];
				for (int i = 0; i < 4; i++)
				{
					lineVertexList[i] = new Point3D(arrVertex[i].x, arrVertex[i].y, dZ);
				}
				this.PointStartIndex = this.Polyline.JoinOrFilletPoints.Count;
				this.PointCount = 4;
				return lineVertexList;
			}
			//起点终点重合，无线段
			if (GetStartPoint().Equal(GetEndPoint(), 0.0001))
			{
				return null;
			}

			int m_N = sdLwPolyline.ArcPointCount;
			Point3D[] vertexList = sdMath.CalculateArcEndPoints(GetStartPoint(), GetEndPoint(), this.Bulge, m_N);
			Point3D[] arrRealVertexList = new Point3D[vertexList.Length];
			int iReal = 0;
			//this.Bulge<0时，点在lineVertexList中是从后往前排的，需转换为从前往后排的arrRealVertexList
			if (this.Bulge < 0)
			{
				for (int i = vertexList.Length - 1; i >= 0; i--)
				{
					arrRealVertexList[iReal++] = vertexList[i];
				}
			}
			else
			{ 
				arrRealVertexList = vertexList;
			}
			iReal = 0;
			lineVertexList = new Point3D[(m_N - 1) * 4];
			Point3DList lineVertexPoint3DList = new Point3DList();
			double dStepWidth = this.StartWidth / 2;
			// The width steps by a fixed amount per arc step. For example, with widths 2 and 6 and
			// ArcPointCount 5, the half-width starts at 1 and grows by 0.5 each step.
			double dstep = (this.EndWidth - this.StartWidth) / 2 / (m_N - 1);
			// A nonzero GlobalWidth gives a constant half width along the whole arc.
			if (this.Polyline.GlobalWidth != 0)
			{
				dStepWidth = this.Polyline.GlobalWidth / 2;
				dstep = 0;
			}
			if (this.Bulge > 0)
			{
				for (int i = 0; i < arrRealVertexList.Length - 1; i++)
				{
					Point3D[] tt = BuildSegmentQuad(arrRealVertexList[i], arrRealVertexList[i + 1], dStepWidth, dStepWidth + dstep, dZ);
					lineVertexPoint3DList.AddRange(tt);
					if (i > 0)
					{
						// Neighbouring quads meet at an arc point but are offset from two
						// differently angled chords, so their corners there differ. Overwriting
						// the earlier quad's false-side end corner with this quad's false-side
						// start corner makes the two share one point.
						lineVertexPoint3DList[(i - 1) * 4 + 2] = tt[1];
					}
					dStepWidth += dstep;
				}
			}
			else
			{
				for (int i = 0; i < arrRealVertexList.Length - 1; i++)
				{
					Point3D[] tt = BuildSegmentQuad(arrRealVertexList[i], arrRealVertexList[i + 1], dStepWidth, dStepWidth + dstep, dZ);
					lineVertexPoint3DList.AddRange(tt);
					if (i > 0)
					{
						// For a negative bulge the shared corner is on the true side instead:
						// index 3 of the earlier quad takes this quad's index 0.
						lineVertexPoint3DList[(i - 1) * 4 + 3] = tt[0];
					}
					dStepWidth += dstep;
				}
			}
			// This assumes the arc gave ArcPointCount points, so that (ArcPointCount-1) quads fill
			// exactly (ArcPointCount-1)*4 entries.
			lineVertexPoint3DList.CopyTo(lineVertexList);
			this.PointStartIndex = this.Polyline.JoinOrFilletPoints.Count;
			this.PointCount = lineVertexPoint3DList.Count;
			return lineVertexList;
		}
		/// <summary>
		/// 得到线上的线宽
		/// </summary>
		internal void AppendTrimmedOutline(double dZ, double[] lw, Point3DList insideVertexList, Point3DList outsideVertexList)
		{
			//终点索引超出现有点列
			if (this.EndIndex >= this.Polyline.VertexList.Count)
			{
				return;
			}
		
			if (this.Bulge == 0)
			{
				Point3DList centerVertice = new Point3DList();
				centerVertice.Add(GetStartPoint());
				centerVertice.Add(GetEndPoint());
				Point3DList inside = new Point3DList();
				Point3DList outside = new Point3DList();
				// Half widths and the lw array go to ComputeBoundOfBandLine, which fills separate
				// inside and outside lists.
				sdMath.ComputeBoundOfBandLine(lw, centerVertice, false, inside, outside, this.StartWidth / 2, this.EndWidth / 2, dZ);
				// An inside list with one point per centreline point leads to an early return with
				// nothing appended; any other count is appended to the caller's lists.
				if (inside.Count == centerVertice.Count)
				{
					return;
				}
				else
				{
					insideVertexList.AddRange(inside);
					outsideVertexList.AddRange(outside);
				}
			}
			else
			{
				//起、终点重合
				if (GetStartPoint().Equal(GetEndPoint(), 0.0001))
				{
					return;
				}

				int m_N = sdLwPolyline.ArcPointCount;
				Point3D[] vertexList = sdMath.CalculateArcEndPoints(GetStartPoint(), GetEndPoint(), this.Bulge, m_N);
				Point3D[] arrRealVertexList = new Point3D[vertexList.Length];
				int iReal = 0;
				//this.Bulge<0时，点在lineVertexList中是从后往前排的，需转换为从前往后排的arrRealVertexList
				if (this.Bulge < 0)
				{
					for (int i = vertexList.Length - 1; i >= 0; i--)
					{
						arrRealVertexList[iReal++] = vertexList[i];
					}
				}
				else
				{
					arrRealVertexList = vertexList;
				}

				Point3DList inside = new Point3DList();
				Point3DList outside = new Point3DList();
				sdMath.ComputeBoundOfBandLine(lw, new Point3DList(arrRealVertexList), false, inside, outside, this.StartWidth / 2, this.EndWidth / 2, dZ);
				if (inside.Count == arrRealVertexList.Length)
				{
					return;
				}
				else
				{
					insideVertexList.AddRange(inside);
					outsideVertexList.AddRange(outside);
				}

			}
		}
		/// <summary>
		/// Builds one quad between two points in the same corner order as GetWidthPolygon, but the
		/// widths given are already half widths and are not halved again. A value of zero or less
		/// collapses that end to the point itself.
		/// </summary>
		internal Point3D[] BuildSegmentQuad(Point3D p1, Point3D p2, double dStepWidth1, double dStepWidth2, double dZ)
		{
			Line2D line = new Line2D(new Point2D(p1.x, p1.y), new Point2D(p2.x, p2.y));
			Point2D[] arrVertex = new Point2D[4];
			Point3D[] lineList = null;
			if (dStepWidth1 > 0)
			{
				arrVertex[0] = line.GetParallel(dStepWidth1, true) + line.P0;
				arrVertex[1] = line.GetParallel(dStepWidth1, false) + line.P0;
			}
			else
			{
				arrVertex[0] = new Point2D(p1.x, p1.y);
				arrVertex[1] = new Point2D(p1.x, p1.y);
			}
			if (dStepWidth2 > 0)
			{
				arrVertex[2] = line.GetParallel(dStepWidth2, false) + line.P1;
				arrVertex[3] = line.GetParallel(dStepWidth2, true) + line.P1;
			}
			else
			{
				arrVertex[2] = new Point2D(p2.x, p2.y);
				arrVertex[3] = new Point2D(p2.x, p2.y);
			}
			lineList = new Point3D[4];
			for (int i = 0; i < 4; i++)
			{
				lineList[i] = new Point3D(arrVertex[i].x, arrVertex[i].y, dZ);
			}
			return lineList;
		}

		internal void CollectSnapPoints(Point3DList vertices)
		{
			try
			{
				if (this.PointCount == 0)
				{
					return;
				}
				// The list is chosen the same way as at generation: zero-width segments live in
				// allpointList and wide ones in JoinOrFilletPoints. Only the start index is
				// checked against that list's count; a read past the end throws and is caught
				// below.
				if (this.PointStartIndex >= (this.HasZeroWidth() ? this.Polyline.allpointList : this.Polyline.JoinOrFilletPoints).Count)
				{
					return;
				}
				if (this.HasZeroWidth())
				{
					if (this.Bulge == 0)
					{
						vertices.Add(this.Polyline.allpointList[this.PointStartIndex]);
						vertices.Add(this.Polyline.allpointList[this.PointStartIndex + 1]);
					}
					else
					{
						// The pair list starts with the first computed arc point and ends with the
						// last, so these two entries are the arc's two ends.
						vertices.Add(this.Polyline.allpointList[this.PointStartIndex]);
						vertices.Add(this.Polyline.allpointList[this.PointStartIndex + this.PointCount - 1]);
					}
				}
				else
				{
					if (this.Bulge == 0)
					{
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex]);
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex + 1]);
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex + 2]);
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex + 3]);
					}
					else
					{
						// A wide arc contributes its first two corners, the entry at half the
						// count, and its last two. When the arc gives 5 points the count is 16, so
						// offsets 0, 1, 8, 15 and 14 are added; 8 is the first corner of the third
						// quad.
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex]);
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex + 1]);
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex + this.PointCount / 2]);
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex + this.PointCount - 1]);
						vertices.Add(this.Polyline.JoinOrFilletPoints[this.PointStartIndex + this.PointCount - 2]);
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged and not rethrown, so the caller keeps whatever points were
				// added before the error.
				new ErrorLogger(ex);
			}
		}
		/// <summary>
		/// 释放指定的对象
		/// </summary>
		/// <param name="disposing">是否要释放</param>
		internal void DetachFromPolyline(bool disposing)
		{
			// The disposing flag is not read. After this the setters no longer flag a polyline,
			// and methods that read Polyline need it set again.
			this.Polyline = null;
		}
    }
}
