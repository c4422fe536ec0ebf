/*
 * Holds four integer indices as a value type and formats them as text using a format string taken
 * from the string table.
 */
using System.Windows.Forms;
using QuataFen;
using QuataFen.Objects;
using QuataFen.sdGeometry;
using Tao.OpenGl;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DimensionArrowIndex
{
	#region Struct ArrowIndexSet
	internal struct ArrowIndexSet
	{
		//Variables ====================
		public int First;
		public int Second;
		public int Third;
		public int Fourth;
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrowIndexSet(int first, int second, int third, int fourth)
		{
			// Runs on each explicit construction; default(ArrowIndexSet) skips it and leaves all
			// four indices at 0.
			LicenseManager.Validate(typeof(ArrowIndexSet));
			RuntimeSupport.Bootstrapper.Initialize();
			First = first;
			Second = second;
			Third = third;
			Fourth = fourth;
		}
	
		//M E T H O D S ====================
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// The fields fill the format's placeholders in the order First, Second, Third, Fourth.
			return string.Format(StringTable.StringTable.Get(71544), First, Second, Third, Fourth);
		}
	}
	#endregion Struct ArrowIndexSet
}
