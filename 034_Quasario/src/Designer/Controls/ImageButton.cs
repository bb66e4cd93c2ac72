namespace Quasario.Designer.Controls {
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// ImageButton. Custom button that draws images for normal, hot, pressed, and disabled states
  /// </summary>
  public class ImageButton : System.Windows.Forms.Button {
    
    Image m_normalImage;
    Image m_hotImage;
    Image m_pressedImage;
    Image m_disabledImage;

    /// <summary>
    /// Normal starts at 1, so a new button's buttonState is 0, which is no named member. OnPaint
    /// treats that like Normal until the mouse first enters.
    /// </summary>
    enum ButtonState {
      Normal=1,
      Hot,
      Pressed,
    }
    ButtonState buttonState;

    /// <summary>
    /// Constructor
    /// </summary>
    public ImageButton() {
      // Lets OnPaintBackground show the parent through transparent parts of the images.
      this.BackColor = Color.Transparent;
    }

    /// <summary>
    /// Gets or sets the normal image. Drawn when mouse is not hovering over control
    /// </summary>
    public Image NormalImage {
      get { return m_normalImage; }
      set { m_normalImage = value; }
    }

    /// <summary>
    /// Gets or sets the hot image. Drawn when mouse is hovering over control
    /// </summary>
    public Image HotImage {
      get { return m_hotImage; }
      set { m_hotImage = value; }
    }

    /// <summary>
    /// Gets or sets the pressed image. Drawn when mouse is pressed down over control
    /// </summary>
    public Image PressedImage {
      get { return m_pressedImage; }
      set { m_pressedImage = value; }
    }

    /// <summary>
    /// Gets or sets the disabled image. Drawn when control is disabled
    /// </summary>
    public Image DisabledImage {
      get { return m_disabledImage; }
      set { m_disabledImage = value; }
    }

    protected override void Dispose(bool disposing) {
      base.Dispose(disposing);
    }

    /// <summary>
    /// OnPaint
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e) {
      // required for transparency
      base.OnPaintBackground(e);
      
      // set size of control to size of image
      if(NormalImage != null) this.Size = NormalImage.Size;

      // get the imamge to draw
      Image image = NormalImage;
      // Disabled wins over hover and press; then Hot is checked before Pressed.
      if(this.Enabled == false) {
        image = DisabledImage;
      } else if(this.buttonState == ButtonState.Hot) {
        image = HotImage;
      } else if(this.buttonState == ButtonState.Pressed) {
        image = PressedImage;
      }

      // A missing image for the current state leaves only the background painted.
      if(image != null) {
        // Drawn at the image's own size from the top-left corner, not scaled to the control.
        e.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
      }
    }

    /// <summary>
    /// OnMouseEnter
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseEnter(EventArgs e) {
      base.OnMouseEnter(e);
      this.buttonState = ButtonState.Hot;
      this.Invalidate();
    }

    /// <summary>
    /// OnMouseLeave
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseLeave(EventArgs e) {
      base.OnMouseLeave(e);
      this.buttonState = ButtonState.Normal;
      this.Invalidate();
    }

    /// <summary>
    /// OnMouseDown
    /// </summary>
    /// <param name="mevent"></param>
    protected override void OnMouseDown(MouseEventArgs mevent) {
      base.OnMouseDown(mevent);
      // Stays Pressed until mouse-up, which returns to Normal even with the pointer still over the
      // button; Hot comes back only on the next MouseEnter.
      this.buttonState = ButtonState.Pressed;
      this.Invalidate();
    }

    /// <summary>
    /// OnMouseUp
    /// </summary>
    /// <param name="mevent"></param>
    protected override void OnMouseUp(MouseEventArgs mevent) {
      base.OnMouseUp(mevent);	
      this.buttonState = ButtonState.Normal;
      this.Invalidate();
    }

	}

  /// <summary>
  /// Close button for wizard
  /// </summary>
  public class SystemCloseButton : ImageButton {

    /// <summary>
    /// Constructor
    /// </summary>
    public SystemCloseButton() {
      // load the close images
      this.NormalImage   = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_close.png"));
      // Each name must match the embedded resource exactly. GetManifestResourceStream returns null
      // for an unknown name, and Image.FromStream then throws in the constructor.
      this.HotImage      = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_close_2.png"));
      this.PressedImage  = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_close_3.png"));
      this.DisabledImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_close_4.png"));
    }
  }

  /// <summary>
  /// Next button for wizard
  /// </summary>
  public class NextButton : ImageButton {

    /// <summary>
    /// Constructor
    /// </summary>
    public NextButton() {
      // load the next images
      this.NormalImage   = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_next.png"));
      // Same naming scheme as the close button: _2 is hot, _3 pressed, _4 disabled.
      this.HotImage      = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_next_2.png"));
      this.PressedImage  = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_next_3.png"));
      this.DisabledImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_next_4.png"));
    }
  }

  /// <summary>
  /// Finish button for wizard
  /// </summary>
  public class FinishButton : ImageButton {

    /// <summary>
    /// Constructor
    /// </summary>
    public FinishButton() {
      // load the finish images
      this.NormalImage   = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_finish.png"));
      // Same naming scheme as the close button: _2 is hot, _3 pressed, _4 disabled.
      this.HotImage      = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_finish_2.png"));
      this.PressedImage  = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_finish_3.png"));
      this.DisabledImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.btn_finish_4.png"));
    }
  }
}
