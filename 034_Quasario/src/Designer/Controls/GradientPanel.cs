/*
 * Draws a header strip whose fill, font, text brush and height all come from the shared Scheme,
 * chosen by PanelType between the header and sub-header styles. The hiding Size property forces
 * the height to the scheme value on every set. The constructor and the PanelType setter both
 * assign Size so that the height follows the current type. Setters that change the appearance call
 * Refresh so the panel repaints at once. Colour, font and border properties are hidden and ignore
 * assignments, since painting does not read them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quasario.Designer.Controls
{
	[Designer(typeof(GradientPanelDesigner))]
	public class GradientPanel : Panel
	{
		private GradientPanelType m_panelType = GradientPanelType.Header;
		private int m_topBorderHeight = 0;
		private int m_bottomBorderHeight = 1;

		public GradientPanel()
		{
			// ResizeRedraw makes a width change repaint the whole fill and text. The other flags
			// make OnPaint do all the drawing, with double buffering.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// The Size setter ignores the 0 height, so this assignment snaps the height to the
			// scheme height for the default Header type.
			Size = new Size(Width, 0);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            Rectangle bounds = ClientRectangle;
            Brush background = (PanelType == GradientPanelType.Header) ? Scheme.HeaderBrush : Scheme.SubHeaderBrush;
            e.Graphics.FillRectangle(background, bounds);

            Color border = Scheme.BorderColor;
            // Only the top and bottom edges are drawn, since the left and right widths are 0. The
            // top and bottom edges are 0 or 1 pixel wide, set through HasTopBorder and
            // HasBottomBorder.
            ControlPaint.DrawBorder(e.Graphics, bounds, border, 0, ButtonBorderStyle.Solid, border, m_topBorderHeight, 
                ButtonBorderStyle.Solid, border, 0, ButtonBorderStyle.Solid, border, m_bottomBorderHeight, ButtonBorderStyle.Solid);

            Rectangle rect = bounds;
            if ((Text != null) && Text.Length > 0)
            {
                // Text is centred vertically on one line and cut with an ellipsis when wider than
                // the panel. It starts at the left edge with no padding.
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.NoWrap;
                format.Trimming = StringTrimming.EllipsisCharacter;
                e.Graphics.DrawString(Text, (PanelType == GradientPanelType.Header) ? Scheme.HeaderLargeFont : Scheme.SubHeaderFont, 
                    (PanelType == GradientPanelType.Header) ? Scheme.HeaderTextBrush : Scheme.SubHeaderTextBrush, rect, format);
            }
            base.OnPaint(e);
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override string Text
		{
			get { return base.Text; }
			set
			{
                base.Text = value;
				Refresh();
			}
		}

		public GradientPanelType PanelType
		{
			get { return m_panelType; }
			set
			{
				m_panelType = value;
				Size = new Size(Width, 0);
				Refresh();
			}
		}

		public bool HasTopBorder
		{
			get { return m_topBorderHeight > 0; }
			set 
			{
				m_topBorderHeight = value ? 1 : 0;
				Refresh();
			}
		}

		public bool HasBottomBorder
		{
			get { return m_bottomBorderHeight > 0; }
			set
			{
				m_bottomBorderHeight = value ? 1 : 0;
				Refresh();
			}
		}

		// Overridden Properties
		public new Size Size
		{
			// This hides Control.Size with new rather than overriding it, so it applies only to
			// code that uses a GradientPanel reference. The height always reports the scheme value
			// for the current PanelType.
			get { return new Size(base.Size.Width, (PanelType == GradientPanelType.Header) ? Scheme.HeaderHeight : Scheme.SubHeaderHeight); }
			set { base.Size = new Size(value.Width, (PanelType == GradientPanelType.Header) ? Scheme.HeaderHeight : Scheme.SubHeaderHeight); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set {}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Image BackgroundImage
		{
			// Always null, so no background image is ever shown.
			get { return null; }
			set {}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Font Font
		{
			get { return base.Font; }
			set {}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set {}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override RightToLeft RightToLeft
		{
			get {return base.RightToLeft;}
			set {}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new BorderStyle BorderStyle
		{
			get { return BorderStyle.None; }
			set {}
		}
	}
}
