using System.Drawing;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PushMatrix()
        {
            Gl.glPushMatrix();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopMatrix()
        {
            Gl.glPopMatrix();
        }

        /// <summary>The colour of unlit lines and points; an alpha component is not used.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLineColor(float[] color)
        {
            Gl.glColor3f(color[0], color[1], color[2]);
        }

        /// <summary>
        /// The colour of lit surfaces, with its alpha: the colour material takes it as ambient and
        /// diffuse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSurfaceColor(float[] color)
        {
            if (color.Length > 3)
                Gl.glColor4fv(color);
            else
                Gl.glColor3fv(color);
        }

        /// <summary>The ambient and diffuse material of what is drawn next.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMaterialColor(float[] color)
        {
            float[] material = new float[] { color[0], color[1], color[2], color.Length > 3 ? color[3] : 1f };
            Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_AMBIENT_AND_DIFFUSE, material);
        }

        /// <summary>Line colour and width in pixels; width 0 is the thinnest line, one pixel.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectPen(Color color, int width)
        {
            Gl.glColor3ub(color.R, color.G, color.B);
            SetLineWidth(width > 1 ? width : 1);
        }

        /// <summary>The width of the lines drawn next, in pixels.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLineWidth(float width)
        {
            lineWidth = width;
            Gl.glLineWidth(width);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableLight()
        {
            Gl.glEnable(Gl.GL_LIGHTING);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableLight()
        {
            Gl.glDisable(Gl.GL_LIGHTING);
        }

        /// <summary>Depth testing on, with depth writes.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableDepthTest()
        {
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glDepthMask(Gl.GL_TRUE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableDepthTest()
        {
            Gl.glDisable(Gl.GL_DEPTH_TEST);
        }

        /// <summary>Whether what is drawn next writes the depth buffer.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sdinRender_LightDisablePixelDepthMask(bool write)
        {
            Gl.glDepthMask(write ? Gl.GL_TRUE : Gl.GL_FALSE);
        }

        /// <summary>
        /// Surfaces drawn after the wires are pushed back a little in depth, so that edges lying
        /// on them stay visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnablePolygonOffset()
        {
            Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);
            Gl.glPolygonOffset(1f, 1f);
        }

        /// <summary>Flat shading when SetShade chose it, smooth shading otherwise.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sdin_Render_SetShadeModel()
        {
            Gl.glShadeModel(drawArea.shadeFlat ? Gl.GL_FLAT : Gl.GL_SMOOTH);
        }

        /// <summary>
        /// Rubber-band drawing: what is drawn is XOR-ed into the picture, without depth test, so
        /// drawing the same again takes it away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableRubberBand()
        {
            Gl.glDisable(Gl.GL_DEPTH_TEST);
            Gl.glEnable(Gl.GL_COLOR_LOGIC_OP);
            Gl.glLogicOp(Gl.GL_XOR);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableRubberBand()
        {
            Gl.glDisable(Gl.GL_COLOR_LOGIC_OP);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
        }

        /// <summary>Draws straight into the picture on screen, not into the next frame.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawFrontBuffer()
        {
            Gl.glDrawBuffer(Gl.GL_FRONT);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawBackBuffer()
        {
            Gl.glDrawBuffer(Gl.GL_BACK);
        }

        /// <summary>Sends what was drawn to the screen.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Flush()
        {
            Gl.glFlush();
        }

        /// <summary>Waits until everything drawn so far is on screen.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Finish()
        {
            Gl.glFinish();
        }

        /// <summary>
        /// The floor is written into the stencil buffer only; afterwards drawing is kept to where
        /// the floor is, until BeginFloorBlending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginDrawStencilFloor()
        {
            Gl.glEnable(Gl.GL_STENCIL_TEST);
            Gl.glDisable(Gl.GL_DEPTH_TEST);
            Gl.glColorMask(Gl.GL_FALSE, Gl.GL_FALSE, Gl.GL_FALSE, Gl.GL_FALSE);
            Gl.glStencilFunc(Gl.GL_ALWAYS, 1, 1);
            Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_REPLACE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndDrawStencilFloor()
        {
            Gl.glColorMask(Gl.GL_TRUE, Gl.GL_TRUE, Gl.GL_TRUE, Gl.GL_TRUE);
            EnableDepthTest();
            Gl.glStencilFunc(Gl.GL_EQUAL, 1, 1);
            Gl.glStencilOp(Gl.GL_KEEP, Gl.GL_KEEP, Gl.GL_KEEP);
        }

        /// <summary>The floor is blended over what lies behind it, in the given colour and alpha.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginFloorBlending(float[] color)
        {
            Gl.glDisable(Gl.GL_STENCIL_TEST);
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            SetSurfaceColor(color);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndFloorBlending()
        {
            Gl.glDisable(Gl.GL_BLEND);
            Gl.glDepthMask(Gl.GL_TRUE);
        }

        /// <summary>The floor with the texture repeated every size world units.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sdBeginFloorBlendingWithTexture(int texture, Point3DList floor, double size)
        {
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, texture);
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT);
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT);
            Gl.glBegin(Gl.GL_POLYGON);
            for (int i = 0; i < floor.Count; i++)
            {
                Point3D p = floor[i];
                Gl.glTexCoord2d(p.x / size, p.y / size);
                Gl.glVertex3d(p.x, p.y, p.z);
            }
            Gl.glEnd();
            Gl.glDisable(Gl.GL_TEXTURE_2D);
        }

        /// <summary>The first clip plane, which the planes' indexes count on from.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFirstClipPlane()
        {
            return Gl.GL_CLIP_PLANE0;
        }

        /// <summary>How many clip planes GL offers.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMaxClipPlanes()
        {
            int[] count = new int[1];
            Gl.glGetIntegerv(Gl.GL_MAX_CLIP_PLANES, count);
            return count[0];
        }

        /// <summary>Clips away what lies on the negative side of Ax + By + Cz + D = 0.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableClippingPlane(double a, double b, double c, double d, int plane)
        {
            Gl.glClipPlane(plane, new double[] { a, b, c, d });
            Gl.glEnable(plane);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableAllClippingPlane()
        {
            int count = GetMaxClipPlanes();
            for (int i = 0; i < count; i++)
                Gl.glDisable(Gl.GL_CLIP_PLANE0 + i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPoint(Point3D point)
        {
            DrawVertices(Gl.GL_POINTS, new Point3D[] { point }, 1);
        }

        /// <summary>An object too small to see, drawn as a point.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawAsPoint(Point3D point)
        {
            DrawPoint(point);
        }

        /// <summary>A grip: a square of size pixels at the point.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawGrip(Point3D point, int size)
        {
            Gl.glPointSize(size);
            DrawPoint(point);
            Gl.glPointSize(1f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPolyline(Point3DList points, bool closed)
        {
            DrawVertices(closed ? Gl.GL_LINE_LOOP : Gl.GL_LINE_STRIP, points._array, points.Count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawLine(Point3DList points, bool closed)
        {
            DrawPolyline(points, closed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawLineLoop(Point3DList points)
        {
            DrawVertices(Gl.GL_LINE_LOOP, points._array, points.Count);
        }

        /// <summary>The cursor's square.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawCursorSquare(Point3D[] corners)
        {
            DrawVertices(Gl.GL_LINE_LOOP, corners, corners.Length);
        }

        /// <summary>One line from each start to the end of the same index.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawLines(Point3D[] starts, Point3D[] ends)
        {
            DrawSegments(starts, ends, System.Math.Min(starts.Length, ends.Length));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawLines(Point3DList starts, Point3DList ends)
        {
            DrawSegments(starts._array, ends._array, System.Math.Min(starts.Count, ends.Count));
        }

        /// <summary>The outline of the polygon.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPolygon(Point3D[] points)
        {
            DrawVertices(Gl.GL_LINE_LOOP, points, points.Length);
        }

        /// <summary>The filled polygon in the current colour.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPolygon(Point3DList points)
        {
            DrawVertices(Gl.GL_POLYGON, points._array, points.Count);
        }

        /// <summary>The filled polygon, lit with the given normal, in the given colour.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPolygon(Point3DList points, Point3D normal, float[] color)
        {
            SetSurfaceColor(color);
            Gl.glNormal3d(normal.x, normal.y, normal.z);
            DrawPolygon(points);
        }

        /// <summary>A filled polygon lit through a normal at each corner, as smooth shading blends them.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawPolygon(Point3D[] points, Point3D[] normals, float[] color)
        {
            SetSurfaceColor(color);
            Gl.glBegin(Gl.GL_POLYGON);
            for (int i = 0; i < points.Length; i++)
            {
                Gl.glNormal3d(normals[i].x, normals[i].y, normals[i].z);
                Gl.glVertex3d(points[i].x, points[i].y, points[i].z);
            }
            Gl.glEnd();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillPolygon(Point3D[] points, float[] color)
        {
            SetSurfaceColor(color);
            DrawVertices(Gl.GL_POLYGON, points, points.Length);
        }

        /// <summary>Fills the boundary with the pattern SetHatchPattern chose, then turns it off.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawAreaFill(Point3DList boundary)
        {
            DrawVertices(Gl.GL_POLYGON, boundary._array, boundary.Count);
            Gl.glDisable(Gl.GL_POLYGON_STIPPLE);
        }

        private void DrawVertices(int mode, Point3D[] points, int count)
        {
            if (pickLines != null)
            {
                KeepForPick(mode, points, count);
                return;
            }
            Gl.glBegin(mode);
            for (int i = 0; i < count; i++)
                Gl.glVertex3d(points[i].x, points[i].y, points[i].z);
            Gl.glEnd();
        }

        private void DrawSegments(Point3D[] starts, Point3D[] ends, int count)
        {
            if (pickLines != null)
            {
                KeepSegmentsForPick(starts, ends, count);
                return;
            }
            Gl.glBegin(Gl.GL_LINES);
            for (int i = 0; i < count; i++)
            {
                Gl.glVertex3d(starts[i].x, starts[i].y, starts[i].z);
                Gl.glVertex3d(ends[i].x, ends[i].y, ends[i].z);
            }
            Gl.glEnd();
        }
    }
}
