/*
 * Draws a list of color swatches. Each owner-drawn item shows a square filled from a color array,
 * with the item's text to its right, and index 8 gets a split black-and-white square instead. Only
 * the constructor that takes the colors hooks the draw and measure handlers. The two style methods
 * read the control's extended style with one window message, OR in flags and write the result back
 * with another.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Common;

namespace ColorSwatchControls
{
	[LicenseProvider(typeof(LicenseKeyProvider))]
	internal partial class ColorSwatchListBox : ListBox
	{
		/// <summary>
		/// Indexed by item position, so it needs an entry for every drawn index except 8.
		/// </summary>
		private Color[] colors;

		/// <summary>
		/// Holds the last style value written back by AddDefaultStyles or AddStyle.
		/// </summary>
		private ListViewExtendedStyles extendedStyle;

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddDefaultStyles()
		{
			// Starts from the style the window currently has, so flags set elsewhere are kept
			// rather than overwritten; reading Handle creates the window if it does not exist yet.
			extendedStyle = (ListViewExtendedStyles)SendMessage(base.Handle, 4151, 0, 0);
			extendedStyle |= ListViewExtendedStyles.BorderSelect | ListViewExtendedStyles.DoubleBuffer;
			SendMessage(base.Handle, 4150, 0, (int)extendedStyle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddStyle(ListViewExtendedStyles style)
		{
			extendedStyle = (ListViewExtendedStyles)SendMessage(base.Handle, 4151, 0, 0);
			extendedStyle |= style;
			SendMessage(base.Handle, 4150, 0, (int)extendedStyle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ColorSwatchListBox()
		{
			LicenseManager.Validate(typeof(ColorSwatchListBox));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ColorSwatchListBox(Color[] swatchColors)
		{
			LicenseManager.Validate(typeof(ColorSwatchListBox));
			DrawItem += OnDrawSwatchItem;
			MeasureItem += OnMeasureSwatchItem;
			DrawMode = DrawMode.OwnerDrawFixed;
			colors = swatchColors;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDrawSwatchItem(object sender, DrawItemEventArgs e)
		{
			try
			{
				Point[] array = new Point[3];
				e.DrawBackground();
				e.DrawFocusRectangle();
				// The swatch side is two pixels less than the item height: a 20-pixel row gives an
				// 18-pixel square, with the text starting at x plus 20.
				int num = e.Bounds.Height - 2;
				int x = e.Bounds.X;
				int y = e.Bounds.Y;
				// Index 8 draws a black triangle over the top-left half and a white one over the
				// bottom-right half instead of reading the color array.
				if (e.Index == 8)
				{
					e.Graphics.DrawRectangle(Pens.Black, e.Bounds.X, e.Bounds.Y, num, num);
					array[0] = new Point(e.Bounds.Left, e.Bounds.Top);
					array[1] = new Point(e.Bounds.Left + num, e.Bounds.Top);
					array[2] = new Point(e.Bounds.Left, e.Bounds.Bottom);
					e.Graphics.FillPolygon(Brushes.Black, array);
					array[0] = new Point(e.Bounds.Left, e.Bounds.Bottom);
					array[1] = new Point(e.Bounds.Left + num, e.Bounds.Bottom);
					array[2] = new Point(e.Bounds.Left + num, e.Bounds.Top);
					e.Graphics.FillPolygon(Brushes.White, array);
				}
				else
				{
					e.Graphics.DrawRectangle(Pens.Black, e.Bounds.X, e.Bounds.Y, num, num);
					using (SolidBrush brush = new SolidBrush(colors[e.Index]))
					{
						e.Graphics.FillRectangle(brush, e.Bounds.X, e.Bounds.Y, num, num);
					}
				}
				using (Font font = new Font("", 8f))
				{
					e.Graphics.DrawString(Items[e.Index].ToString(), font, Brushes.Black, x + num + 2, y);
				}
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMeasureSwatchItem(object sender, MeasureItemEventArgs e)
		{
			e.ItemHeight = 122;
		}
	}
}
