/*
 * Lists the text style names of the draw area behind the edited ColorHolder as a property grid's
 * standard values, and checks the licence whenever a converter is built.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;

namespace TextStyleConverters
{
    /// <summary>
    /// 文字样式列表.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class TextStyleConverter : System.ComponentModel.TypeConverter
    {
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            QuataFen.Objects.sdDrawArea drawArea = null;
            // The names come only from a ColorHolder's draw area and keep the order of its
            // FontStyles list.
            if (context.Instance is ColorEditors.ColorHolder holder)
            {
                drawArea = holder.DrawArea;
            }
            int count = drawArea.TextStyles.FontStyles.Count;
            string[] strs = new string[count];
            for (int i = 0; i < count; i++)
            {
                QuataFen.Objects.sdTextStyle style = drawArea.TextStyles.FontStyles[i];
                strs[i] = style.Style;
            }
            return new TypeConverter.StandardValuesCollection(strs);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // True makes the grid offer these names as a dropdown, and since exclusivity is not
            // overridden, other text can still be typed.
            return true;
        }

        public TextStyleConverter()
        {
            // Validate throws a LicenseException when the provider grants no licence, so then no
            // converter is made.
            LicenseManager.Validate(typeof(TextStyleConverter));
            RuntimeSupport.Bootstrapper.JudgementCanRun();
        }
    }
}
