using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// Top is drawn on the header colours with the control's Text before the tabs; the other
	/// kinds on the sub header colours.
	/// </summary>
	public enum TabControlType
	{
		Top,
		Flat,
		TwoTab,
		Deleteable
	}

	/// <summary>
	/// A strip of tabs over the control of the selected TabPage, which fills the rest of the
	/// control. Adding the first tab selects it.
	/// </summary>
	public class TabControl : Panel
	{
		private TabPageList m_tabs = new TabPageList();
		private TabPage m_selectedTab;
		private TabControlType m_tabType = TabControlType.Flat;
		private bool m_hasTopBorder = true;
		public event SelectedTabChangedEventHandler SelectedTabChanged;

		public TabControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			m_tabs.Changed += new TabPageList.TabPageListChangedEventHandler(OnTabsChanged);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabPageList Tabs
		{
			get { return m_tabs; }
		}

		public TabPage SelectedTab
		{
			get { return m_selectedTab; }
			set
			{
				if (m_selectedTab == value)
					return;
				m_selectedTab = value;
				ShowSelectedControl();
				// Setting null shows no control and raises no event.
				if (m_selectedTab != null && SelectedTabChanged != null)
					SelectedTabChanged(m_selectedTab);
			}
		}

		public TabControlType TabType
		{
			get { return m_tabType; }
			set { m_tabType = value; Invalidate(); }
		}

		public bool HasTopBorder
		{
			get { return m_hasTopBorder; }
			set { m_hasTopBorder = value; Invalidate(); }
		}

		[Browsable(true)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; Invalidate(); }
		}

		private int StripHeight
		{
			get { return (m_tabType == TabControlType.Top) ? Scheme.HeaderHeight : Scheme.SubHeaderHeight; }
		}

		/// <summary>
		/// The selected control is docked into the area under the strip.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle rect = base.DisplayRectangle;
				// Math.Max keeps the height at 0 when the control is shorter than the strip.
				return new Rectangle(rect.X, rect.Y + StripHeight, rect.Width, Math.Max(0, rect.Height - StripHeight));
			}
		}

		private void OnTabsChanged()
		{
			// A tab that was removed or hidden stops being selected here without raising
			// SelectedTabChanged. The first visible tab then takes over through SelectedTab, which
			// does raise it.
			if (m_selectedTab != null && (!m_tabs.Contains(m_selectedTab) || !m_selectedTab.Visible))
				m_selectedTab = null;
			if (m_selectedTab == null)
			{
				foreach (TabPage tab in m_tabs)
				{
					if (tab.Visible)
					{
						SelectedTab = tab;
						break;
					}
				}
			}
			// This runs even when the selection did not change, so every list change syncs the
			// hosted control again.
			ShowSelectedControl();
		}

		private void ShowSelectedControl()
		{
			Control control = (m_selectedTab != null) ? m_selectedTab.Control : null;
			SuspendLayout();
			// The loop walks backwards so that RemoveAt does not shift the entries still to be
			// checked.
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				if (Controls[i] != control)
					Controls.RemoveAt(i);
			}
			if (control != null && !Controls.Contains(control))
				Controls.Add(control);
			ResumeLayout(true);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			bool header = (m_tabType == TabControlType.Top);
			Rectangle strip = new Rectangle(0, 0, ClientSize.Width, StripHeight);
			e.Graphics.FillRectangle(header ? Scheme.HeaderBrush : Scheme.SubHeaderBrush, strip);

			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.NoWrap;
			Font font = header ? Scheme.HeaderTabFont : Scheme.SubHeaderFont;
			Brush textBrush = header ? Scheme.HeaderTextBrush : Scheme.SubHeaderTextBrush;

			int x = 4;
			if (Text != null && Text.Length > 0)
			{
				int width = (int)e.Graphics.MeasureString(Text, Scheme.HeaderLargeFont).Width + 8;
				e.Graphics.DrawString(Text, Scheme.HeaderLargeFont, textBrush, new Rectangle(x, 0, width, strip.Height), format);
				x += width;
			}
			foreach (TabPage tab in m_tabs)
			{
				if (!tab.Visible)
				{
					// Hidden tabs get empty bounds so that no rectangle from an earlier paint
					// stays behind.
					tab.Bounds = Rectangle.Empty;
					continue;
				}
				int width = (int)e.Graphics.MeasureString(tab.Text, font).Width + 16;
				// Bounds are set only while painting, so OnMouseDown hit-tests against the last
				// painted layout. Example: text measuring 40 px gives a 56 px tab, and the next
				// tab starts 58 px further right.
				tab.Bounds = new Rectangle(x, 2, width, strip.Height - 2);
				if (tab == m_selectedTab)
				{
					e.Graphics.FillRectangle(Scheme.SelectedSubHeaderTabBrush, tab.Bounds);
					e.Graphics.DrawString(tab.Text, font, Scheme.SubHeaderTextBrush, tab.Bounds, format);
				}
				else
				{
					e.Graphics.DrawString(tab.Text, font, textBrush, tab.Bounds, format);
				}
				x += width + 2;
			}

			Color border = Scheme.BorderColor;
			// The left and right edges get width 0 and the bottom always gets 1. The top gets 1
			// only when HasTopBorder is set.
			ControlPaint.DrawBorder(e.Graphics, strip, border, 0, ButtonBorderStyle.Solid, border, m_hasTopBorder ? 1 : 0,
				ButtonBorderStyle.Solid, border, 0, ButtonBorderStyle.Solid, border, 1, ButtonBorderStyle.Solid);
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			foreach (TabPage tab in m_tabs)
			{
				Rectangle bounds = tab.Bounds;
				if (tab.Visible && bounds.Contains(e.X, e.Y))
				{
					SelectedTab = tab;
					break;
				}
			}
		}
	}
}
