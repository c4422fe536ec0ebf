/*
 * Stores a viewport offset and size as public fields alongside an sdViewport. Render hands that
 * sdViewport to the given renderer's SetupView and does not read the offset or size fields.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuataFen.Objects;

namespace Rendering
{
  [LicenseProvider(typeof (Common.LicenseKeyProvider))]
  internal class ViewportRenderer
  {
    public int ViewportOffsetX;
    public int ViewportOffsetY;
    public int ViewportWidth;
    public int ViewportHeight;
    private sdViewport viewport;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ViewportRenderer()
    {
      LicenseManager.Validate(typeof (ViewportRenderer));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Render(sdRender renderer)
    {
      renderer.SetupView(this.viewport);
    }
  }
}
