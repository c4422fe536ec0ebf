/*
 * Holds an axis-aligned rectangle as four public edges, all starting at zero, with helpers to
 * copy, shift and measure it. Nothing keeps Min below Max, so Width or Height go negative when
 * edges are swapped. Center averages the edges: (0, 0) to (4, 2) gives (2, 1). CopyFrom returns
 * this so that calls can be chained.
 */
using Common;
using QuataFen.sdGeometry;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace Geometry
{
  [LicenseProvider(typeof (LicenseKeyProvider))]
  internal class Bounds2D
  {
    public double MinX;
    public double MinY;
    public double MaxX;
    public double MaxY;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bounds2D()
    {
      LicenseManager.Validate(typeof (Bounds2D));
      this.MinX = this.MinY = this.MaxX = this.MaxY = 0.0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bounds2D CopyFrom(Bounds2D other)
    {
      this.MinX = other.MinX;
      this.MinY = other.MinY;
      this.MaxX = other.MaxX;
      this.MaxY = other.MaxY;
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public Point2D Center()
    {
      return new Point2D((this.MinX + this.MaxX) / 2.0, (this.MinY + this.MaxY) / 2.0);
    }

    /// <summary>
    /// Moves both edges on each axis by the same amount, so Width and Height are unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Translate(Point2D offset)
    {
      this.MinX += offset.x;
      this.MaxX += offset.x;
      this.MinY += offset.y;
      this.MaxY += offset.y;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double Width()
    {
      return this.MaxX - this.MinX;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double Height()
    {
      return this.MaxY - this.MinY;
    }
  }
}
