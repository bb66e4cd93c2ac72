using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// A ListView that can shade every other row and draw the selection in its own colours. It
	/// draws the rows itself only while one of the two is on.
	/// </summary>
	public class ListViewEx : ListView
	{
		private bool m_alternateRows;
		private bool m_customHighlight;
		private Color m_highlightColor = SystemColors.Highlight;
		private Color m_highlightTextColor = SystemColors.HighlightText;

		public bool AlternateRows
		{
			get { return m_alternateRows; }
			// OwnerDraw stays on only while at least one of the two options is on. With both off,
			// the native control draws the rows.
			set { m_alternateRows = value; OwnerDraw = m_alternateRows || m_customHighlight; Invalidate(); }
		}

		public bool CustomHighlight
		{
			get { return m_customHighlight; }
			set { m_customHighlight = value; OwnerDraw = m_alternateRows || m_customHighlight; Invalidate(); }
		}

		public Color HighlightColor
		{
			get { return m_highlightColor; }
			set { m_highlightColor = value; Invalidate(); }
		}

		public Color HighlightTextColor
		{
			get { return m_highlightTextColor; }
			set { m_highlightTextColor = value; Invalidate(); }
		}

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			// Column headers are always drawn the default way.
			e.DrawDefault = true;
		}

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			// In Details view the cells are drawn by OnDrawSubItem.
			e.DrawDefault = (View != View.Details);
		}

		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			Color back = e.Item.BackColor;
			Color fore = e.Item.ForeColor;
			if (e.Item.Selected)
			{
				// Selection takes precedence over row shading. Without CustomHighlight the system
				// highlight colours are used.
				back = m_customHighlight ? m_highlightColor : SystemColors.Highlight;
				fore = m_customHighlight ? m_highlightTextColor : SystemColors.HighlightText;
			}
			else if (m_alternateRows && e.ItemIndex % 2 == 1)
			{
				back = Scheme.PaneLightColor;
			}

			using (SolidBrush brush = new SolidBrush(back))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
			Rectangle text = e.Bounds;
			// The image goes only in the first column, and only for a valid index. The text then
			// shifts right by the image width plus 4: 16 px images put it 20 px in.
			if (e.ColumnIndex == 0 && SmallImageList != null && e.Item.ImageIndex >= 0 && e.Item.ImageIndex < SmallImageList.Images.Count)
			{
				e.Graphics.DrawImage(SmallImageList.Images[e.Item.ImageIndex], text.X + 2, text.Y + (text.Height - SmallImageList.ImageSize.Height) / 2);
				text.X += SmallImageList.ImageSize.Width + 4;
				text.Width -= SmallImageList.ImageSize.Width + 4;
			}
			// NoPrefix shows "&" literally instead of as an underline marker.
			TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, text, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}
	}
}
