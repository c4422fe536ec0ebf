/*
 * Keeps two Bounds2D rectangles that the pair owns. SetBounds copies values in from the caller's
 * objects without keeping references to them. CopyTo copies both back out into instances the
 * caller supplies, so arguments to either method must be non-null.
 */
using Geometry;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace Bounds
{
  [LicenseProvider(typeof (Common.LicenseKeyProvider))]
  internal class BoundsPair
  {
    internal Bounds2D First;
    internal Bounds2D Second;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public BoundsPair()
    {
      LicenseManager.Validate(typeof (BoundsPair));
      this.First = new Bounds2D();
      this.Second = new Bounds2D();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBounds(Bounds2D first, Bounds2D second)
    {
      this.First.CopyFrom(first);
      this.Second.CopyFrom(second);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CopyTo(Bounds2D first, Bounds2D second)
    {
      first.CopyFrom(this.First);
      second.CopyFrom(this.Second);
    }
  }
}
