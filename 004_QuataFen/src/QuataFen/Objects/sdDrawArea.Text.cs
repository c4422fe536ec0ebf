using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>A line of text in the active text style, its baseline starting at point.</summary>
        public sdText AddText(string text, Point3D point, double height)
        {
            sdText entity = new sdText(text, point, height, 0);
            entity.FontType = currentTextStyle;
            AddObject(entity);
            return entity;
        }

        /// <summary>
        /// A text of several lines with formatting codes, in the active text style, hanging from
        /// point at its top left corner.
        /// </summary>
        public sdMText AddMText(string text, Point3D point, double height)
        {
            sdMText entity = new sdMText(text, point, height);
            entity.FontType = currentTextStyle;
            AddObject(entity);
            return entity;
        }
    }
}
