/*
 * Keeps one clip plane for each clipping slot the renderer reports, all created in the
 * constructor. Each plane's Index is the renderer's first slot plus its list position; with first
 * slot 5 and a maximum of 6, the indices run 5 to 10. Callers fetch a plane with GetClipPlane and
 * set its geometry and Enable flag. RenderPlanes then passes every enabled plane to the renderer,
 * and ReleasePlanes clears the planes and drops the list and the renderer.
 */
using System;
using System.Collections;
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
	public class sdClipPlanes
	{
		/// <summary>
		/// Holds sdClipPlane items in index order.
		/// </summary>
		private ArrayList planes;

		private sdRender render;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal sdClipPlanes(sdRender render)
		{
			LicenseManager.Validate(typeof(QuataFen.Objects.sdClipPlanes));
			RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
			planes = new ArrayList();
			this.render = render;

			int firstIndex = render.GetFirstClipPlane();
			// The count comes from the renderer, so the list size matches its maximum number of
			// clip planes.
			for(int i = 0;i < GetClipPlaneNumber();i ++)
			{
				sdClipPlane plane = new sdClipPlane();
				plane.Index = firstIndex + i;
				planes.Add(plane);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private sdClipPlane CreateClipPlane(double A,double B,double C,double D)
		{
			// Returns null when the list already holds the renderer's maximum number of planes.
			if(!CanAddPlane()) return null;
			sdClipPlane cp = new sdClipPlane(A,B,C,D);

			return cp;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private sdClipPlane CreateClipPlane(QuataFen.sdGeometry.Point3D a,QuataFen.sdGeometry.Point3D b,QuataFen.sdGeometry.Point3D c)
		{
			if(!CanAddPlane()) return null;
			sdClipPlane cp = new sdClipPlane(a,b,c);
			return cp;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanAddPlane()
		{
			if(planes.Count >= render.GetMaxClipPlanes()) return false;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RenderPlanes(sdRender render)
		{
			//重新在OpenGL中生成当前剖切平面组中的剖切平面。
			for(int i = 0;i < planes.Count;i ++)
			{
				sdClipPlane plane = planes[i] as sdClipPlane;
				plane.Render(render);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Refresh()
		{
		}
		/// <summary>
		/// GetClipPlaneNumber的方法说明
		/// </summary>
		/// <returns>
		/// 返回值表示最大剖切平面数量。
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetClipPlaneNumber()
		{
			return render.GetMaxClipPlanes();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sdClipPlane GetClipPlane(int Index)
		{
			// Out-of-range indices give null instead of an exception.
			if(Index < 0 || Index >= render.GetMaxClipPlanes()) return null;
			return planes[Index] as sdClipPlane;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ReleasePlanes()
		{
			// Each plane's geometry is dropped before the list itself is cleared and released.
			for(int i = 0;i < planes.Count;i ++)
			{
				sdClipPlane cp = planes[i] as sdClipPlane;
				cp.ClearPlane();
				cp = null;
			}
			planes.Clear();
			planes = null;
			render = null;
		}
	}
}
