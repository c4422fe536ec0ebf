/*
 * Shared static point arrays: five origin points, and the three unit axis vectors followed by an
 * origin at index 3.
 */
namespace PointDefaults
{
#region Usings

	using System.ComponentModel;
	using System.Windows.Forms;

	using QuataFen.Objects;
	using QuataFen.sdGeometry;
	using Common;

#endregion

	[LicenseProvider(typeof(LicenseKeyProvider))]
	class DefaultPoints
	{
		#region MEMBERS

		internal static Point3D[] ZeroPoints = new Point3D[5];
		internal static Point3D[] BasisVectors = new Point3D[4];

		/// <summary>
		/// Until this runs every slot holds null; each call replaces all nine entries with new
		/// objects.
		/// </summary>
		internal static void InitializePoints()
		{
			for (int i = 0; i < 5; i++)
			{
				ZeroPoints[i] = new Point3D(0, 0, 0);
			}

			BasisVectors[0] = new Point3D(1, 0, 0);
			BasisVectors[1] = new Point3D(0, 1, 0);
			BasisVectors[2] = new Point3D(0, 0, 1);
			BasisVectors[3] = new Point3D(0, 0, 0);
		}
		#endregion

		#region FUNC
		/// <summary>
		/// 类的构造函数.
		/// </summary>
		public DefaultPoints()
		{
            System.ComponentModel.LicenseManager.Validate( typeof(DefaultPoints));
		}
		#endregion
	}
}
