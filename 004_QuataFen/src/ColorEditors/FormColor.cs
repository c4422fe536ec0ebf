/*
 * Lets the user choose a colour and reports it through selectedColorIndex and selectedRGBColor.
 * Picking a list row sets both properties to that palette entry. The RGB button replaces only the
 * RGB value, and IsTrueColor detects that by comparing it with the palette colour of the index.
 * Each row is owner-drawn as a swatch followed by its number. The constructor builds the controls
 * and then preselects index 7.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataFen.Objects;

namespace ColorEditors
{
    /// <summary>
    /// The full colour dialog of the colour editor: a palette index from the list, or a true colour
    /// from the system colour dialog. A true colour is one that is not the palette colour of the
    /// selected index.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class FormColor : Form
    {
        private sdDrawArea drawArea;
        private ListBox paletteList;
        private Button trueColorButton;
        private Button okButton;
        private Button cancelButton;

        public FormColor(sdDrawArea drawArea)
        {
            // Validation comes first, so without a licence from LicenseKeyProvider the constructor
            // throws before any control is built.
            LicenseManager.Validate(typeof(FormColor));
            this.drawArea = drawArea;
            InitializeComponent();
            // SelectColor needs paletteList, so it must follow InitializeComponent. Setting
            // SelectedIndex there also raises OnPaletteSelected, which writes the same values.
            SelectColor(7);
        }

        public int selectedColorIndex { get; set; }
        public Color selectedRGBColor { get; set; }

        /// <summary>
        /// The items are the integers 1 to 255, so list position p holds palette index p + 1;
        /// SelectColor, OnPaletteSelected and OnDrawPaletteItem all rely on this offset.
        /// </summary>
        private void InitializeComponent()
        {
            paletteList = new ListBox();
            trueColorButton = new Button();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            paletteList.Name = "paletteList";
            paletteList.Location = new Point(8, 8);
            paletteList.Size = new Size(160, 200);
            paletteList.DrawMode = DrawMode.OwnerDrawFixed;
            for (int index = 1; index < 256; index++)
            {
                paletteList.Items.Add(index);
            }
            paletteList.DrawItem += new DrawItemEventHandler(OnDrawPaletteItem);
            paletteList.SelectedIndexChanged += new EventHandler(OnPaletteSelected);
            trueColorButton.Name = "trueColorButton";
            trueColorButton.Location = new Point(176, 8);
            trueColorButton.Size = new Size(80, 23);
            trueColorButton.Text = "RGB...";
            trueColorButton.Click += new EventHandler(OnTrueColorClick);
            okButton.Name = "okButton";
            okButton.Location = new Point(176, 156);
            okButton.Size = new Size(80, 23);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Name = "cancelButton";
            cancelButton.Location = new Point(176, 185);
            cancelButton.Size = new Size(80, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(264, 216);
            Controls.Add(paletteList);
            Controls.Add(trueColorButton);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>Preselects a palette index; 0 and 256 (by-block, by-layer) select nothing.</summary>
        public void SelectColor(int index)
        {
            // Outside 1–255 the list selection is cleared, but the properties keep their previous
            // values, since OnPaletteSelected ignores index -1.
            if (index < 1 || index > 255)
            {
                paletteList.SelectedIndex = -1;
                return;
            }
            // For example, index 7 selects list position 6.
            paletteList.SelectedIndex = index - 1;
            selectedColorIndex = index;
            selectedRGBColor = PaletteColors.GetColor(index, drawArea);
        }

        public bool IsTrueColor()
        {
            // With no palette index there is no palette colour to compare, so the colour counts as
            // a true colour.
            if (selectedColorIndex < 1 || selectedColorIndex > 255)
            {
                return true;
            }
            // ToArgb compares only the colour components, not Color's name. A palette colour left
            // unchanged in the RGB dialog therefore still counts as a palette colour.
            return PaletteColors.GetColor(selectedColorIndex, drawArea).ToArgb() != selectedRGBColor.ToArgb();
        }

        private void OnPaletteSelected(object sender, EventArgs e)
        {
            // A cleared selection leaves the previous choice in place.
            if (paletteList.SelectedIndex < 0)
            {
                return;
            }
            selectedColorIndex = paletteList.SelectedIndex + 1;
            selectedRGBColor = PaletteColors.GetColor(selectedColorIndex, drawArea);
        }

        private void OnTrueColorClick(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.FullOpen = true;
                // The dialog opens on the current colour; Cancel leaves it unchanged.
                // selectedColorIndex is never touched here, which is how IsTrueColor notices the
                // new RGB value.
                dialog.Color = selectedRGBColor;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    selectedRGBColor = dialog.Color;
                }
            }
        }

        private void OnDrawPaletteItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can be raised with index -1, which has no item to draw.
            if (e.Index < 0)
            {
                return;
            }
            e.DrawBackground();
            // The swatch is a square two pixels shorter than the row, inset one pixel, with the
            // number drawn four pixels to its right.
            int size = e.Bounds.Height - 2;
            using (SolidBrush brush = new SolidBrush(PaletteColors.GetColor(e.Index + 1, drawArea)))
            {
                e.Graphics.FillRectangle(brush, e.Bounds.X + 1, e.Bounds.Y + 1, size, size);
            }
            e.Graphics.DrawRectangle(Pens.Black, e.Bounds.X + 1, e.Bounds.Y + 1, size, size);
            TextRenderer.DrawText(e.Graphics, (e.Index + 1).ToString(), e.Font, new Point(e.Bounds.X + size + 4, e.Bounds.Y), e.ForeColor);
            e.DrawFocusRectangle();
        }
    }
}
