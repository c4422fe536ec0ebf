/*
 * Holds a pen's width, colour and line type as plain mutable properties, set by a constructor that
 * checks a license first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuataFen.Objects
{
	#region StrokePen
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
	public class StrokePen
	{
		private Double FPenWidth;
		private System.Drawing.Color FPenColor;
		private sdLineType FPenType; 
		public Double PenWidth
		{   get { return FPenWidth;  }  set { FPenWidth = value;  }   }
		public Color PenColor
		{   get { return FPenColor;  }  set { FPenColor = value;  }   }
		public sdLineType PenType
		{   get { return FPenType;  }   set { FPenType = value; }   }
		public StrokePen(Double wid,Color c,sdLineType line)
		{
			// Validate throws a LicenseException when no valid license is granted, so no pen gets
			// built.
			LicenseManager.Validate(typeof(StrokePen));
			// Width is stored unchecked, so zero or negative values pass through.
			FPenWidth = wid; FPenColor = c; FPenType = line;
		}
	}
	#endregion
}
