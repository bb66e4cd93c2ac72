/*
 * Shows a tile for one device. When the device supplies its own icon control, that control fills
 * the tile and TileWidth reports how wide the tile must be to reach the icon's buttons. Otherwise
 * a square picture of the device's large image sits to the left of a label with its name. The tile
 * listens to C4System's ItemChanged event to refresh that picture layout, and detaches in Dispose.
 * Double-clicking the picture or the label opens the device's controls control in a modal tool
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Quasario.Client;
using Quasario.Designer.Controls;
using ItemChangedEventHandler = Quasario.Client.ItemChangedEventHandler;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for DeviceControl.
	/// </summary>
	public class DeviceControl : UserControl
	{
		Device			m_device = null;

		ToolTip			m_tooltip;
		Label			m_label;
		PictureBox		m_picture;
		/// <summary>
		/// Zero unless the icon control has buttons or up-down boxes.
		/// </summary>
		int				m_tileWidth;

		private System.ComponentModel.IContainer components;

		public DeviceControl(Device device)
		{	
			// Runs first so that the tooltip and the 320 by 40 size exist before the layout below
			// reads this.Height.
			this.InitializeComponent();
			this.SuspendLayout(); 

			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			m_device = device;

			Control iconCtrl = device.IconControl;
			if (iconCtrl != null)
			{
				iconCtrl.Dock = DockStyle.Fill;
				this.Controls.Add(iconCtrl);
				// The tile reaches the buttons the icon holds where it was drawn (008's LED blink test
				// at x 424-576 of its 600 px icon); filled, the icon keeps the tile's width.
				foreach (Control child in iconCtrl.Controls)
				{
					if (child is ButtonBase || child is UpDownBase)
						m_tileWidth = Math.Max(m_tileWidth, child.Right + 2);
				}
			}
			else
			{
				m_picture = new PictureBox();
				m_picture.Dock = DockStyle.Left;
				m_picture.Image = device.LargeImage;
				m_picture.SizeMode = PictureBoxSizeMode.CenterImage;
				// Square picture: the tile is 40 px high from InitializeComponent, so the picture
				// is 40 px wide and the label fills the rest.
				m_picture.Width = this.Height;
				m_picture.BackColor = Color.Transparent;

				m_label = new Label();
				m_label.TextAlign = ContentAlignment.MiddleLeft;
				m_label.Dock = DockStyle.Fill;
				// Shows ampersands in device names as text instead of treating them as access-key
				// markers.
				m_label.UseMnemonic = false;
				m_label.Text = device.Name;
				m_label.BackColor = Color.Transparent;
				m_label.DoubleClick += new EventHandler(OnDoubleClick);

				m_picture.DoubleClick += new EventHandler(OnDoubleClick); 

				this.Controls.Add(m_label);
				this.Controls.Add(m_picture);
			}

			// Subscribes to a global event; the matching unsubscribe in Dispose stops the system
			// from holding this tile after it is gone.
			C4System.Instance.ItemChanged += new ItemChangedEventHandler(OnItemChanged);

			this.ResumeLayout();
		}

		/// <summary>The width the tile needs for its icon's buttons (0: one column is enough).</summary>
		internal int TileWidth
		{
			get { return m_tileWidth; }
		}

		/// <summary>
		/// Builds the text from m_device, adding a double-click hint when the device has a controls
		/// control, and sets it on both the label and the picture.
		/// </summary>
		private void SetTooltipText(string name)
		{
			string text = null;
			if (m_device.HasControlsControl)
			{
				text = String.Format("{0} (Double-Click for Controls)", m_device.Name);
			}
			else
			{
				text = m_device.Name;
			}

			m_tooltip.SetToolTip(m_label, text);
			m_tooltip.SetToolTip(m_picture, text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A new delegate for the same method and target removes the earlier subscription,
				// since delegates compare by method and target.
				C4System.Instance.ItemChanged -= new ItemChangedEventHandler(OnItemChanged);

				if (components != null)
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
			this.components = new System.ComponentModel.Container();

			this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);

			this.SuspendLayout();

			// this
			this.BackColor = SystemColors.Window;
			this.DockPadding.All = 1;
			this.Name = "DeviceControl";
			this.Size = new System.Drawing.Size(320, 40);
			this.Paint += new PaintEventHandler(OnPaint);

			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// ControlPaint.DrawBorder takes the left, top, right and bottom edges in turn, so only the
		/// right and bottom edges get a 1 px line.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			int all = 1;
			int zero = 0;
			ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
				Scheme.BorderColor, zero, ButtonBorderStyle.Solid, 
				Scheme.BorderColor, zero, ButtonBorderStyle.Solid, 
				Scheme.BorderColor, all,  ButtonBorderStyle.Solid, 
				Scheme.BorderColor, all,  ButtonBorderStyle.Solid);
		}

		private void OnItemChanged(SystemItem item)
		{
			// The event can be raised off the UI thread; BeginInvoke reposts the call to the
			// control's thread without waiting for it.
			if (this.InvokeRequired)
			{
				ItemChangedEventHandler d = new ItemChangedEventHandler(OnItemChanged);
				this.BeginInvoke(d, new object[] { item });
			}
			else
			{
				// Only the picture layout has a label and a picture to refresh; a device with its
				// own icon control is skipped.
				if (item == m_device && m_label != null && m_picture != null)
				{
					m_label.Text = m_device.Name;
					m_picture.Image = m_device.LargeImage;
					SetTooltipText(m_device.Name); 
				}
			}
		}

		/// <summary>
		/// Wired only to the label and the picture, so this runs only in the picture layout; it
		/// does nothing when the device returns no controls control.
		/// </summary>
		private void OnDoubleClick(object sender, EventArgs e)
		{
			Control control = m_device.ControlsControl;
			if (control != null)
			{
				Form form = new Form();
				form.StartPosition = FormStartPosition.CenterParent;
				form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
				form.MaximizeBox = false;
				form.MinimizeBox = false;
				form.ShowInTaskbar = false;

				// The form takes the control's width and its height plus 12 px, and the control is
				// docked to fill the form's client area.
				form.Width = control.Width; 
				form.Height = control.Height + 12; 

				form.Text = m_device.Name; 

				control.Dock = DockStyle.Fill;
				form.Controls.Add(control); 

				form.ShowDialog(this);
				form.Dispose();
			}
		}
	}
}
