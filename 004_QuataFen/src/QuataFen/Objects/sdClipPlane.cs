/*
 * Pairs a plane, set from four coefficients or from three points, with an enable flag and a clip
 * index. Render hands the plane's A, B, C, D and the index to the renderer, but only while the
 * plane is enabled. The default constructor builds the plane from three coincident origin points
 * and leaves it disabled. ClearPlane drops the plane; the owning collection calls it when
 * releasing its planes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Resources;
using Microsoft.Win32; 
using Common;

namespace QuataFen.Objects
{
	[Serializable]
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	public class sdClipPlane
	{
		internal QuataFen.sdGeometry.sdPlane Plane
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return plane;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				plane = value;
			}
		}
		
		private QuataFen.sdGeometry.sdPlane plane;
		
		private bool enable;
		/// <summary>
		/// Defaults to false, so a new plane has no effect until enabled.
		/// </summary>
		public bool Enable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return enable;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				enable = value;
			}
		}
		
		/// <summary>
		/// Clip slot on the renderer; sdClipPlanes sets it to the renderer's first slot plus the
		/// plane's position.
		/// </summary>
		internal int Index
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return index;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				index = value;
			}
		}
		
		private int index;
		
		#region 构造函数
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sdClipPlane(double A,double B,double C,double D)
		{
			LicenseManager.Validate(typeof(QuataFen.Objects.sdClipPlane));
			RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
			plane = new QuataFen.sdGeometry.sdPlane();
			plane.A = A;
			plane.B = B;
			plane.C = C;
			plane.D = D;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sdClipPlane(QuataFen.sdGeometry.Point3D v0,QuataFen.sdGeometry.Point3D v1,QuataFen.sdGeometry.Point3D v2)
		{
			LicenseManager.Validate(typeof(QuataFen.Objects.sdClipPlane));
			RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
			plane = new QuataFen.sdGeometry.sdPlane();
			plane.Set(v0,v1,v2);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sdClipPlane()
		{
			LicenseManager.Validate(typeof(QuataFen.Objects.sdClipPlane));
			RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
			plane = new QuataFen.sdGeometry.sdPlane();
			plane.Set(new QuataFen.sdGeometry.Point3D(0,0,0),
							new QuataFen.sdGeometry.Point3D(0,0,0),new QuataFen.sdGeometry.Point3D(0,0,0));
		}
		#endregion
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ClearPlane()
		{
			plane = null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Render(sdRender render)
		{
			// A disabled plane issues no call at all.
			if(enable)
			{
				render.EnableClippingPlane(plane.A,plane.B,plane.C,plane.D,index);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlane(QuataFen.sdGeometry.Point3D v0,QuataFen.sdGeometry.Point3D v1,QuataFen.sdGeometry.Point3D v2)
		{
			plane.Set(v0,v1,v2);
		}
	}
}
