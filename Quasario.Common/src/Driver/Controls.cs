using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Common.Driver
{
	/// <summary>How a C4Button looks; spellings of one look share a value.</summary>
	public enum C4Style
	{
		/// <summary>A push button drawn with its images.</summary>
		Default,
		Standard = Default,
		Normal = Default,
		C4Button = Default,
		Visible = Default,
		/// <summary>The image only, no text.</summary>
		Image,
		IMAGE_ONLY = Image,
		Picture = Image,
		C4STYLE_PICTURE = Image,
		/// <summary>One of a group: choosing it unchecks the others; checked shows the Selected image.</summary>
		Check,
		OnOffAlpha = Check,
		StateImage = Check,
		/// <summary>Each click toggles it.</summary>
		Checkbox,
		CHECKBOX = Checkbox,
		/// <summary>Drawn as nothing: a click area over a background picture.</summary>
		Invisible
	}

	public enum C4ButtonState
	{
		Normal,
		NORMAL = Normal,
		C4BUTTON_STATE_NORMAL = Normal,
		OFF = Normal,
		Disabled,
		ON,
		PRESSED
	}

	/// <summary>
	/// A button drawn with an image per state: Normal, Hover, Depress (pressed), Selected (checked
	/// or ON) and Disabled. Without images it draws as a plain radio button.
	/// </summary>
	public class C4Button : RadioButton
	{
		private Image m_normal;
		private Image m_hover;
		private Image m_depress;
		private Image m_selected;
		private Image m_disabled;
		private C4ButtonState m_state;
		private C4Style m_style;
		private bool m_mouseOver;
		private bool m_mouseDown;

		public C4Button()
		{
			AutoCheck = false;
		}

		public Image Normal { get { return m_normal; } set { m_normal = value; Invalidate(); } }
		public Image Hover { get { return m_hover; } set { m_hover = value; Invalidate(); } }
		public Image Depress { get { return m_depress; } set { m_depress = value; Invalidate(); } }
		public Image Selected { get { return m_selected; } set { m_selected = value; Invalidate(); } }
		public Image Disabled { get { return m_disabled; } set { m_disabled = value; Invalidate(); } }

		public C4ButtonState State
		{
			get { return m_state; }
			set { m_state = value; Invalidate(); }
		}

		public C4Style Style
		{
			get { return m_style; }
			set
			{
				m_style = value;
				AutoCheck = value == C4Style.Check;
				Invalidate();
			}
		}

		private Image CurrentImage
		{
			get
			{
				Image image = null;
				if (!Enabled || m_state == C4ButtonState.Disabled)
				{
					image = m_disabled;
				}
				else if (m_mouseDown || m_state == C4ButtonState.PRESSED)
				{
					image = m_depress;
				}
				else if (Checked || m_state == C4ButtonState.ON)
				{
					image = m_selected;
				}
				else if (m_mouseOver)
				{
					image = m_hover;
				}
				if (image == null)
				{
					image = m_normal != null ? m_normal : Image;
				}
				return image;
			}
		}

		/// <summary>Whether RadioButton.OnClick toggles a button that does not check itself (Mono's does).</summary>
		private static readonly bool s_clickToggles = new ClickProbe().Toggles();

		private class ClickProbe : RadioButton
		{
			public bool Toggles()
			{
				AutoCheck = false;
				base.OnClick(EventArgs.Empty);
				return Checked;
			}
		}

		/// <summary>A check box style toggles, the others keep their check, before the Click handlers run.</summary>
		protected override void OnClick(EventArgs e)
		{
			if (!AutoCheck)
			{
				bool value = m_style == C4Style.Checkbox ? !Checked : Checked;
				Checked = s_clickToggles ? !value : value;
			}
			base.OnClick(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_mouseOver = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_mouseOver = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_mouseDown = true;
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_mouseDown = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			Invalidate();
			base.OnCheckedChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_style == C4Style.Invisible)
			{
				return;
			}
			Image image = CurrentImage;
			if (image == null)
			{
				base.OnPaint(e);
				return;
			}
			e.Graphics.DrawImage(image, (Width - image.Width) / 2, (Height - image.Height) / 2, image.Width, image.Height);
			if (m_style != C4Style.Image && Text.Length > 0)
			{
				TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
			}
		}
	}

	/// <summary>A picture of the device and how to make it identify itself.</summary>
	public class IdentifyControl : UserControl
	{
		public IdentifyControl(Image image, string text)
		{
			PictureBox picture = new PictureBox();
			picture.Image = image;
			picture.SizeMode = PictureBoxSizeMode.AutoSize;
			picture.Location = new Point(8, 8);
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(8, picture.Bottom + 8);
			label.Size = new Size(Math.Max(picture.Width, 320), 48);
			Controls.Add(picture);
			Controls.Add(label);
			Size = new Size(label.Right + 8, label.Bottom + 8);
		}
	}

	/// <summary>A dialog showing one driver panel, sized to it.</summary>
	public class FormPopup : Form
	{
		public FormPopup()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public void AddControl(Control control)
		{
			if (control != null)
			{
				ClientSize = control.Size;
				Controls.Add(control);
			}
		}

		/// <summary>
		/// Its callers show it modally and never dispose it, so its panel goes when it closes: else the closed panel
		/// stays on its driver's events, and under Mono its call to its gone window throws, so later panels are not told.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			foreach (Control control in new System.Collections.ArrayList(Controls))
				control.Dispose();
		}
	}

	/// <summary>A driver panel that keeps its driver.</summary>
	public class DriverControlBase : UserControl
	{
		private DriverBase m_driver;

		public DriverControlBase()
		{
		}

		public DriverControlBase(DriverBase driver)
		{
			m_driver = driver;
		}

		public DriverBase ParentDriver
		{
			get { return m_driver; }
		}

		public void DataToDriver(string data)
		{
			m_driver.DataToDriver(data);
		}
	}
}
