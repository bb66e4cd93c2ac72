/*
 * Plots a scrolling line chart of integer samples kept in memory. AddValue appends in-range
 * samples and invalidates the control. OnPaint redraws a 12-pixel green grid and joins the newest
 * samples with 2-pixel-wide lime segments that end at the right edge, so each new sample shifts
 * both trace and grid left by 2 pixels.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace galroto
{
	public class RealTimeGraph : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RealTimeGraph()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			SetStyle(ControlStyles.ResizeRedraw, true);
			// Double-buffered user painting avoids flicker on frequent Invalidate calls, and
			// ResizeRedraw repaints on every size change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			Maximum = 100;
			Minimum = 0;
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
			// RealTimeGraph
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "RealTimeGraph";
			this.Size = new System.Drawing.Size(224, 64);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);

		}
		#endregion

		private int m_max;
		private int m_min;

		/// <summary>
		/// Every accepted sample is kept, but painting draws only the last Width/2 of them.
		/// </summary>
		private ArrayList m_values = new ArrayList();

		public void ClearValues()
		{
			m_values.Clear();
			Invalidate();
		}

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

		public void AddValue(int value)
		{
			// Out-of-range values throw and are not stored, so the trace stays within the
			// control's height.
			if (value <= Maximum && value >= Minimum) {
				m_values.Add(value);
				this.Invalidate();
			}
			else {
				throw new ArgumentException("Value must be between Maximum and Minimum", "value");
			}
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			e.Graphics.FillRectangle(Brushes.Black, this.ClientRectangle);
			
			int x=this.ClientRectangle.Width % 12;

			if (m_values.Count > 0) {
				int lineWidth = (m_values.Count * 2)-2;
				// Ties the grid phase to the trace length. Width 224 with 10 samples gives
				// (224-18)%12 = 2, and with 11 samples 204%12 = 0, so the grid moves 2 pixels per
				// sample.
				x = (ClientRectangle.Width - lineWidth) % 12;
				if (x < 0) {
					x %= 12;
				}
			}

			for( ; x < this.ClientRectangle.Width; x += 12)
			{
				e.Graphics.DrawLine(Pens.Green, x, 0, x, this.ClientRectangle.Height);
			}

			int y = 0;
			for(; y < this.ClientRectangle.Height; y += 12)
			{
				e.Graphics.DrawLine(Pens.Green, 0, y, this.ClientRectangle.Width, y);
			}

			if (m_values.Count > 0)
			{
				int numberToDraw = this.ClientRectangle.Width / 2;
				int i = 0;
				int offset = 0;

				int value = 0;
				// Starting at the bottom edge makes the first segment rise from the floor to the
				// first sample.
				int lastY = ClientRectangle.Height;
				int valueY = 0;

				// At width 224, up to 112 samples fit. With more, drawing starts at the newest 112
				// from x=0. With fewer, offset right-aligns them, so 10 samples start at x=204.
				if (m_values.Count > numberToDraw) {
					i = m_values.Count - numberToDraw;
					offset = 0;
				}
				else if (m_values.Count < numberToDraw) {
					i = 0;
					offset = this.ClientRectangle.Width-(m_values.Count*2);
				}

				float range = Maximum - Minimum;
				// Height 64 and range 100 give 0.64 px per unit; values are offset by Minimum
				// before scaling.
				float scale = ClientRectangle.Height / range;

				while (i < m_values.Count)
				{
					value = (int)m_values[i];

					// Minimum maps to the bottom and Maximum to the top: value 50 with range
					// 0..100 and height 64 gives 64-32 = 32.
					valueY = ClientRectangle.Height - Convert.ToInt32((value - Minimum) * scale);
					e.Graphics.DrawLine(Pens.Lime, offset, lastY, offset+2, valueY);

					i++;
					offset += 2;
					lastY = valueY;
				}
			}
		}
	}
}
