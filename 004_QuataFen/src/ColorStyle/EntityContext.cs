/*
 * Stores a packed RGB value, -1 meaning unset, and copies it into an entity's line color when set.
 */
using QuataFen.Objects;

namespace ColorStyle
{
    class EntityContext
    {
        public int ColorIndex;
        public void ApplyColor(QuataFen.Objects.sdBase entity)
        {
            if (ColorIndex != -1)
            {
                // Example: 0x00FF8000 yields r=255, g=128, b=0.
                byte r = (byte)((ColorIndex >> 16) & 0xff);
                byte g = (byte)((ColorIndex >> 8) & 0xff);
                byte b = (byte)((ColorIndex) & 0xff);
                entity.LineColor.FromRGB(r, g, b);
            }
        }
        public EntityContext()
        {
            ColorIndex = -1; //默认-1 失效，若查到，则设置
        }
    }
}
