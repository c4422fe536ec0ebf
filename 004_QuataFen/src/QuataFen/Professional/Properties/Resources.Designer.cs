using Common;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace QuataFen.Professional.Properties
{
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
  [DebuggerNonUserCode]
  [LicenseProvider(typeof (LicenseKeyProvider))]
  internal class Resources
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal Resources()
    {
      LicenseManager.Validate(typeof (Resources));
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (object.ReferenceEquals(Resources.resourceMan, null))
        {
          ResourceManager resourceManager = new ResourceManager("QuataFen.Professional.Properties.Resources", typeof (Resources).Assembly);
          Resources.resourceMan = resourceManager;
        }
        return Resources.resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return Resources.resourceCulture;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        Resources.resourceCulture = value;
      }
    }

    internal static Icon Break
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        object @object = Resources.ResourceManager.GetObject("Break", Resources.resourceCulture);
        return (Icon) @object;
      }
    }
  }
}
