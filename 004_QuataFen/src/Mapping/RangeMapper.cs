/*
 * Maps 2D points from a source rectangle into a target rectangle with one uniform scale, flipping
 * the Y axis and centring the source in the target. SetSourceRange and SetTargetRange store
 * corners as min and max and at once recompute the scales and offsets. MapX and MapY apply the
 * mapping, and UnmapX and UnmapY invert it. The constructor maps the square -1..1 onto itself, so
 * by default MapY simply negates.
 */
using Common;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace Mapping
{
  [LicenseProvider(typeof (LicenseKeyProvider))]
  internal class RangeMapper
  {
    public double Epsilon;
    private double scaleX;
    private double offsetX;
    private double scaleY;
    private double offsetY;
    private double[] source;
    private double[] target;

    /// <summary>
    /// A span no wider than Epsilon returns 1.0 instead of dividing by a value near zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private double ComputeScale(double sourceMin, double sourceMax, double targetMin, double targetMax)
    {
      double span = sourceMax - sourceMin;
      if (!(Math.Abs(span) > this.Epsilon))
        return 1.0;
      return (targetMax - targetMin) / span;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateTransform()
    {
      this.scaleX = this.ComputeScale(this.source[0], this.source[2], this.target[0], this.target[2]);
      // The target Y bounds are passed swapped, making scaleY negative so that a larger source Y
      // maps to a smaller target Y.
      this.scaleY = this.ComputeScale(this.source[1], this.source[3], this.target[3], this.target[1]);
      // The smaller magnitude, rounded to float precision, is used for both axes so the aspect
      // ratio is kept; each axis then gets back its own sign. Source (0,0)-(10,5) to target
      // (0,0)-(100,100) gives 10 and -20, so scaleX = 10 and scaleY = -10.
      double scale = (double)(float)Math.Min(Math.Abs(this.scaleX), Math.Abs(this.scaleY));
      this.scaleX = this.scaleX > 0.0 ? scale : -scale;
      this.scaleY = this.scaleY > 0.0 ? scale : -scale;
      // The offsets put the source centre on the target centre. In that example offsetX = (100 -
      // 10·10)/2 = 0 and offsetY = (100 + 5·10)/2 = 75, so MapY(0) = 75 and MapY(5) = 25.
      this.offsetX = (this.target[0] + this.target[2] - (this.source[0] + this.source[2]) * this.scaleX) * 0.5;
      this.offsetY = (this.target[1] + this.target[3] - (this.source[1] + this.source[3]) * this.scaleY) * 0.5;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RangeMapper()
    {
      LicenseManager.Validate(typeof (RangeMapper));
      this.Epsilon = 1.1920928955078125E-07;
      this.source = new double[4];
      this.target = new double[4];
      this.source[0] = this.source[1] = -1.0;
      this.source[2] = this.source[3] = 1.0;
      this.target[0] = this.target[1] = -1.0;
      this.target[2] = this.target[3] = 1.0;
      this.UpdateTransform();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSourceRange(double x1, double y1, double x2, double y2)
    {
      this.source[0] = Math.Min(x1, x2);
      this.source[1] = Math.Min(y1, y2);
      this.source[2] = Math.Max(x1, x2);
      this.source[3] = Math.Max(y1, y2);
      this.UpdateTransform();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTargetRange(double x1, double y1, double x2, double y2)
    {
      this.target[0] = Math.Min(x1, x2);
      this.target[1] = Math.Min(y1, y2);
      this.target[2] = Math.Max(x1, x2);
      this.target[3] = Math.Max(y1, y2);
      this.UpdateTransform();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double MapX(double x)
    {
      return this.scaleX * x + this.offsetX;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double MapY(double y)
    {
      return this.scaleY * y + this.offsetY;
    }

    /// <summary>
    /// If the target has zero width or height, the shared scale is 0 and both Unmap methods divide
    /// by zero, giving infinity or NaN.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double UnmapX(double x)
    {
      return (x - this.offsetX) / this.scaleX;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double UnmapY(double y)
    {
      return (y - this.offsetY) / this.scaleY;
    }
  }
}
