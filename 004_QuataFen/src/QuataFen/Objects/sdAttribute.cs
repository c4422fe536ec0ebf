using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuataFen.Objects
{
    /// <summary>The text of a block attribute, drawn with the insert it belongs to.</summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdAttribute : sdText
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sdAttribute()
        {
            LicenseManager.Validate(typeof(sdAttribute));
        }

        /// <summary>Draws the glyph outlines under the placement the caller has pushed.</summary>
        public void DrawAttribute(sdRender render)
        {
            DrawWireObj(render);
        }
    }
}
