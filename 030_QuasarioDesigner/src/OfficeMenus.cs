using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Quasario.Designer
{
	/// <summary>
	/// Draws a form's drop-down menu items in the Office style, with the picture given by
	/// AddPicture (an index into ImageList) in a column left of the text. Start hooks the items
	/// the form's menu holds at the time, so it is run again after the menus change.
	/// </summary>
	public class OfficeMenus
	{
		private const int ImageColumnWidth = 24;
		private const int ItemHeight = 22;
		private const int SeparatorHeight = 8;

		private ImageList m_imageList;
		private Hashtable m_pictures = new Hashtable();
		/// <summary>
		/// This records every item already hooked, so running Start again does not attach the draw
		/// handlers twice. It keeps each item referenced for the life of this object.
		/// </summary>
		private Hashtable m_hooked = new Hashtable();
		private Font m_font = SystemInformation.MenuFont;

		public ImageList ImageList
		{
			get { return m_imageList; }
			set { m_imageList = value; }
		}

		public void AddPicture(MenuItem item, int index)
		{
			m_pictures[item] = index;
		}

		public void Start(Form form)
		{
			if (form.Menu != null)
			{
				// The top-level bar items are not hooked. Only the drop-down items under them are
				// owner-drawn.
				foreach (MenuItem top in form.Menu.MenuItems)
					HookItems(top.MenuItems);
			}
		}

		private void HookItems(Menu.MenuItemCollection items)
		{
			foreach (MenuItem item in items)
			{
				if (!m_hooked.ContainsKey(item))
				{
					m_hooked[item] = item;
					item.OwnerDraw = true;
					item.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
					item.DrawItem += new DrawItemEventHandler(OnDrawItem);
				}
				// Items already hooked are still descended into, so children added to them since
				// the last Start get hooked too.
				HookItems(item.MenuItems);
			}
		}

		private static string ShortcutText(MenuItem item)
		{
			if (item.Shortcut == Shortcut.None || !item.ShowShortcut)
				return "";
			// Digit keys read "Ctrl+1", not "Ctrl+D1".
			return Regex.Replace(TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut), @"\+D(\d)$", "+$1");
		}

		private void OnMeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// A menu item whose text is "-" is a separator.
			if (item.Text == "-")
			{
				e.ItemHeight = SeparatorHeight;
				e.ItemWidth = ImageColumnWidth;
				return;
			}
			Size text = TextRenderer.MeasureText(item.Text, m_font);
			Size shortcut = TextRenderer.MeasureText(ShortcutText(item), m_font);
			e.ItemHeight = ItemHeight;
			// The width is the picture column (24) plus a gap (8), the text, another gap (24) and
			// the shortcut. For example, 60 px of text and a 40 px shortcut give 156.
			e.ItemWidth = ImageColumnWidth + 8 + text.Width + 24 + shortcut.Width;
		}

		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			Graphics g = e.Graphics;
			Rectangle bounds = e.Bounds;
			// Disabled items never draw as highlighted.
			bool selected = (e.State & DrawItemState.Selected) != 0 && item.Enabled;

			g.FillRectangle(SystemBrushes.Menu, bounds);
			g.FillRectangle(SystemBrushes.Control, bounds.Left, bounds.Top, ImageColumnWidth, bounds.Height);
			if (item.Text == "-")
			{
				int y = bounds.Top + bounds.Height / 2;
				g.DrawLine(SystemPens.ControlDark, bounds.Left + ImageColumnWidth + 4, y, bounds.Right, y);
				return;
			}
			if (selected)
			{
				Rectangle r = new Rectangle(bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3);
				g.FillRectangle(SystemBrushes.Highlight, r);
			}

			object index = m_pictures[item];
			// The index is stored boxed. With no picture, no ImageList or an index out of range,
			// no image is drawn, and the checkmark shows only in that case.
			if (index != null && m_imageList != null && (int)index < m_imageList.Images.Count)
			{
				Image image = m_imageList.Images[(int)index];
				int x = bounds.Left + (ImageColumnWidth - image.Width) / 2;
				int y = bounds.Top + (bounds.Height - image.Height) / 2;
				if (item.Enabled)
					g.DrawImage(image, x, y);
				else
					ControlPaint.DrawImageDisabled(g, image, x, y, SystemColors.Menu);
			}
			else if (item.Checked)
			{
				ControlPaint.DrawMenuGlyph(g, new Rectangle(bounds.Left + 4, bounds.Top + 3, 16, 16), MenuGlyph.Checkmark);
			}

			Color color = !item.Enabled ? SystemColors.GrayText : (selected ? SystemColors.HighlightText : SystemColors.MenuText);
			// The text starts 8 px past the picture column and stops 8 px short of the right edge.
			// The shortcut is drawn right-aligned in the same rectangle.
			Rectangle textBounds = new Rectangle(bounds.Left + ImageColumnWidth + 8, bounds.Top, bounds.Width - ImageColumnWidth - 16, bounds.Height);
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
			TextRenderer.DrawText(g, item.Text, m_font, textBounds, color, flags);
			TextRenderer.DrawText(g, ShortcutText(item), m_font, textBounds, color, flags | TextFormatFlags.Right);
		}
	}
}
