/*
 * Measures wall-clock time between two calls using static fields shared by all callers.
 * GetBeginTime stamps start, GetEndTime stamps end, and DisplayTime prints the gap in seconds.
 */
using System;
using System.ComponentModel;

namespace QuataFen.Objects {
	[LicenseProvider(typeof(global::Common.LicenseKeyProvider))]
	public class TimeGetTime {
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static  void GetBeginTime() {
			start=DateTime.Now;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static  void GetEndTime() {
			end=DateTime.Now;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static  void DisplayTime(string str) {
			// Reads whatever the fields hold, so calling GetBeginTime after the last GetEndTime
			// gives a negative span. 1500 ms prints as 1.5 after the label, in the current
			// culture's format.
			TimeSpan elapsed=end-start;
			double seconds=elapsed.TotalMilliseconds/1000.0;
			Console.WriteLine(str+seconds.ToString());
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TimeGetTime() : base() { LicenseManager.Validate(typeof (TimeGetTime));
 global::RuntimeSupport.Bootstrapper.YmHxBIozQysQa(); }
		
		static TimeGetTime() {
			global::RuntimeSupport.Bootstrapper.YmHxBIozQysQa();
			start = DateTime.Now;
			end = DateTime.Now;
		}
		public static DateTime start;
		public static DateTime end;
	}
}
