using System;
using System.Collections.Generic;
using System.IO;
using QuataFen.sdGeometry;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuataFen.Objects
{
    /// <summary>
    /// This class represents the hatch pattern applicable to the poly-hatch.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class sdHatchPattern
    {
        #region Fields (7) 

        /// <summary>
        /// List of hatch pattern lines.
        /// </summary>
        internal List<sdPatternLine> Lines;

        internal bool IsBuilt;
        Point3DList boundaryPoints = null;
        Point3DList hatchStartPoints = null;
        Point3DList hatchEndPoints = null;
        bool isSimplePattern = false;

        /// <summary>
        /// Pattern name
        /// </summary>
        internal string PatternName;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// This constructor creates the hatch pattern with default pattern name, "ANSI31".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdHatchPattern()
        {
            LicenseManager.Validate(typeof(sdHatchPattern));
            Lines = new List<sdPatternLine>();
            boundaryPoints = new Point3DList();
            hatchStartPoints = new Point3DList();
            hatchEndPoints = new Point3DList();
            PatternName = "ANSI31";
        }
        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Name of the hatch pattern. This is a readonly property.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PatternName; }
        }

        /// <summary>
        /// List of hatch pattern lines.
        /// </summary>
        public List<sdPatternLine> HatchLines
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Lines; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Lines = value; }
        }

        #endregion Properties 

        #region Methods (18) 

        /// <summary>
        /// This method determines whether this is a simple pattern, namely a single 45-degree line
        /// with an offset of 0.125 and no base offset.
        /// </summary>
        /// <returns>If this is the simple pattern, it returns true, otherwise it returns false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSimplePattern()
        {
            if (this.Lines.Count == 1)
            {
                sdPatternLine line = this.Lines[0];
                if (line.Angle != 45)       // the angle is wrong.
                {
                    return false;
                }
                if (line.BaseX == 0 && line.BaseY == 0.0 && line.OffsetX == 0.0
                    && line.OffsetY == 0.125)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This method builds the hatching lines of a unit block using a specified offset point and the side-length of the block.
        /// </summary>
        /// <param name="disp">Offset Point.</param>
        /// <param name="side_len">Side-length of a block.</param>
        /// <param name="scale">Scale value.</param>
        /// <returns>Returns false for the simple pattern, otherwise true.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GenerateGeometry(Point3D disp, double side_len, double scale)
        {
            isSimplePattern = IsSimplePattern();
            if (isSimplePattern) return false;
            boundaryPoints.Clear();
            hatchStartPoints.Clear();
            hatchEndPoints.Clear();

            // The unit block spans (0,0) to (side_len, side_len) before the offset is added, so
            // its center is (side_len/2, side_len/2).
            Point3D max_p = new Point3D(side_len, side_len, 0);
            Point3D min_p = new Point3D(0, 0, 0);
            Point3D center = min_p.midPoint(max_p);

            // Outline of the unit block.
            boundaryPoints.Add(new Point3D(min_p.X, min_p.Y, 0));
            boundaryPoints.Add(new Point3D(min_p.X, max_p.Y, 0));
            boundaryPoints.Add(new Point3D(max_p.X, max_p.Y, 0));
            boundaryPoints.Add(new Point3D(max_p.X, min_p.Y, 0));

            // The lines are built in a block that holds five repeats of the longest dash sequence.
            double repeat_len = GetMaxRepeatLength();
            // A pattern whose dashes are all zero or absent would give a zero repeat length and a
            // division by zero below, so it falls back to 1.
            if (repeat_len == 0) repeat_len = 1;
            // For example side_len 10 and repeat_len 2 give 5 repeats, a work length of 5 * 2 = 10
            // and a factor of 1.
            double repeats = side_len / repeat_len;
            double work_len = 5 * (side_len / repeats);
            // The factor works out to side_len / (5 * repeat_len), so the side_len terms cancel
            // and the working block always holds five repeats of the longest dash sequence.
            double factor = side_len / work_len;

            sdMatrix shrink = new sdMatrix();
            shrink.SetIdentity();
            // The corners are scaled about the block center by 1/factor, so the working block
            // keeps the same center as the unit block.
            shrink.Scale(1 / factor, 1 / factor, 1 / factor, center);
            shrink.TransFormPts(ref min_p);
            shrink.TransFormPts(ref max_p);

            Point3DList starts = new Point3DList();
            Point3DList ends = new Point3DList();
            // Each pattern line adds its dashes to the shared starts and ends lists, so the output
            // holds the dashes of every line in list order.
            for (int i = 0; i < Lines.Count; i++)
            {
                Point3DList pts = new Point3DList();
                Point3DList mask = new Point3DList();
                sdPatternLine line = Lines[i];
                BuildDashedLines(line.OffsetX, line.OffsetY, line.BaseX, line.BaseY, line.Angle,
                    max_p, min_p, pts, mask);

                // Dashes in the positive direction.
                for (int k = 0; k < pts.Count - 1; k += 2)
                {
                    Point3D[] segment = new Point3D[] { pts[k], pts[k + 1] };
                    sdMath.ApplyDashPattern(line.Dashs.ToArray(), segment, false, starts, ends);
                }

                // Dashes in the negative direction use the reversed dash sequence.
                double[] reversed = new double[line.Dashs.Count];
                int n = 0;
                // The mask segments run from the origin point toward the negative side, so the
                // dash sequence is read backwards for them.
                for (int k = line.Dashs.Count - 1; k >= 0; k--) reversed[n++] = line.Dashs[k];
                for (int k = 0; k < mask.Count - 1; k += 2)
                {
                    Point3D[] segment = new Point3D[] { mask[k], mask[k + 1] };
                    sdMath.ApplyDashPattern(reversed, segment, false, starts, ends);
                }

                pts.Clear();
                mask.Clear();
            }
            hatchStartPoints.AddRange(starts);
            hatchEndPoints.AddRange(ends);
            starts.Clear();
            ends.Clear();

            // The boundary is offset only after the dashes are built, because the dash geometry is
            // made around the block at the origin.
            for (int i = 0; i < 4; i++) boundaryPoints[i] += disp;

            // Brings the lines back to the size of the unit block.
            sdMatrix grow = new sdMatrix();
            grow.SetIdentity();
            // This scale undoes the shrink above, and the displacement is added only after it, so
            // the block center stays fixed while scaling.
            grow.Scale(factor, factor, factor, center);
            grow.TransFormPts(hatchStartPoints, hatchStartPoints.Count);
            grow.TransFormPts(hatchEndPoints, hatchEndPoints.Count);

            for (int i = 0; i < hatchStartPoints.Count; i++) hatchStartPoints[i] += disp;
            for (int i = 0; i < hatchEndPoints.Count; i++) hatchEndPoints[i] += disp;
            return true;
        }

        /// <summary>
        /// This method releases the hatching line points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReleaseGeometry()
        {
            // After this call both lists are null, so calling GenerateGeometry or DrawHatch again
            // will throw until the lists are created anew.
            hatchStartPoints.Clear();
            hatchStartPoints = null;
            hatchEndPoints.Clear();
            hatchEndPoints = null;
        }

        /// <summary>
        /// This method returns the maximum side length of the unit block.
        /// </summary>
        /// <returns>Returns the maximum side length of the unit block.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double GetMaxRepeatLength()
        {
            double max = 0;
            for (int i = 0; i < Lines.Count; i++)
            {
                sdPatternLine line = Lines[i];
                double temp = 0;
                // Negative dash values count by their absolute length, so a gap adds the same
                // amount as a dash of equal size.
                for (int k = 0; k < line.Dashs.Count; k++) temp += Math.Abs(line.Dashs[k]);
                if (max < temp) max = temp;
            }
            return max;
        }

        /// <summary>
        /// This method returns the Y-directional offset of the pattern line.
        /// </summary>
        /// <returns>Returns the Y-directional offset of the pattern line.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double GetMaxOffsetY()
        {
            double max = 0;
            for (int i = 0; i < Lines.Count; i++)
            {
                sdPatternLine line = Lines[i];
                // The result is never below 0, so if every line has a negative or zero OffsetY the
                // method returns 0.
                if (max < line.OffsetY) max = line.OffsetY;
            }
            return max;
        }


        /// <summary>
        /// This method draws the unit block.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawBoundary(sdRender render)
        {
            render.DrawLineLoop(boundaryPoints);
        }


        /// <summary>
        /// This method draws the unit block.
        /// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawBoundaryPreview(sdRender render)
        {
            render.DrawLineLoop(boundaryPoints);
        }


        /// <summary>
        /// This method fills the unit block with patterns.
		/// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawWithBoundary(sdRender render)
        {
            render.SetHatchPattern(this);
            render.DrawAreaFill(boundaryPoints);
        }

        /// <summary>
        /// This method draws the hatching lines of the unit block.
		/// </summary>
        /// <param name="render"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawHatch(sdRender render)
        {
            // No lines are built for the simple pattern, so the hatch is drawn only when
            // GenerateGeometry returned true.
            if (isSimplePattern) return;
            render.DrawLines(hatchStartPoints, hatchEndPoints);
        }



        /// <summary>
        /// This method writes object data to a binary file.
        /// </summary>
        /// <param name="writer">Stream to write the hatch-pattern data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void Serialize(BinaryWriter writer)
        {
            int objId = 0;
            // Deserialize accepts only id 0, so this value must match the case there.
            writer.Write((short)objId);

            writer.Write(Name);      //name
            // The count is written as a short, so a pattern with more than 32767 lines would not
            // read back correctly.
            writer.Write((short)Lines.Count);       //number of lines

            // serialization of line.
            for (int i = 0; i < Lines.Count; i++)
            {
                sdPatternLine line = Lines[i];
                line.Serialize(writer);
            }
        }

        /// <summary>
        /// This method reads object data from a binary file using the specified reader.
        /// </summary>
        /// <param name="reader">Stream to read the hatch-pattern data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void Deserialize(BinaryReader reader)
        {
            int id = reader.ReadInt16();
            switch (id)
            {
                case 0:
                    ReadPatternBody(reader);
                    break;
                default:
                    // Any id other than 0 stops loading with an exception, and nothing from the
                    // stream is read after the id.
                    throw new Exception("UnIdentified pattern line.");
            }
        }

        /// <summary>
        /// This method is the deserialize method for version version 1.0.
        /// </summary>
        /// <param name="dr"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadPatternBody(BinaryReader dr)
        {
            PatternName = dr.ReadString();
            // Lines are appended to the current list and it is not cleared first, so reading into
            // a used pattern keeps its old lines.
            short nNum = dr.ReadInt16();      //number of lines
            for (int i = 0; i < nNum; i++)
            {
                sdPatternLine phl = new sdPatternLine();
                phl.Deserialize(dr);
                Lines.Add(phl);
            }
        }

        /// <summary>
        /// This method produces the hatch pattern data.
        /// </summary>
        /// <param name="offset_x">X-offset vector of the pattern line.</param>
        /// <param name="offset_y">Y-offset vector of the pattern line.</param>
        /// <param name="baseX">X-directional origin offset of the pattern line.</param>
        /// <param name="baseY">Y-directional origin offset of the pattern line.</param>
        /// <param name="angle">Inclination angle of the pattern line.</param>
        /// <param name="max_p">Maximum scope point of a unit block.</param>
        /// <param name="min_p">Miximum scope point of a unit block.</param>
        /// <param name="pts">Pattern-line point belonging to a unit block.</param>
        /// <param name="mask">Pattern line-type mask.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void BuildDashedLines(double offset_x, double offset_y,
            double baseX, double baseY, double angle,
            Point3D max_p, Point3D min_p,
            Point3DList pts, Point3DList mask)
        {

            double help_dist = offset_y;
            double center_len = max_p.Distance(min_p);
            // This value is set to 0 two lines below, so the lines are never shifted by the
            // diagonal overhang.
            double X_base = (center_len - (max_p.X - min_p.X)) / 2;
            center_len = center_len / 2;
            Point3D blockCenter = min_p.midPoint(max_p);

            X_base = 0;
            // The number of lines on each side is half the block diagonal divided by the line
            // spacing; for example a diagonal of 10 and spacing 1 gives 5. A spacing of 0 gives an
            // infinite ratio and the cast does not give a usable count.
            int lineCount = (int)Math.Abs(center_len / help_dist);
            double temp_base = 0;
            // Each line starts at the center's X, shifted by offset_x once more for every step, so
            // the dashes on one line are staggered against the next.
            for (int i = 0; i < lineCount; i++)
            {
                double lineY = blockCenter.Y 
                    + i * help_dist - X_base;
                double lineX = blockCenter.x - X_base + temp_base;
                // Positive directional of origin point.
                pts.Add(new Point3D(lineX, lineY, 0));
                pts.Add(new Point3D(blockCenter.x + center_len, lineY, 0));
                // Mask.
                mask.Add(new Point3D(lineX, lineY, 0));
                mask.Add(new Point3D(blockCenter.x - center_len, lineY, 0));

                temp_base += offset_x;
            }
            temp_base = 0;
            // This loop starts again at i = 0, so the center line is added a second time.
            for (int i = 0; i < lineCount; i++)
            {
                double lineY = blockCenter.Y 
                    + (-i) * help_dist - X_base;
                double lineX = blockCenter.x - X_base + temp_base;
                // Negative directional of origin point.
                pts.Add(new Point3D(lineX, lineY, 0));
                pts.Add(new Point3D(blockCenter.x + center_len + X_base, lineY, 0));
                // Mask.
                mask.Add(new Point3D(lineX, lineY, 0));
                mask.Add(new Point3D(blockCenter.x - center_len, lineY, 0));

                temp_base -= offset_x;
            }

            // Excute rotate transformation.
            RotatePoints(blockCenter, -angle, pts);
            RotatePoints(blockCenter, -angle, mask);
            // Translates pattern to correct position.
            for (int i = 0; i < pts.Count; i++)
            {
                // The base offset is added after the rotation, so it moves the rotated lines and
                // is not turned with them.
                pts._array[i].x += baseX;
                pts._array[i].y += baseY;
            }
            // Translates masking to correct position.
            for (int i = 0; i < mask.Count; i++)
            {
                mask._array[i].x += baseX;
                mask._array[i].y += baseY;
            }
        }

        /// <summary>
        /// This method performs the rotation transformation for hatch pattern.
        /// </summary>
        /// <param name="translate_pt">Rotation center point.</param>
        /// <param name="angle"></param>
        /// <param name="pts"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RotatePoints(Point3D translate_pt,
            double angle, Point3DList pts)
        {
            sdMatrix matrix = new sdMatrix();
            matrix.SetIdentity();
            // Excute the rotation transform.
            Point3D STGELSQ = new Point3D(translate_pt.X, translate_pt.Y, 0);
            // The two points differ only in Z, so the rotation axis is perpendicular to the XY
            // plane through the given point.
            Point3D EDGELSQ = new Point3D(translate_pt.X, translate_pt.Y, 10);
            matrix.Rotate(STGELSQ, EDGELSQ, angle);
            matrix.TransFormPts(pts, pts.Count);
        }

        /// <summary>
        /// This method moves the base points of the pattern lines so that the smallest one lies at the origin,
        /// then applies the specified X- and Y-directional amounts to each line.
        /// </summary>
        /// <param name="dx">X-directional amount.</param>
        /// <param name="dy">Y-directional amount.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void NormalizeBase(double dx, double dy)
        {
            if (Lines.Count == 0) return;
            // Sets the generation point.
            Point3D base_pt = new Point3D(0, 0, 0);

            sdPatternLine line = Lines[0];
            base_pt.x = line.BaseX;
            base_pt.y = line.BaseY;

            for (int i = 1; i < Lines.Count; i++)
            {
                sdPatternLine patt_line = Lines[i];
                // If the pattern point is less than the base point, 
                //    the new base point is determined by the pattern point.
                if (patt_line.BaseX <= base_pt.x && patt_line.BaseY <= base_pt.y)
                {
                    base_pt.x = patt_line.BaseX;
                    base_pt.y = patt_line.BaseY;
                }
            }

            for (int i = 0; i < Lines.Count; i++)
            {
                sdPatternLine patt_line = Lines[i];
                // Normalizes the starting point.
                patt_line.BaseX -= base_pt.x;
                patt_line.BaseY -= base_pt.y;
            }

            // Applies the specified amounts to each pattern line.
            for (int i = 0; i < Lines.Count; i++)
            {
                sdPatternLine patt_line = Lines[i];
                patt_line.ApplyScale(dx, dy);
            }
        }

        /// <summary>
        /// This method writes hatch pattern information to a specified file.
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="context"></param>
        /// <param name="polyhatch"></param>
        /// <param name="scaleFactor"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void WriteDxf(StreamWriter sw,
            DxfOutput.DxfWriteContext context,
            sdPolyhatch polyhatch, double scaleFactor)
        {
            // Group code 78 holds the number of pattern lines, and the line data must follow it in
            // the same order.
            context.WriteInt(78, Lines.Count);
            for (int i = 0; i < Lines.Count; i++)
            {
                sdPatternLine line = Lines[i];
                line.WriteDxf(sw, context, polyhatch, scaleFactor);
            }                    
        }

        /// <summary>
        /// This method completely disposes the pattern unit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearLines()
        {
            // Gets rid of pattern line.
            for (int i = 0; i < Lines.Count; i++)
            {
                sdPatternLine line = Lines[i];
                line.Release();
            }
            Lines.Clear();
            // The list is null after this call, so every method that reads Lines will throw until
            // it is set again.
            Lines = null;
        }
        #endregion Methods 
    }
}
