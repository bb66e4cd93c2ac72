// Stand-in for the Eyefinder navigation bar (TD.Eyefinder): a bar of panes with a header showing the
// selected pane's text and one button per pane below it. Only the members the Designer uses.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TD.Eyefinder
{
	/// <summary>
	/// Colours of the bar, in the blue Office 2003 scheme.
	/// </summary>
	public class Office2003Renderer
	{
		private Color m_headerColor1 = Color.FromArgb(89, 135, 214);
		private Color m_headerColor2 = Color.FromArgb(4, 57, 148);
		private Color m_paneColor1 = Color.FromArgb(227, 239, 255);
		private Color m_paneColor2 = Color.FromArgb(123, 164, 224);

		public Color HeaderBackgroundColor1
		{
			get { return m_headerColor1; }
			set { m_headerColor1 = value; }
		}

		public Color HeaderBackgroundColor2
		{
			get { return m_headerColor2; }
			set { m_headerColor2 = value; }
		}

		public Color PaneBackgroundColor1
		{
			get { return m_paneColor1; }
			set { m_paneColor1 = value; }
		}

		public Color PaneBackgroundColor2
		{
			get { return m_paneColor2; }
			set { m_paneColor2 = value; }
		}
	}

	/// <summary>
	/// One page of the bar; its child controls show while it is the selected pane.
	/// </summary>
	public class NavigationPane : Panel
	{
		private Image m_largeImage;
		private Image m_smallImage;

		public Image LargeImage
		{
			get { return m_largeImage; }
			set { m_largeImage = value; if (Parent != null) Parent.Invalidate(); }
		}

		public Image SmallImage
		{
			get { return m_smallImage; }
			set { m_smallImage = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Parent != null)
				Parent.Invalidate();
		}
	}

	/// <summary>
	/// Every child is a NavigationPane. The buttons are drawn by the bar, in the order the panes
	/// were added; clicking one selects its pane.
	/// </summary>
	public class NavigationBar : Control
	{
		private ArrayList m_panes = new ArrayList();
		private NavigationPane m_selectedPane;
		private int m_showPanes = 0;
		private bool m_drawActionsButton = true;
		private Font m_headerFont = new Font("Arial", 12F, FontStyle.Bold);
		private Font m_paneFont = new Font("Tahoma", 8.25F, FontStyle.Bold);
		private Office2003Renderer m_renderer = new Office2003Renderer();

		public event EventHandler SelectedPaneChanged;

		/// <summary>
		/// Docked to the left unless told otherwise.
		/// </summary>
		public NavigationBar()
		{
			Dock = DockStyle.Left;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Kept for the designer code; this stand-in draws no actions button.
		/// </summary>
		public bool DrawActionsButton
		{
			get { return m_drawActionsButton; }
			set { m_drawActionsButton = value; }
		}

		public Font HeaderFont
		{
			get { return m_headerFont; }
			set { m_headerFont = value; PerformLayout(); Invalidate(); }
		}

		public Font PaneFont
		{
			get { return m_paneFont; }
			set { m_paneFont = value; PerformLayout(); Invalidate(); }
		}

		public Office2003Renderer Renderer
		{
			get { return m_renderer; }
		}

		/// <summary>
		/// How many pane buttons are shown, counted from the first pane added.
		/// </summary>
		public int ShowPanes
		{
			get { return m_showPanes; }
			set { m_showPanes = value; PerformLayout(); Invalidate(); }
		}

		public NavigationPane SelectedPane
		{
			get { return m_selectedPane; }
			set
			{
				if (value == m_selectedPane)
					return;
				m_selectedPane = value;
				PerformLayout();
				Invalidate();
				if (SelectedPaneChanged != null)
					SelectedPaneChanged(this, EventArgs.Empty);
			}
		}

		private int HeaderHeight
		{
			get { return m_headerFont.Height + 8; }
		}

		private int ButtonHeight
		{
			get { return Math.Max(m_paneFont.Height, 24) + 8; }
		}

		private int ButtonCount
		{
			get { return Math.Min(m_showPanes, m_panes.Count); }
		}

		private Rectangle ButtonBounds(int index)
		{
			int top = Height - (ButtonCount - index) * ButtonHeight;
			return new Rectangle(0, top, Width, ButtonHeight);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			m_panes.Add(e.Control);
			e.Control.Visible = false;
			PerformLayout();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			m_panes.Remove(e.Control);
			if (e.Control == m_selectedPane)
				SelectedPane = null;
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int bottom = Height - ButtonCount * ButtonHeight;
			foreach (NavigationPane pane in m_panes)
			{
				if (pane == m_selectedPane)
				{
					pane.Bounds = new Rectangle(0, HeaderHeight, Width, Math.Max(0, bottom - HeaderHeight));
					pane.Visible = true;
				}
				else
				{
					pane.Visible = false;
				}
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle header = new Rectangle(0, 0, Width, HeaderHeight);
			if (header.Width > 0)
			{
				using (Brush brush = new LinearGradientBrush(header, m_renderer.HeaderBackgroundColor1, m_renderer.HeaderBackgroundColor2, LinearGradientMode.Vertical))
				{
					g.FillRectangle(brush, header);
				}
				if (m_selectedPane != null)
				{
					TextRenderer.DrawText(g, m_selectedPane.Text, m_headerFont, new Rectangle(4, 0, Width - 8, HeaderHeight), Color.White, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				}
			}

			for (int i = 0; i < ButtonCount; i++)
			{
				NavigationPane pane = (NavigationPane)m_panes[i];
				Rectangle r = ButtonBounds(i);
				if (r.Width <= 0)
					continue;
				Color color1 = (pane == m_selectedPane) ? Color.FromArgb(255, 213, 140) : m_renderer.PaneBackgroundColor1;
				Color color2 = (pane == m_selectedPane) ? Color.FromArgb(255, 173, 85) : m_renderer.PaneBackgroundColor2;
				using (Brush brush = new LinearGradientBrush(r, color1, color2, LinearGradientMode.Vertical))
				{
					g.FillRectangle(brush, r);
				}
				g.DrawLine(SystemPens.ControlDark, r.Left, r.Top, r.Right, r.Top);
				int textLeft = 6;
				if (pane.LargeImage != null)
				{
					g.DrawImage(pane.LargeImage, new Rectangle(6, r.Top + (r.Height - 24) / 2, 24, 24));
					textLeft = 36;
				}
				TextRenderer.DrawText(g, pane.Text, m_paneFont, new Rectangle(textLeft, r.Top, Width - textLeft - 4, r.Height), Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
			g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			for (int i = 0; i < ButtonCount; i++)
			{
				if (ButtonBounds(i).Contains(e.Location))
				{
					SelectedPane = (NavigationPane)m_panes[i];
					break;
				}
			}
		}
	}
}
