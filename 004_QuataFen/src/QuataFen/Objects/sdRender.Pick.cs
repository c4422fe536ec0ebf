using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QuataFen.sdGeometry;
using Tao.OpenGl;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        /// <summary>
        /// Set while a pick pass runs: what is drawn then is kept here instead of drawn, in window
        /// pixels (x right, y down). pickLines gets every line strip, loop (closed) and point,
        /// pickFills the outline of every filled area.
        /// </summary>
        internal List<Point2D[]> pickLines, pickFills;

        /// <summary>
        /// What the entity draws for picking, in window pixels through the view GL holds now; the
        /// screen is left as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawForPick(sdBase entity, List<Point2D[]> lines, List<Point2D[]> fills)
        {
            pickLines = lines;
            pickFills = fills;
            try
            {
                entity.DrawForSelect(this);
            }
            finally
            {
                pickLines = pickFills = null;
            }
        }

        /// <summary>Keeps a primitive of the GL mode for the pick pass.</summary>
        private void KeepForPick(int mode, Point3D[] points, int count)
        {
            switch (mode)
            {
                case Gl.GL_POINTS:
                    for (int i = 0; i < count; i++)
                        pickLines.Add(PickPixels(points, i, 1, false));
                    break;
                case Gl.GL_LINES:
                    for (int i = 0; i + 1 < count; i += 2)
                        pickLines.Add(PickPixels(points, i, 2, false));
                    break;
                case Gl.GL_LINE_STRIP:
                    pickLines.Add(PickPixels(points, 0, count, false));
                    break;
                case Gl.GL_LINE_LOOP:
                    pickLines.Add(PickPixels(points, 0, count, true));
                    break;
                default:
                    Point2D[] outline = PickPixels(points, 0, count, true);
                    pickLines.Add(outline);
                    pickFills.Add(outline);
                    break;
            }
        }

        private void KeepSegmentsForPick(Point3D[] starts, Point3D[] ends, int count)
        {
            for (int i = 0; i < count; i++)
                pickLines.Add(PickPixels(new Point3D[] { starts[i], ends[i] }, 0, 2, false));
        }

        /// <summary>The window pixels of count points from first; a closed run ends at its first point again.</summary>
        private Point2D[] PickPixels(Point3D[] points, int first, int count, bool closed)
        {
            ReadMatrices();
            double[] clip = Multiply(projectionMatrix, modelMatrix);
            Point2D[] pixels = new Point2D[closed && count > 1 ? count + 1 : count];
            for (int i = 0; i < count; i++)
                pixels[i] = new Point2D(Project(clip, viewportRect, points[first + i]));
            if (pixels.Length > count)
                pixels[count] = pixels[0];
            return pixels;
        }

        /// <summary>The outline of the rectangle between two window pixels, over the view.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawPickWindow(Point2D corner, Point2D opposite)
        {
            DrawInPixels(PixelRectangle(corner, opposite), true);
        }

        /// <summary>The corners of the rectangle between two window pixels.</summary>
        internal static Point3DList PixelRectangle(Point2D corner, Point2D opposite)
        {
            Point3DList outline = new Point3DList();
            outline.Add(new Point3D(corner.x, corner.y, 0));
            outline.Add(new Point3D(opposite.x, corner.y, 0));
            outline.Add(new Point3D(opposite.x, opposite.y, 0));
            outline.Add(new Point3D(corner.x, opposite.y, 0));
            return outline;
        }

        /// <summary>Draws in window pixels, y down, over the view.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawInPixels(Point3DList points, bool closed)
        {
            int[] viewport = new int[4];
            Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            Gl.glOrtho(0, viewport[2], viewport[3], 0, -1, 1);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            DrawPolyline(points, closed);
            Gl.glPopMatrix();
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glPopMatrix();
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
        }

        /// <summary>Lines drawn until EndHighlight are dashed, as selected entities show.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void BeginHighlight()
        {
            Gl.glLineStipple(1, 0x0F0F);
            Gl.glEnable(Gl.GL_LINE_STIPPLE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EndHighlight()
        {
            Gl.glDisable(Gl.GL_LINE_STIPPLE);
        }
    }
}
