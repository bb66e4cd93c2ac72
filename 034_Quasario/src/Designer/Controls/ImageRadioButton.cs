using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// A RadionButton for MediaTypes that shows an image on the controller.
	/// </summary>
	public class ImageRadioButton : RadioButton
	{
		/// <summary>
		/// An enumeration of the different possible states that this
		/// button can be in.
		/// </summary>
		private enum ButtonState
		{
			/// <summary>
			/// Normal starts at 1, so the field's default of 0 is no named member. OnPaint treats
			/// any value other than Hot or Pressed like Normal.
			/// </summary>
			Normal = 1,
			Hot,
			Pressed
		}

		/// <summary>
		/// An image that shows when this button is in its "Normal" state.
		/// </summary>
		private Image m_normalImage;
		/// <summary>
		/// An image that shows when this button is in its "Hot" state.
		/// </summary>
		private Image m_hotImage;
		/// <summary>
		/// An image that shows when this button is in its "Pressed" state.
		/// </summary>
		private Image m_pressedImage;
		/// <summary>
		/// An image that shows when this button is in its "Checked" state.
		/// </summary>
		private Image m_checkedImage;
		/// <summary>
		/// An image that shows when this button is in its "Disabled" state.
		/// </summary>
		private Image m_disabledImage;
		/// <summary>
		/// The current button state
		/// </summary>
		private ButtonState buttonState;

		/// <summary>
		/// Constructs an ImageRadioButton.
		/// </summary>
		public ImageRadioButton() { }

		/// <summary>
		/// Gets or sets the image for the normal state.
		/// </summary>
		public Image NormalImage
		{
			get { return m_normalImage; }
			set { m_normalImage = value; }
		}

		/// <summary>
		/// Gets or sets the image for the hot state.
		/// </summary>
		public Image HotImage
		{
			get { return m_hotImage; }
			set { m_hotImage = value; }
		}

		/// <summary>
		/// Gets or sets the image for the pressed state.
		/// </summary>
		public Image PressedImage
		{
			get { return m_pressedImage; }
			set { m_pressedImage = value; }
		}

		/// <summary>
		/// Gets or sets the image for the checked state.
		/// </summary>
		public Image CheckedImage
		{
			get { return m_checkedImage; }
			set { m_checkedImage = value; }
		}

		/// <summary>
		/// Gets or sets the image for the disabled state.
		/// </summary>
		public Image DisabledImage
		{
			get { return m_disabledImage; }
			set { m_disabledImage = value; }
		}

		/// <summary>
		/// Overrides Windows.Forms.Control Dispose.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Overrides Windows.Forms.RadioButton OnPaint to draw the correct image.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Only the background is painted, not base.OnPaint, so the standard radio glyph and
			// text never appear and the state image stands in for them.
			base.OnPaintBackground(e);
			// The control is resized to the normal image on every paint. NormalImage must
			// therefore be set before the first paint, and its size sets the layout whatever the
			// sizes of the other images.
			this.Size = NormalImage.Size;
			Image im = NormalImage;
			// The image is picked in this order: disabled, hot, pressed, checked, then normal. A
			// checked button under the mouse shows the hot image, not the checked one.
			if (!this.Enabled)
			{
				im = DisabledImage;
			}
			else
			{
				if (buttonState == ButtonState.Hot)
				{
					im = HotImage;
				}
				else if (buttonState == ButtonState.Pressed)
				{
					im = PressedImage;
				}
				else if (Checked)
				{
					im = CheckedImage;
				}
			}
			// If the image for a state is not set, only the background is drawn. For example, a
			// disabled button with no DisabledImage shows blank.
			if (im != null)
			{
				e.Graphics.DrawImage(im, 0, 0, im.Width, im.Height);
			}
		}

		/// <summary>
		/// Overrides Windows.Forms.RadioButton OnMouseEnter.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			buttonState = ButtonState.Hot;
			this.Invalidate();
		}

		/// <summary>
		/// Overrides Windows.Forms.RadioButton OnMouseLeave.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			buttonState = ButtonState.Normal;
			this.Invalidate();
		}

		/// <summary>
		/// Overrides Windows.Forms.RadioButton OnMouseDown.
		/// </summary>
		/// <param name="mevent"></param>
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown(mevent);
			buttonState = ButtonState.Pressed;
			this.Invalidate();
		}

		/// <summary>
		/// Overrides Windows.Forms.RadioButton OnMouseUp.
		/// </summary>
		/// <param name="mevent"></param>
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp(mevent);
			// This returns to Normal even while the cursor is still over the button. The hot image
			// comes back only on the next mouse enter.
			buttonState = ButtonState.Normal;
			this.Invalidate();
		}
	}
}
