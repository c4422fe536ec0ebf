using System;
using System.Collections.Generic;
using QuataFen.Objects.Constants;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public class sdViewport
    {
        /// <summary>
        /// A new view looks down on the XY plane (top view, orthographic) over a 200 by 200
        /// window around the origin.
        /// </summary>
        public sdViewport()
        {
            mat = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
            Projection = ProjType.Orthographic;
            View = ViewMode.TOP;
            xMax = 100;
            yMax = 100;
            nearplane = 1;
            farplane = 100000;
            eyeDist = 1000;
            lr = new T_sdViewport_lr();
        }

        public double eyeDist { get; set; }
        public double farplane { get; set; }
        public void GetMaxMinWin(ref Point3D a0, ref Point3D a1) { throw new NotImplementedException(); }
        public double[] GetOffsetMatrix() { throw new NotImplementedException(); }
        public int gU8tV0oIC8 { get; set; }
        public int GVltBYPi0I { get; set; }
        public int j0stf18fRo { get; set; }
        public T_sdViewport_lr lr { get; set; }
        public int lz { get; set; }
        public int M2Ctn9loOi { get; set; }
        public int ma { get; set; }
        public double[] mat { get; set; }
        public int mb { get; set; }
        public double nearplane { get; set; }
        public ProjType Projection { get; set; }
        public int WiMt7W2lgr { get; set; }
        public void ZoomWindow(Point2D a0, Point2D a1) { throw new NotImplementedException(); }
        public bool EnableMagnifierView { get; set; }
        public bool Fly { get; set; }
        public Point3D GetCenterPoint(List<sdBase> a0) { throw new NotImplementedException(); }
        public void MultiMatrixView(double[] a0) { throw new NotImplementedException(); }
        public void NyaUrwHVj(bool a0) { throw new NotImplementedException(); }
        public void SetMagnifierPos(Point2D a0) { throw new NotImplementedException(); }
        public void SetMagnifierScale(Point2D a0, float a1, int a2) { throw new NotImplementedException(); }
        public bool SnapGrid { get; set; }
        public ViewMode View { get; set; }
        public double xMax { get; set; }
        public double yMax { get; set; }
    }
}
