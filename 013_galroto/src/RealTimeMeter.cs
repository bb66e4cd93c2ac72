/*
 * Draws a vertical segmented level bar with a caption beneath it. SetValue stores a value within
 * Minimum..Maximum, together with its caption, and invalidates the control. OnPaint splits the
 * client area into a bar and a text strip. It draws unlit dark green segments from the top, then
 * lime segments for the filled fraction, so the level rises from the bottom.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace galroto
{
	public class RealTimeMeter : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RealTimeMeter()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			Maximum = 100;
			Minimum = 0;
			m_value = 0;
			// An empty caption and zero value let the control paint before SetValue is first
			// called.
			m_text = "";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// RealTimeMeter
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "RealTimeMeter";
			this.Size = new System.Drawing.Size(68, 72);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);

		}
		#endregion

		private int m_value;
		private String m_text;

		private int m_max;
		private int m_min;

		public int Maximum
		{
			get
			{
				return m_max;
			}
			set
			{
				m_max = value;
			}
		}

		public int Minimum
		{
			get
			{
				return m_min;
			}
			set
			{
				m_min = value;
			}
		}

		public void SetValue(string text, int value)
		{
			// Value and caption change together only when the value is in range. Otherwise the
			// call throws and the previous display stays.
			if (value <= Maximum && value >= Minimum) {
				m_value = value;
				m_text = text;
				this.Invalidate();
			}
			else {
				throw new ArgumentException("Value must be between Maximum and Minimum", "value");
			}
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			Rectangle barRect = new Rectangle();
			// At the default 68x72 size this gives X = 17, Width = 68-18-17 = 33, Y = 8-(44%3) = 6
			// and Height = 72-20-6 = 46, leaving a 20-pixel text strip from y=52.
			barRect.X = 17 + ClientRectangle.Width % 2;
			barRect.Width = ClientRectangle.Width - 18 - barRect.X;
			barRect.Y = 8 - (ClientRectangle.Height - 20 - 8) % 3;
			barRect.Height = ClientRectangle.Height - 20 - barRect.Y;

			Rectangle textRect = new Rectangle();
			textRect.X = ClientRectangle.X;
			textRect.Width = ClientRectangle.Width;
			textRect.Y = barRect.Bottom;
			textRect.Height = ClientRectangle.Bottom - barRect.Bottom;


			e.Graphics.FillRectangle(Brushes.Black, ClientRectangle);
			int count = barRect.Height / 3;

			// The value's offset from Minimum is divided by the range to get the fill fraction.
			float val = (float)(m_value-Minimum)/(float)(Maximum-Minimum);
			// A 46-pixel bar gives count = 15 segments. Value 50 of 0..100 gives 7.5, which
			// Convert.ToInt32 rounds to the even 8, so 7 dark and 8 lime segments are drawn.
			int dim = Convert.ToInt32(count * val);	

			int y = barRect.Y;
			int left = barRect.X + barRect.Width /2;
			int right = barRect.X + barRect.Width;

			Pen cPen;
			int i;
			cPen = new Pen(Brushes.DarkGreen, 2f);
			try {
				for (i = 0; i < count-dim; i++) {	
					// Each segment is two 2-pixel lines split at the bar's middle with a one-pixel
					// gap, and segments are 3 pixels apart.
					e.Graphics.DrawLine(cPen, barRect.X, y, left, y);
					e.Graphics.DrawLine(cPen, left+1, y, right, y);
					y += 3;
				}
			} finally {
				if (cPen != null)
					cPen.Dispose();
			}

			// Each pen is disposed in its own finally, so a drawing failure does not leak it.
			cPen = new Pen(Brushes.Lime, 2f);
			try {
				for (i = 0; i < dim; i++) {	
					e.Graphics.DrawLine(cPen, barRect.X, y, left, y);
					e.Graphics.DrawLine(cPen, left+1, y, right, y);
					y += 3;
				}
			} finally {
				if (cPen != null)
					cPen.Dispose();
			}

			StringFormat strfmt = new StringFormat(StringFormatFlags.NoWrap);
			strfmt.Alignment = StringAlignment.Center;
			strfmt.LineAlignment = StringAlignment.Center;

			e.Graphics.DrawString(m_text, Font, Brushes.Lime, textRect, strfmt);
		}
	}
}
