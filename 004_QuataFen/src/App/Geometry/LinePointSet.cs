/*
 * Holds a line built from two endpoints plus an initially empty point list, with a component
 * license check that runs before anything is created.
 */
using System.ComponentModel;
using Tao.OpenGl;
using QuataFen.sdGeometry;

namespace App.Geometry
{
	[LicenseProvider(typeof(Common.LicenseKeyProvider))]
	internal class LinePointSet  
	{
		public Point3DList Points;
		Line3D line;

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LinePointSet(Point3D start, Point3D end) 
		{
			// Validate throws if the license provider grants no license, so construction stops
			// before either field is set.
			LicenseManager.Validate(typeof(LinePointSet));

			Points = new Point3DList();
			line = new Line3D(start, end);
		}

		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void VisitPoints() 
		{
			for ( int i = 0; i < Points.Count; i++ ) 
			{
			}
		}
	}
}
