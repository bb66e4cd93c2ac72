/*
 * A borderless 800x600 wizard intro form painted with an embedded background image and an animated
 * logo, with custom OK, Cancel and close buttons. On load it clips the window to a polygon outline
 * and builds a drag region: the outline minus an inner polygon. A left press on that band starts a
 * native window move. OnPaint draws the form's Text as a title, and Dispose stops the logo and
 * releases the drag region and background image.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{

	public class WizardIntroForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// WM_NCLBUTTONDOWN sent with HTCAPTION tells Windows that the caption was pressed.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 0xA1;
		protected const int HTCAPTION = 0x2;
		protected const int WM_SETREDRAW = 0xB;

		protected CancelButton m_cancelButton;
		protected OKButton m_okButton;
		private System.Windows.Forms.Label m_headingLabel;
		private SystemCloseButton m_closeButton;
		private Region m_dragRegion = null;
		private AnimatedImage m_logoAnimation;
		private Image m_backgroundImage;

		[DllImport("User32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("User32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WizardIntroForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// UserPaint, AllPaintingInWmPaint and DoubleBuffer make the form paint itself into a
			// back buffer, which avoids flicker while the logo animates.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			// The stream is left open because an image from Image.FromStream needs its stream for
			// as long as it lives.
			System.IO.Stream stream = typeof(WizardIntroForm).Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.background_intro.png");
			m_backgroundImage = System.Drawing.Image.FromStream(stream);
			System.IO.Stream logoStream = typeof(WizardIntroForm).Assembly.GetManifestResourceStream("Quasario.Designer.Controls.Wizard.Images.c4logo.gif");
			// The animation is only created here; OnLoad starts it.
			m_logoAnimation = new AnimatedImage(System.Drawing.Image.FromStream(logoStream), this, 21, 20);
			// Replaces the background that InitializeComponent set from the resource file with the
			// embedded PNG that this form disposes itself.
			BackgroundImage = m_backgroundImage;
		}

		public string Heading
		{
			get { return m_headingLabel.Text; }
			set { m_headingLabel.Text = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			if( disposing )
			{
				// The logo is stopped before base.Dispose tears down the form it was given.
				if( m_logoAnimation != null )
					m_logoAnimation.Stop();
				if( m_dragRegion != null )
				{
					m_dragRegion.Dispose();
					m_dragRegion = null;
				}
			}
			base.Dispose( disposing );
			// The background image is disposed only after base.Dispose, once the form no longer
			// paints it.
			if( disposing && m_backgroundImage != null )
			{
				m_backgroundImage.Dispose();
				m_backgroundImage = null;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardIntroForm));
			this.m_cancelButton = new Quasario.Designer.Controls.CancelButton();
			this.m_closeButton = new Quasario.Designer.Controls.SystemCloseButton();
			this.m_okButton = new Quasario.Designer.Controls.OKButton();
			this.m_headingLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.BackColor = System.Drawing.Color.Transparent;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(674, 533);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(88, 34);
			this.m_cancelButton.TabIndex = 1;
			this.m_cancelButton.Text = "Cancel";
			// 
			// m_closeButton
			// 
			this.m_closeButton.BackColor = System.Drawing.Color.Transparent;
			this.m_closeButton.Location = new System.Drawing.Point(760, 16);
			this.m_closeButton.TabStop = false;
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.Size = new System.Drawing.Size(23, 23);
			this.m_closeButton.TabIndex = 2;
			this.m_closeButton.TabStop = false;
			this.m_closeButton.Text = "closeButton";
			this.m_closeButton.Click += new EventHandler(OnClickClose);
			// 
			// m_okButton
			// 
			this.m_okButton.BackColor = System.Drawing.Color.Transparent;
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(584, 533);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Size = new System.Drawing.Size(88, 34);
			this.m_okButton.TabIndex = 0;
			this.m_okButton.Text = "OK";
			// 
			// m_headingLabel
			// 
			this.m_headingLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_headingLabel.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_headingLabel.Location = new System.Drawing.Point(48, 106);
			this.m_headingLabel.Name = "m_headingLabel";
			this.m_headingLabel.Size = new System.Drawing.Size(712, 72);
			this.m_headingLabel.TabIndex = 3;
			this.m_headingLabel.Text = "Heading Text";
			this.m_headingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WizardIntroForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.ControlBox = false;
			this.Controls.Add(this.m_headingLabel);
			this.Controls.Add(this.m_closeButton);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WizardIntroForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "WizardIntroForm";
			this.MouseDown += new MouseEventHandler(OnMouseDown);
			this.Load += new EventHandler(OnLoad);
			this.ResumeLayout(false);
		}
		#endregion

		private void OnLoad(object sender, EventArgs e)
		{
			Point[] pts = new Point[] 
				{ 
					new Point(15, 0),
					new Point(0, 0),
					new Point(785, 0),
					new Point(789, 0),
					new Point(792, 2),
					new Point(794, 3),
					new Point(796, 4),
					new Point(797, 6),
					new Point(799, 9),
					new Point(799, 11),
					new Point(800, 15),
					new Point(800, 585),
					new Point(800, 588),
					new Point(799, 590),
					new Point(798, 593),
					new Point(796, 595),
					new Point(794, 597),
					new Point(791, 599),
					new Point(789, 600),
					new Point(785, 600),
					new Point(15, 600),
					new Point(11, 599),
					new Point(8, 598),
					new Point(6, 597),
					new Point(4, 595),
					new Point(3, 594),
					new Point(1, 592),
					new Point(1, 589),
					new Point(0, 585),
					new Point(0, 15),
					new Point(0, 11),
					new Point(1, 9),
					new Point(3, 6),
					new Point(4, 4),
					new Point(6, 3),
					new Point(9, 1),
					new Point(11, 0)
				};

			// CloseFigure joins the last point back to the first; the window is then clipped to
			// this outline, so pixels outside it are neither drawn nor hit.
			System.Drawing.Drawing2D.GraphicsPath path = new GraphicsPath();
			path.AddLines(pts);
			path.CloseFigure();
			this.Region = new Region(path);

			// Drag region (allow mouse click to be treated as a drag).
			Point[] ptsDrag = new Point[] 
				{ 
					// Everything is relative to the form - not the screen.
					new Point(747, 62),
					new Point(735, 57),
					new Point(726, 52),
					new Point(713, 37),
					new Point(705, 30),
					new Point(696, 25),
					new Point(683, 21),
					new Point(665, 19),
					new Point(212, 19),
					new Point(204, 19), 
					new Point(33, 19),
					new Point(28, 20),
					new Point(24, 23),
					new Point(21, 27),
					new Point(20, 32),
					new Point(20, 568),
					new Point(21, 572),
					new Point(24, 576),
					new Point(28, 579),
					new Point(33, 580),
					new Point(768, 580),
					new Point(772, 579),
					new Point(776, 576),
					new Point(779, 572),
					new Point(780, 568),
					new Point(780, 74),
					new Point(779, 69),
					new Point(776, 65),
					new Point(772, 62),
					new Point(768, 62)
				};
			System.Drawing.Drawing2D.GraphicsPath pathDrag = new GraphicsPath();
			pathDrag.AddLines(ptsDrag);
			pathDrag.CloseFigure();
			// Starts from the outer outline path, not pathDrag, and excludes the inner polygon:
			// (400, 10) lies in the band and drags, while (400, 300) lies inside the inner shape
			// and does not.
			m_dragRegion = new Region(path);
			m_dragRegion.Exclude(pathDrag);

            this.m_logoAnimation.Start();
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
				return;

			Point pt = new Point(e.X, e.Y);
			// The event gives client coordinates, which are also what the region points use.
			if(m_dragRegion.IsVisible(pt))
			{
				// Start window drag if not on one of the close, minize, or maximize boxes.
				ReleaseCapture();
				// With capture released, the synchronous SendMessage makes Windows run its own
				// move loop as though the caption had been pressed.
				SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			using(Font font = new Font("Arial", 14.0F))
			{
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Near;
				sf.FormatFlags = StringFormatFlags.NoWrap;
				sf.Trimming = StringTrimming.EllipsisCharacter;

				// Draws the form's Text, not Heading, in white on one line in a fixed box 390 wide
				// at (280, 24), ending with an ellipsis when it is too long.
				e.Graphics.DrawString(Text, font,  Brushes.White, new Rectangle(280, 24, 390, 32), sf);
			}
		}

		private void OnClickClose(object sender, EventArgs e)
		{
			// Gives the same result as the Cancel button, so the caller cannot tell the two apart.
			this.DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
