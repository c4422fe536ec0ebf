using System;
using System.Collections.Generic;
using QuataFen.sdGeometry;

namespace QuataFen.Objects.Solid
{
    /// <summary>A face laid flat in its own plane, for telling where points of that plane lie.</summary>
    public class sd3dFaceView2d
    {
        private readonly List<List<Point2D>> loops;
        private readonly double tolerance;

        /// <summary>The loops as points of the plane's frame, outer first.</summary>
        internal sd3dFaceView2d(List<List<Point2D>> loops, double tolerance)
        {
            this.loops = loops;
            this.tolerance = tolerance;
            isCheck = true;
        }

        public bool isCheck { get; set; }

        /// <summary>1 when the point lies inside the face, 0 on its outline, -1 outside; z is ignored.</summary>
        public int TestPoint(Point3D point)
        {
            Point3D p = new Point3D(point.x, point.y, 0);
            foreach (List<Point2D> loop in loops)
                for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
                    if (FaceSplitter.OnSegment(p, new Point3D(loop[j].x, loop[j].y, 0), new Point3D(loop[i].x, loop[i].y, 0), tolerance))
                        return 0;
            return FaceSplitter.Inside(new Point2D(point.x, point.y), loops) ? 1 : -1;
        }
    }
}
