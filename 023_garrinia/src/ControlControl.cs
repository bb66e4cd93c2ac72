/*
 * Shows a panel laid out for a driver with two, three or six buttons and mirrors each button's LED
 * colour on a thin strip above it. Mouse down on a button sends a push to the driver. Mouse up
 * sends either a click or a release, depending on how long the button was held, and that button
 * becomes the selected one. The controls on the right read and change the selected button's LED
 * state and colour through the driver, then repaint from the driver's values. The load handler and
 * the helpers read m_driver, so only the constructor that takes a driver gives a working control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Quasario.Common.Driver;

namespace garrinia
{
	public class ControlControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Threshold in milliseconds that button_MouseUp uses to tell a click from a held press.
		/// </summary>
		private const int CLICK_TIME = 250;

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel panelTwo;
		private System.Windows.Forms.PictureBox pictureWave1;
		private System.Windows.Forms.PictureBox pictureWave0;
		private Quasario.Common.Driver.C4Button buttonWave1;
		private Quasario.Common.Driver.C4Button buttonWave2;
		private System.Windows.Forms.Panel panelThree;
		private System.Windows.Forms.PictureBox pictureThree2;
		private System.Windows.Forms.PictureBox pictureThree1;
		private System.Windows.Forms.PictureBox pictureThree0;
		private Quasario.Common.Driver.C4Button buttonThree;
		private Quasario.Common.Driver.C4Button buttonTwo;
		private Quasario.Common.Driver.C4Button buttonOne;
		private System.Windows.Forms.Panel panelSix;
		private System.Windows.Forms.PictureBox pictureSix1;
		private System.Windows.Forms.PictureBox pictureSix5;
		private System.Windows.Forms.PictureBox pictureSix2;
		private System.Windows.Forms.PictureBox pictureSix4;
		private System.Windows.Forms.PictureBox pictureSix3;
		private System.Windows.Forms.PictureBox pictureSix0;
		private Quasario.Common.Driver.C4Button buttonSixOne;
		private Quasario.Common.Driver.C4Button buttonSixFour;
		private Quasario.Common.Driver.C4Button buttonSixTwo;
		private Quasario.Common.Driver.C4Button buttonSixThree;
		private Quasario.Common.Driver.C4Button buttonSixFive;
		private Quasario.Common.Driver.C4Button buttonSixSix;
    
    /// <summary>
    /// Stays null when the parameterless constructor is used.
    /// </summary>
    private readonly Driver m_driver;
    private System.Windows.Forms.Label ButtonNumberlabel;
    private System.Windows.Forms.Button ButtonLEDOn;
    private System.Windows.Forms.Button ButtonLEDOff;
    private Quasario.Common.Driver.C4Button LEDColor;
    /// <summary>
    /// Indexed by driver button index. In the two-button layout slot 1 is null, because those
    /// buttons carry tags 0 and 2.
    /// </summary>
    private System.Windows.Forms.PictureBox[] ButtonPictures;
    private System.Windows.Forms.ColorDialog ChooseColorDlg;
    private System.Windows.Forms.Label SetColorLabel;

    /// <summary>
    /// Driver index of the button the right-hand controls act on; set it through
    /// CurrentButtonSelection so the label stays in step.
    /// </summary>
    private int m_selected;
    /// <summary>
    /// Time of the latest mouse-down, shared by all buttons and read on mouse-up.
    /// </summary>
    private DateTime m_pushTime;

		public ControlControl()
		{
      m_driver = null;
			InitializeComponent();
		}

    public ControlControl( Driver driver )
    {
      m_driver = driver;
			InitializeComponent();
      // The picture order must match the Tag values given to the buttons in InitializeComponent.
      switch( m_driver.ButtonCount )
      {
      case 2 : ButtonPictures = new PictureBox[] 
              { pictureWave0,null, pictureWave1 }; break;
      case 3 : ButtonPictures = new PictureBox[] {
              pictureThree0,pictureThree1,pictureThree2 }; break;
      case 6 : ButtonPictures = new PictureBox[] { 
              pictureSix0, pictureSix1, pictureSix2, 
              pictureSix3, pictureSix4, pictureSix5 }; break;
      }
      // initialize the backing store and get current LED state
      m_driver.CheckInitialization();
      // Must run after InitializeComponent, because the setter writes ButtonNumberlabel.
      CurrentButtonSelection = 0;
    }

    private void Send( DriverCommand cmd )
    {
      m_driver.DataToDriver(cmd.Data);
    }

    /// <summary>
    /// Push, ClickB and Release differ only in the command they build; each adds a single BUTTON_ID
    /// integer parameter holding the driver index and hands the command's data to the driver.
    /// </summary>
    private void Push( int button)
    {
      DriverCommand cmd 
        = new DriverCommand( 2, Command.DO_PUSH.ToString(),"Push", true);
      cmd.AddStaticParameter( "BUTTON_ID", "INTEGER", button.ToString() );
      Send(cmd);
   }

    private void ClickB(int button)
    {
      DriverCommand cmd 
        = new DriverCommand( 4, Command.DO_CLICK.ToString(), "Click", true);
      cmd.AddStaticParameter( "BUTTON_ID", "INTEGER", button.ToString() );
      Send(cmd);
    }

    private void Release(int button)
    {
      DriverCommand cmd 
        = new DriverCommand( 3, Command.DO_RELEASE.ToString(),"Release", true);
      cmd.AddStaticParameter( "BUTTON_ID", "INTEGER", button.ToString() );
      Send(cmd);
    }

    private void ControlControl_Load(object sender, System.EventArgs e)
    {
      // All three panels sit at the same location and size, so the others are hidden before one is
      // shown.
      panelTwo.Visible = false;
      panelThree.Visible = false;
      panelSix.Visible = false;

      // make the correct panel visible here
      switch( m_driver.ButtonCount )
      {
      case 2 : panelTwo.Visible = true;
        break;
      case 3 : panelThree.Visible = true;
        break;
      case 6 : panelSix.Visible = true;
        break;
      }

      // grab the LED states from the driver.
      for(int i = 0; i <= m_driver.MaxButtonIndex; ++i)
      {
        // Runs over indices 0 to MaxButtonIndex inclusive; SetPicture skips the null slot of the
        // two-button layout.
        SetPicture(i);
      }
      // subscribe to the update display event
      m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(
        this.ShowCurrentButtonStatus );
      // set the current button
      ShowCurrentButtonStatus();
    }

    /// <summary>
    /// Reads the first six characters as RRGGBB hex; for example "ff8000" gives r=255, g=128, b=0.
    /// A null or shorter string, or a missing picture, leaves the strip unchanged.
    /// </summary>
    private void SetPicture( int button )
    {
      string current = m_driver.CurLed( button );
      PictureBox p = ButtonPictures[button];
      if (p != null && current != null && 5 < current.Length)
      {
        int r = Convert.ToInt32( current.Substring( 0, 2 ), 16 );
        int g = Convert.ToInt32( current.Substring( 2, 2 ), 16 );
        int b = Convert.ToInt32( current.Substring( 4, 2 ), 16 );
        p.BackColor = Color.FromArgb( r, g, b );
      }
    }


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Each C4Button's Tag holds its driver index, and all of them share the same two mouse
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));
			this.panelTwo = new System.Windows.Forms.Panel();
			this.pictureWave1 = new System.Windows.Forms.PictureBox();
			this.pictureWave0 = new System.Windows.Forms.PictureBox();
			this.buttonWave1 = new Quasario.Common.Driver.C4Button();
			this.buttonWave2 = new Quasario.Common.Driver.C4Button();
			this.panelThree = new System.Windows.Forms.Panel();
			this.pictureThree2 = new System.Windows.Forms.PictureBox();
			this.pictureThree1 = new System.Windows.Forms.PictureBox();
			this.pictureThree0 = new System.Windows.Forms.PictureBox();
			this.buttonThree = new Quasario.Common.Driver.C4Button();
			this.buttonTwo = new Quasario.Common.Driver.C4Button();
			this.buttonOne = new Quasario.Common.Driver.C4Button();
			this.panelSix = new System.Windows.Forms.Panel();
			this.pictureSix1 = new System.Windows.Forms.PictureBox();
			this.pictureSix5 = new System.Windows.Forms.PictureBox();
			this.pictureSix2 = new System.Windows.Forms.PictureBox();
			this.pictureSix4 = new System.Windows.Forms.PictureBox();
			this.pictureSix3 = new System.Windows.Forms.PictureBox();
			this.pictureSix0 = new System.Windows.Forms.PictureBox();
			this.buttonSixOne = new Quasario.Common.Driver.C4Button();
			this.buttonSixFour = new Quasario.Common.Driver.C4Button();
			this.buttonSixTwo = new Quasario.Common.Driver.C4Button();
			this.buttonSixThree = new Quasario.Common.Driver.C4Button();
			this.buttonSixFive = new Quasario.Common.Driver.C4Button();
			this.buttonSixSix = new Quasario.Common.Driver.C4Button();
			this.ButtonNumberlabel = new System.Windows.Forms.Label();
			this.ButtonLEDOn = new System.Windows.Forms.Button();
			this.ButtonLEDOff = new System.Windows.Forms.Button();
			this.LEDColor = new Quasario.Common.Driver.C4Button();
			this.ChooseColorDlg = new System.Windows.Forms.ColorDialog();
			this.SetColorLabel = new System.Windows.Forms.Label();
			this.panelTwo.SuspendLayout();
			this.panelThree.SuspendLayout();
			this.panelSix.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTwo
			// 
			this.panelTwo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTwo.BackgroundImage")));
			this.panelTwo.Controls.Add(this.pictureWave1);
			this.panelTwo.Controls.Add(this.pictureWave0);
			this.panelTwo.Controls.Add(this.buttonWave1);
			this.panelTwo.Controls.Add(this.buttonWave2);
			this.panelTwo.Location = new System.Drawing.Point(8, 8);
			this.panelTwo.Name = "panelTwo";
			this.panelTwo.Size = new System.Drawing.Size(86, 174);
			this.panelTwo.TabIndex = 47;
			// 
			// pictureWave1
			// 
			this.pictureWave1.Location = new System.Drawing.Point(31, 160);
			this.pictureWave1.Name = "pictureWave1";
			this.pictureWave1.Size = new System.Drawing.Size(25, 4);
			this.pictureWave1.TabIndex = 32;
			this.pictureWave1.TabStop = false;
			// 
			// pictureWave0
			// 
			this.pictureWave0.Location = new System.Drawing.Point(32, 11);
			this.pictureWave0.Name = "pictureWave0";
			this.pictureWave0.Size = new System.Drawing.Size(25, 4);
			this.pictureWave0.TabIndex = 31;
			this.pictureWave0.TabStop = false;
			// 
			// buttonWave1
			// 
			this.buttonWave1.BackColor = System.Drawing.Color.Transparent;
			this.buttonWave1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonWave1.BackgroundImage")));
			this.buttonWave1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonWave1.Depress = ((System.Drawing.Image)(resources.GetObject("buttonWave1.Depress")));
			this.buttonWave1.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonWave1.Disabled")));
			this.buttonWave1.Hover = ((System.Drawing.Image)(resources.GetObject("buttonWave1.Hover")));
			this.buttonWave1.Location = new System.Drawing.Point(5, 7);
			this.buttonWave1.Name = "buttonWave1";
			this.buttonWave1.Normal = ((System.Drawing.Image)(resources.GetObject("buttonWave1.Normal")));
			this.buttonWave1.Selected = ((System.Drawing.Image)(resources.GetObject("buttonWave1.Selected")));
			this.buttonWave1.Size = new System.Drawing.Size(77, 82);
			this.buttonWave1.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonWave1.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonWave1.TabIndex = 29;
			this.buttonWave1.Tag = "0";
			this.buttonWave1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonWave1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonWave2
			// 
			this.buttonWave2.BackColor = System.Drawing.Color.Transparent;
			this.buttonWave2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonWave2.BackgroundImage")));
			this.buttonWave2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonWave2.Depress = ((System.Drawing.Image)(resources.GetObject("buttonWave2.Depress")));
			this.buttonWave2.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonWave2.Disabled")));
			this.buttonWave2.Hover = ((System.Drawing.Image)(resources.GetObject("buttonWave2.Hover")));
			this.buttonWave2.Location = new System.Drawing.Point(5, 88);
			this.buttonWave2.Name = "buttonWave2";
			this.buttonWave2.Normal = ((System.Drawing.Image)(resources.GetObject("buttonWave2.Normal")));
			this.buttonWave2.Selected = ((System.Drawing.Image)(resources.GetObject("buttonWave2.Selected")));
			this.buttonWave2.Size = new System.Drawing.Size(77, 80);
			this.buttonWave2.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonWave2.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonWave2.TabIndex = 30;
			this.buttonWave2.Tag = "2";
			this.buttonWave2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonWave2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// panelThree
			// 
			this.panelThree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelThree.BackgroundImage")));
			this.panelThree.Controls.Add(this.pictureThree2);
			this.panelThree.Controls.Add(this.pictureThree1);
			this.panelThree.Controls.Add(this.pictureThree0);
			this.panelThree.Controls.Add(this.buttonThree);
			this.panelThree.Controls.Add(this.buttonTwo);
			this.panelThree.Controls.Add(this.buttonOne);
			this.panelThree.Location = new System.Drawing.Point(8, 8);
			this.panelThree.Name = "panelThree";
			this.panelThree.Size = new System.Drawing.Size(86, 174);
			this.panelThree.TabIndex = 45;
			// 
			// pictureThree2
			// 
			this.pictureThree2.Location = new System.Drawing.Point(30, 123);
			this.pictureThree2.Name = "pictureThree2";
			this.pictureThree2.Size = new System.Drawing.Size(25, 4);
			this.pictureThree2.TabIndex = 35;
			this.pictureThree2.TabStop = false;
			// 
			// pictureThree1
			// 
			this.pictureThree1.Location = new System.Drawing.Point(30, 67);
			this.pictureThree1.Name = "pictureThree1";
			this.pictureThree1.Size = new System.Drawing.Size(25, 4);
			this.pictureThree1.TabIndex = 34;
			this.pictureThree1.TabStop = false;
			// 
			// pictureThree0
			// 
			this.pictureThree0.Location = new System.Drawing.Point(30, 11);
			this.pictureThree0.Name = "pictureThree0";
			this.pictureThree0.Size = new System.Drawing.Size(25, 4);
			this.pictureThree0.TabIndex = 33;
			this.pictureThree0.TabStop = false;
			// 
			// buttonThree
			// 
			this.buttonThree.BackColor = System.Drawing.Color.Transparent;
			this.buttonThree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonThree.BackgroundImage")));
			this.buttonThree.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonThree.Depress = ((System.Drawing.Image)(resources.GetObject("buttonThree.Depress")));
			this.buttonThree.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonThree.Disabled")));
			this.buttonThree.Hover = ((System.Drawing.Image)(resources.GetObject("buttonThree.Hover")));
			this.buttonThree.Location = new System.Drawing.Point(6, 118);
			this.buttonThree.Name = "buttonThree";
			this.buttonThree.Normal = ((System.Drawing.Image)(resources.GetObject("buttonThree.Normal")));
			this.buttonThree.Selected = ((System.Drawing.Image)(resources.GetObject("buttonThree.Selected")));
			this.buttonThree.Size = new System.Drawing.Size(73, 51);
			this.buttonThree.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonThree.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonThree.TabIndex = 31;
			this.buttonThree.Tag = "2";
			this.buttonThree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonThree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonTwo
			// 
			this.buttonTwo.BackColor = System.Drawing.Color.Transparent;
			this.buttonTwo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonTwo.BackgroundImage")));
			this.buttonTwo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonTwo.Depress = ((System.Drawing.Image)(resources.GetObject("buttonTwo.Depress")));
			this.buttonTwo.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonTwo.Disabled")));
			this.buttonTwo.Hover = ((System.Drawing.Image)(resources.GetObject("buttonTwo.Hover")));
			this.buttonTwo.Location = new System.Drawing.Point(6, 62);
			this.buttonTwo.Name = "buttonTwo";
			this.buttonTwo.Normal = ((System.Drawing.Image)(resources.GetObject("buttonTwo.Normal")));
			this.buttonTwo.Selected = ((System.Drawing.Image)(resources.GetObject("buttonTwo.Selected")));
			this.buttonTwo.Size = new System.Drawing.Size(73, 51);
			this.buttonTwo.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonTwo.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonTwo.TabIndex = 30;
			this.buttonTwo.Tag = "1";
			this.buttonTwo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonTwo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonOne
			// 
			this.buttonOne.BackColor = System.Drawing.Color.Transparent;
			this.buttonOne.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOne.BackgroundImage")));
			this.buttonOne.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonOne.Depress = ((System.Drawing.Image)(resources.GetObject("buttonOne.Depress")));
			this.buttonOne.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonOne.Disabled")));
			this.buttonOne.Hover = ((System.Drawing.Image)(resources.GetObject("buttonOne.Hover")));
			this.buttonOne.Location = new System.Drawing.Point(6, 6);
			this.buttonOne.Name = "buttonOne";
			this.buttonOne.Normal = ((System.Drawing.Image)(resources.GetObject("buttonOne.Normal")));
			this.buttonOne.Selected = ((System.Drawing.Image)(resources.GetObject("buttonOne.Selected")));
			this.buttonOne.Size = new System.Drawing.Size(73, 51);
			this.buttonOne.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonOne.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonOne.TabIndex = 29;
			this.buttonOne.Tag = "0";
			this.buttonOne.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonOne.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// panelSix
			// 
			this.panelSix.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelSix.BackgroundImage")));
			this.panelSix.Controls.Add(this.pictureSix1);
			this.panelSix.Controls.Add(this.pictureSix5);
			this.panelSix.Controls.Add(this.pictureSix2);
			this.panelSix.Controls.Add(this.pictureSix4);
			this.panelSix.Controls.Add(this.pictureSix3);
			this.panelSix.Controls.Add(this.pictureSix0);
			this.panelSix.Controls.Add(this.buttonSixOne);
			this.panelSix.Controls.Add(this.buttonSixFour);
			this.panelSix.Controls.Add(this.buttonSixTwo);
			this.panelSix.Controls.Add(this.buttonSixThree);
			this.panelSix.Controls.Add(this.buttonSixFive);
			this.panelSix.Controls.Add(this.buttonSixSix);
			this.panelSix.Location = new System.Drawing.Point(8, 8);
			this.panelSix.Name = "panelSix";
			this.panelSix.Size = new System.Drawing.Size(86, 174);
			this.panelSix.TabIndex = 46;
			// 
			// pictureSix1
			// 
			this.pictureSix1.Location = new System.Drawing.Point(12, 68);
			this.pictureSix1.Name = "pictureSix1";
			this.pictureSix1.Size = new System.Drawing.Size(22, 4);
			this.pictureSix1.TabIndex = 37;
			this.pictureSix1.TabStop = false;
			// 
			// pictureSix5
			// 
			this.pictureSix5.Location = new System.Drawing.Point(50, 124);
			this.pictureSix5.Name = "pictureSix5";
			this.pictureSix5.Size = new System.Drawing.Size(22, 4);
			this.pictureSix5.TabIndex = 41;
			this.pictureSix5.TabStop = false;
			// 
			// pictureSix2
			// 
			this.pictureSix2.Location = new System.Drawing.Point(12, 124);
			this.pictureSix2.Name = "pictureSix2";
			this.pictureSix2.Size = new System.Drawing.Size(22, 4);
			this.pictureSix2.TabIndex = 38;
			this.pictureSix2.TabStop = false;
			// 
			// pictureSix4
			// 
			this.pictureSix4.Location = new System.Drawing.Point(50, 68);
			this.pictureSix4.Name = "pictureSix4";
			this.pictureSix4.Size = new System.Drawing.Size(22, 4);
			this.pictureSix4.TabIndex = 40;
			this.pictureSix4.TabStop = false;
			// 
			// pictureSix3
			// 
			this.pictureSix3.Location = new System.Drawing.Point(50, 12);
			this.pictureSix3.Name = "pictureSix3";
			this.pictureSix3.Size = new System.Drawing.Size(22, 4);
			this.pictureSix3.TabIndex = 39;
			this.pictureSix3.TabStop = false;
			// 
			// pictureSix0
			// 
			this.pictureSix0.Location = new System.Drawing.Point(12, 12);
			this.pictureSix0.Name = "pictureSix0";
			this.pictureSix0.Size = new System.Drawing.Size(22, 4);
			this.pictureSix0.TabIndex = 36;
			this.pictureSix0.TabStop = false;
			// 
			// buttonSixOne
			// 
			this.buttonSixOne.BackColor = System.Drawing.Color.Transparent;
			this.buttonSixOne.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSixOne.BackgroundImage")));
			this.buttonSixOne.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonSixOne.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSixOne.Depress")));
			this.buttonSixOne.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSixOne.Disabled")));
			this.buttonSixOne.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSixOne.Hover")));
			this.buttonSixOne.Location = new System.Drawing.Point(5, 7);
			this.buttonSixOne.Name = "buttonSixOne";
			this.buttonSixOne.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSixOne.Normal")));
			this.buttonSixOne.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSixOne.Selected")));
			this.buttonSixOne.Size = new System.Drawing.Size(36, 51);
			this.buttonSixOne.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonSixOne.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonSixOne.TabIndex = 29;
			this.buttonSixOne.Tag = "0";
			this.buttonSixOne.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonSixOne.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonSixFour
			// 
			this.buttonSixFour.BackColor = System.Drawing.Color.Transparent;
			this.buttonSixFour.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSixFour.BackgroundImage")));
			this.buttonSixFour.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonSixFour.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSixFour.Depress")));
			this.buttonSixFour.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSixFour.Disabled")));
			this.buttonSixFour.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSixFour.Hover")));
			this.buttonSixFour.Location = new System.Drawing.Point(44, 8);
			this.buttonSixFour.Name = "buttonSixFour";
			this.buttonSixFour.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSixFour.Normal")));
			this.buttonSixFour.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSixFour.Selected")));
			this.buttonSixFour.Size = new System.Drawing.Size(36, 51);
			this.buttonSixFour.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonSixFour.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonSixFour.TabIndex = 32;
			this.buttonSixFour.Tag = "3";
			this.buttonSixFour.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonSixFour.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonSixTwo
			// 
			this.buttonSixTwo.BackColor = System.Drawing.Color.Transparent;
			this.buttonSixTwo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSixTwo.BackgroundImage")));
			this.buttonSixTwo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonSixTwo.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSixTwo.Depress")));
			this.buttonSixTwo.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSixTwo.Disabled")));
			this.buttonSixTwo.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSixTwo.Hover")));
			this.buttonSixTwo.Location = new System.Drawing.Point(5, 64);
			this.buttonSixTwo.Name = "buttonSixTwo";
			this.buttonSixTwo.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSixTwo.Normal")));
			this.buttonSixTwo.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSixTwo.Selected")));
			this.buttonSixTwo.Size = new System.Drawing.Size(36, 51);
			this.buttonSixTwo.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonSixTwo.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonSixTwo.TabIndex = 30;
			this.buttonSixTwo.Tag = "1";
			this.buttonSixTwo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonSixTwo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonSixThree
			// 
			this.buttonSixThree.BackColor = System.Drawing.Color.Transparent;
			this.buttonSixThree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSixThree.BackgroundImage")));
			this.buttonSixThree.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonSixThree.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSixThree.Depress")));
			this.buttonSixThree.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSixThree.Disabled")));
			this.buttonSixThree.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSixThree.Hover")));
			this.buttonSixThree.Location = new System.Drawing.Point(5, 120);
			this.buttonSixThree.Name = "buttonSixThree";
			this.buttonSixThree.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSixThree.Normal")));
			this.buttonSixThree.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSixThree.Selected")));
			this.buttonSixThree.Size = new System.Drawing.Size(36, 51);
			this.buttonSixThree.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonSixThree.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonSixThree.TabIndex = 31;
			this.buttonSixThree.Tag = "2";
			this.buttonSixThree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonSixThree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonSixFive
			// 
			this.buttonSixFive.BackColor = System.Drawing.Color.Transparent;
			this.buttonSixFive.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSixFive.BackgroundImage")));
			this.buttonSixFive.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonSixFive.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSixFive.Depress")));
			this.buttonSixFive.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSixFive.Disabled")));
			this.buttonSixFive.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSixFive.Hover")));
			this.buttonSixFive.Location = new System.Drawing.Point(44, 64);
			this.buttonSixFive.Name = "buttonSixFive";
			this.buttonSixFive.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSixFive.Normal")));
			this.buttonSixFive.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSixFive.Selected")));
			this.buttonSixFive.Size = new System.Drawing.Size(35, 51);
			this.buttonSixFive.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonSixFive.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonSixFive.TabIndex = 33;
			this.buttonSixFive.Tag = "4";
			this.buttonSixFive.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonSixFive.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// buttonSixSix
			// 
			this.buttonSixSix.BackColor = System.Drawing.Color.Transparent;
			this.buttonSixSix.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSixSix.BackgroundImage")));
			this.buttonSixSix.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonSixSix.Depress = ((System.Drawing.Image)(resources.GetObject("buttonSixSix.Depress")));
			this.buttonSixSix.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonSixSix.Disabled")));
			this.buttonSixSix.Hover = ((System.Drawing.Image)(resources.GetObject("buttonSixSix.Hover")));
			this.buttonSixSix.Location = new System.Drawing.Point(44, 120);
			this.buttonSixSix.Name = "buttonSixSix";
			this.buttonSixSix.Normal = ((System.Drawing.Image)(resources.GetObject("buttonSixSix.Normal")));
			this.buttonSixSix.Selected = ((System.Drawing.Image)(resources.GetObject("buttonSixSix.Selected")));
			this.buttonSixSix.Size = new System.Drawing.Size(36, 51);
			this.buttonSixSix.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonSixSix.Style = Quasario.Common.Driver.C4Style.Invisible;
			this.buttonSixSix.TabIndex = 34;
			this.buttonSixSix.Tag = "5";
			this.buttonSixSix.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
			this.buttonSixSix.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// ButtonNumberlabel
			// 
			this.ButtonNumberlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ButtonNumberlabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.ButtonNumberlabel.Location = new System.Drawing.Point(112, 16);
			this.ButtonNumberlabel.Name = "ButtonNumberlabel";
			this.ButtonNumberlabel.Size = new System.Drawing.Size(100, 16);
			this.ButtonNumberlabel.TabIndex = 48;
			this.ButtonNumberlabel.Text = "Button";
			// 
			// ButtonLEDOn
			// 
			this.ButtonLEDOn.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ButtonLEDOn.Location = new System.Drawing.Point(112, 40);
			this.ButtonLEDOn.Name = "ButtonLEDOn";
			this.ButtonLEDOn.Size = new System.Drawing.Size(112, 23);
			this.ButtonLEDOn.TabIndex = 49;
			this.ButtonLEDOn.Text = "Set LED State ON";
			this.ButtonLEDOn.Click += new System.EventHandler(this.SetLEDStateOn_click);
			// 
			// ButtonLEDOff
			// 
			this.ButtonLEDOff.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ButtonLEDOff.Location = new System.Drawing.Point(112, 72);
			this.ButtonLEDOff.Name = "ButtonLEDOff";
			this.ButtonLEDOff.Size = new System.Drawing.Size(112, 23);
			this.ButtonLEDOff.TabIndex = 50;
			this.ButtonLEDOff.Text = "Set LED State OFF";
			this.ButtonLEDOff.Click += new System.EventHandler(this.SetLEDStateOff_click);
			// 
			// LEDColor
			// 
			this.LEDColor.Appearance = System.Windows.Forms.Appearance.Button;
			this.LEDColor.BackColor = System.Drawing.Color.White;
			this.LEDColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LEDColor.Depress = ((System.Drawing.Image)(resources.GetObject("LEDColor.Depress")));
			this.LEDColor.Disabled = ((System.Drawing.Image)(resources.GetObject("LEDColor.Disabled")));
			this.LEDColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.LEDColor.Hover = ((System.Drawing.Image)(resources.GetObject("LEDColor.Hover")));
			this.LEDColor.Image = ((System.Drawing.Image)(resources.GetObject("LEDColor.Image")));
			this.LEDColor.Location = new System.Drawing.Point(208, 120);
			this.LEDColor.Name = "LEDColor";
			this.LEDColor.Normal = ((System.Drawing.Image)(resources.GetObject("LEDColor.Normal")));
			this.LEDColor.Selected = ((System.Drawing.Image)(resources.GetObject("LEDColor.Selected")));
			this.LEDColor.Size = new System.Drawing.Size(26, 26);
			this.LEDColor.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.LEDColor.Style = Quasario.Common.Driver.C4Style.Visible;
			this.LEDColor.TabIndex = 52;
			this.LEDColor.Click += new System.EventHandler(this.ChooseLEDColor_click);
			// 
			// SetColorLabel
			// 
			this.SetColorLabel.Location = new System.Drawing.Point(120, 120);
			this.SetColorLabel.Name = "SetColorLabel";
			this.SetColorLabel.Size = new System.Drawing.Size(88, 23);
			this.SetColorLabel.TabIndex = 53;
			this.SetColorLabel.Text = "Set LED Color";
			// 
			// ControlControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.SetColorLabel);
			this.Controls.Add(this.LEDColor);
			this.Controls.Add(this.ButtonLEDOff);
			this.Controls.Add(this.ButtonLEDOn);
			this.Controls.Add(this.ButtonNumberlabel);
			this.Controls.Add(this.panelTwo);
			this.Controls.Add(this.panelSix);
			this.Controls.Add(this.panelThree);
			this.Name = "ControlControl";
			this.Size = new System.Drawing.Size(272, 208);
			this.Load += new System.EventHandler(this.ControlControl_Load);
			this.panelTwo.ResumeLayout(false);
			this.panelThree.ResumeLayout(false);
			this.panelSix.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    #region Application Specific code
    /// <summary>
    /// The local selected button index
    /// </summary>
    private int CurrentButtonSelection
    {
      get
      {
        return m_selected;
      }
      set
      {
        m_selected = value;
        // Shows a 1-based number, except in the two-button layout, where index 2 is its second
        // button. So index 0 shows "Button 1", and index 2 shows "Button 2" with two buttons but
        // "Button 3" with three.
        ButtonNumberlabel.Text = String.Format( "Button {0}", 
          (m_driver.ButtonCount == 2 && m_selected == 2) ? 
          2 : (m_selected+1) );
      }
    }

    /// <summary>
    /// Sets the display buttons to show the state of the current button.
    /// If ManagedFlag is set, disables the ON and OFF state LED controls.
    /// </summary>
    private void ShowCurrentButtonStatus()
    {
      // A button the driver reports as managed cannot have its LED state switched from here.
      ButtonLEDOn.Enabled = ButtonLEDOff.Enabled = !m_driver.ManagedFlag( this.CurrentButtonSelection  );
      string hexcolor = m_driver.CurLed(this.CurrentButtonSelection);
      // Unlike SetPicture there is no length check, so the driver must return at least six hex
      // digits here.
      this.LEDColor.BackColor = Color.FromArgb( 
        Convert.ToInt32(hexcolor.Substring(0,2),16),
        Convert.ToInt32(hexcolor.Substring(2,2),16),
        Convert.ToInt32(hexcolor.Substring(4,2),16) );
      SetPicture(this.CurrentButtonSelection);
      this.Invalidate();
    }

    private void button_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if( sender is C4Button )
      {
        C4Button button = sender as C4Button;
        // The Tag strings "0" to "5" set in InitializeComponent are the driver indices.
        int id = int.Parse( (string)button.Tag );
        m_pushTime = System.DateTime.Now;
        Push(id);
      }
    }

    private void button_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if( sender is C4Button )
      {
        C4Button button = sender as C4Button;
        int id = int.Parse( (string)button.Tag );
        DateTime whenReleased = System.DateTime.Now;
        // A press at 0 ms released at 180 ms sends a click; released at 300 ms it sends a release.
        // In both cases a push was already sent on mouse-down.
        if( (whenReleased - m_pushTime).TotalMilliseconds < CLICK_TIME ) 
        {
          ClickB(id);
        }
        else
        {
          Release(id);
        }
        // Selection follows the button last released, then the right-hand controls refresh for it.
        CurrentButtonSelection = id;
        ShowCurrentButtonStatus();
      }
    }

    private void ChooseLEDColor_click(object sender, System.EventArgs e)
    {
      if( DialogResult.OK == ChooseColorDlg.ShowDialog() )
      {
        int iR,iG,iB; string sR,sG,sB;
        iR = Convert.ToInt32(ChooseColorDlg.Color.R);
        iG = Convert.ToInt32(ChooseColorDlg.Color.G);
        iB = Convert.ToInt32(ChooseColorDlg.Color.B);
        this.LEDColor.BackColor = Color.FromArgb(iR,iG,iB);
        // The "x02" format gives two lowercase hex digits per channel, so 10 becomes "0a". The
        // joined string is the six-digit form that SetPicture and ShowCurrentButtonStatus parse.
        sR = iR.ToString("x02");
        sG = iG.ToString("x02");
        sB = iB.ToString("x02");
        m_driver.CurLed( CurrentButtonSelection, sR+sG+sB );
        // Re-reads the colour from the driver, so the swatch and strip show what the driver
        // stored.
        ShowCurrentButtonStatus();
      }
      this.Invalidate();
    }

    private void SetLEDStateOff_click(object sender, System.EventArgs e)
    {
      // Both state handlers refresh after the change so the enabled state and colours follow the
      // driver.
      m_driver.CurState( CurrentButtonSelection, false );
      ShowCurrentButtonStatus();
    }

    private void SetLEDStateOn_click(object sender, System.EventArgs e)
    {
      m_driver.CurState( CurrentButtonSelection, true );
      ShowCurrentButtonStatus();      
    }
    #endregion
  }
}
