/*
 * A WinForms panel for one relay driver: three buttons send the driver's open, close and toggle
 * command data, and the toggle button's image follows the driver's current state. On load it asks
 * for the relay state, then takes images, labels and title from the driver. The constructor
 * subscribes to StateChanged, and Dispose unsubscribes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common;
using Quasario.Common.Driver;

namespace talvonor
{
	public class ControlControl : UserControl
	{
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.Button buttonToggle;
		private System.Windows.Forms.Label lblTurnOff;
		private System.Windows.Forms.Label lblToggle;
		private System.Windows.Forms.Label lblTurnOn;
		private System.Windows.Forms.Label lblTitle;
		private System.ComponentModel.IContainer components;

		private readonly Driver m_driver;

		public ControlControl(Driver driver)
		{
			InitializeComponent();

			this.m_driver = driver;
			m_driver.StateChanged += new StateChangedEventHandler(OnStateChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unsubscribing stops the driver from keeping a reference to, and calling into, a
				// disposed control.
				m_driver.StateChanged -= new StateChangedEventHandler(OnStateChanged);
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.buttonToggle = new System.Windows.Forms.Button();
			this.lblTurnOff = new System.Windows.Forms.Label();
			this.lblToggle = new System.Windows.Forms.Label();
			this.lblTurnOn = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = System.Drawing.Color.Transparent;
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonClose.Location = new System.Drawing.Point(254, 38);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(32, 32);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.BackColor = System.Drawing.Color.Transparent;
			this.buttonOpen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOpen.Location = new System.Drawing.Point(50, 38);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(32, 32);
			this.buttonOpen.TabIndex = 3;
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// buttonToggle
			// 
			this.buttonToggle.BackColor = System.Drawing.Color.Transparent;
			this.buttonToggle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonToggle.Location = new System.Drawing.Point(155, 38);
			this.buttonToggle.Name = "buttonToggle";
			this.buttonToggle.Size = new System.Drawing.Size(32, 32);
			this.buttonToggle.TabIndex = 0;
			this.buttonToggle.Click += new System.EventHandler(this.buttonToggle_Click);
			// 
			// lblTurnOff
			// 
			this.lblTurnOff.BackColor = System.Drawing.Color.Transparent;
			this.lblTurnOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblTurnOff.Location = new System.Drawing.Point(10, 77);
			this.lblTurnOff.Name = "lblTurnOff";
			this.lblTurnOff.Size = new System.Drawing.Size(110, 24);
			this.lblTurnOff.TabIndex = 5;
			this.lblTurnOff.Text = "Turn Off";
			this.lblTurnOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblToggle
			// 
			this.lblToggle.BackColor = System.Drawing.Color.Transparent;
			this.lblToggle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblToggle.Location = new System.Drawing.Point(128, 77);
			this.lblToggle.Name = "lblToggle";
			this.lblToggle.Size = new System.Drawing.Size(88, 24);
			this.lblToggle.TabIndex = 7;
			this.lblToggle.Text = "Toggle";
			this.lblToggle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTurnOn
			// 
			this.lblTurnOn.BackColor = System.Drawing.Color.Transparent;
			this.lblTurnOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblTurnOn.Location = new System.Drawing.Point(222, 77);
			this.lblTurnOn.Name = "lblTurnOn";
			this.lblTurnOn.Size = new System.Drawing.Size(110, 24);
			this.lblTurnOn.TabIndex = 8;
			this.lblTurnOn.Text = "Turn On";
			this.lblTurnOn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblTitle.Location = new System.Drawing.Point(118, 6);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(104, 16);
			this.lblTitle.TabIndex = 9;
			this.lblTitle.Text = "Single Relay";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ControlControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblTurnOn);
			this.Controls.Add(this.lblToggle);
			this.Controls.Add(this.lblTurnOff);
			this.Controls.Add(this.buttonToggle);
			this.Controls.Add(this.buttonOpen);
			this.Controls.Add(this.buttonClose);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ControlControl";
			this.Size = new System.Drawing.Size(357, 132);
			this.Load += new System.EventHandler(this.ControlControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonToggle_Click(object sender, System.EventArgs e)
		{
			// Each Command value, cast to int, indexes Commands, so TOGGLE reads entry 2.
			m_driver.DataToDriver( m_driver.Commands[(int)Command.TOGGLE].Data /*toggle relay*/ );
		}

		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			m_driver.DataToDriver( m_driver.Commands[(int)Command.OPEN].Data /*open relay*/ );
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			m_driver.DataToDriver( m_driver.Commands[(int)Command.CLOSE].Data /*close relay*/ );
		}

		private void OnStateChanged(DriverBase driver)
		{
			buttonToggle.Image = m_driver.CurrentState.LargeImage;
			Invalidate();
		}

		private void ControlControl_Load(object sender, System.EventArgs e)
		{
			// Sends the state query before reading CurrentState; later StateChanged events refresh
			// the toggle image.
			m_driver.DataToDriver( m_driver.Commands[(int)Command.GET_RELAY_STATE].Data ); /*GET_RELAY_STATE*/
			buttonToggle.Image = m_driver.CurrentState.LargeImage;
			// States entries 1 and 2 give the open and close images and the Turn Off/Turn On
			// labels, so the driver needs at least three states.
			buttonOpen.Image = m_driver.States[1].LargeImage;
			buttonClose.Image = m_driver.States[2].LargeImage;
			lblTurnOff.Text = m_driver.States[1].Label;
			lblTurnOn.Text = m_driver.States[2].Label;
			lblTitle.Text = m_driver.Name;
			Invalidate();
		}
	}

	internal enum Property
	{
		InvertProperty, PulseTypeProperty
	};

	/// <summary>
	/// Member order sets the index into Commands, so reordering changes which command each button
	/// sends.
	/// </summary>
	internal enum Command
	{
		OPEN, CLOSE, TOGGLE, GET_RELAY_STATE
	};

	public delegate void ControlUpdater();

	internal enum ControlConnection
	{
		RELAY = 1
	};

	internal enum Variable
	{
		RELAY_STATE = 1000
	};

	internal enum Event
	{
		RELAY_OPENED = 1, RELAY_CLOSED
	};

	internal enum Conditional
	{
		IS_OPEN, IS_CLOSED
	};
}
