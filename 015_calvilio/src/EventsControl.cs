/*
 * Lets the user choose an intercom device and one of five event kinds, and reports the choice to
 * the host through EventItemChanged as a numeric event ID plus a readable sentence. On load, the
 * device list is filled from the agent's devices. Every later list selection or radio button
 * change goes through UpdateEventView, which reads the selected item's Tag and the checked button
 * to build the report. The agent passed to the constructor must be usable before Load fires.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Common;
using Quasario.Designer.Interfaces;

namespace calvilio
{
	public class EventsControl : UserControl, IEventControl
	{
		/// <summary>
		/// These numeric values are what listeners receive, cast to int, so changing them changes
		/// the IDs the host sees.
		/// </summary>
		private enum EventIds
		{
			EVENT_SESSION_STARTED = 1,
			EVENT_SESSION_ENDED = 2,
			EVENT_PRIVACYSETTINGS_CHANGED = 3,
			EVENT_ANSWERMODE_CHANGED = 4,
			EVENT_RINGSETTINGS_CHANGED = 5
		}

		public delegate void formclose();

		private readonly Agent m_agent;
		private ListView m_listIntercomDevices;
		private ColumnHeader columnHeader1;
		private RadioButton radioButton_sessionStarted;
		private Container components = null;
		private RadioButton radioButton_sessionEnded;
		private RadioButton radioButton_privaceModeChanged;
		private RadioButton radioButtonRingSetting;
		private RadioButton radioButton_answerMode;

		public event EventItemChangedEventHandler EventItemChanged;

		public EventsControl( Agent agent )
		{
			// Set some control styles to cause the control to be drawn without redrawing the background
			// This prevents flicker and allows transparent gif files to be drawn over the background.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			InitializeComponent();

			m_agent = agent;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			this.m_listIntercomDevices = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.radioButton_sessionStarted = new System.Windows.Forms.RadioButton();
			this.radioButton_sessionEnded = new System.Windows.Forms.RadioButton();
			this.radioButton_answerMode = new System.Windows.Forms.RadioButton();
			this.radioButton_privaceModeChanged = new System.Windows.Forms.RadioButton();
			this.radioButtonRingSetting = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// m_listIntercomDevices
			// 
			this.m_listIntercomDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_listIntercomDevices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_listIntercomDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.columnHeader1});
			this.m_listIntercomDevices.FullRowSelect = true;
			this.m_listIntercomDevices.HideSelection = false;
			this.m_listIntercomDevices.Location = new System.Drawing.Point(0, 8);
			this.m_listIntercomDevices.MultiSelect = false;
			this.m_listIntercomDevices.Name = "m_listIntercomDevices";
			this.m_listIntercomDevices.Size = new System.Drawing.Size(320, 183);
			this.m_listIntercomDevices.TabIndex = 2;
			this.m_listIntercomDevices.UseCompatibleStateImageBehavior = false;
			this.m_listIntercomDevices.View = System.Windows.Forms.View.Details;
			this.m_listIntercomDevices.SelectedIndexChanged += new System.EventHandler(this.m_listIntercomDevices_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Intercom Devices";
			this.columnHeader1.Width = 266;
			// 
			// radioButton_sessionStarted
			// 
			this.radioButton_sessionStarted.Location = new System.Drawing.Point(8, 194);
			this.radioButton_sessionStarted.Name = "radioButton_sessionStarted";
			this.radioButton_sessionStarted.Size = new System.Drawing.Size(104, 24);
			this.radioButton_sessionStarted.TabIndex = 3;
			this.radioButton_sessionStarted.Tag = "SESSIONSTARTED";
			this.radioButton_sessionStarted.Text = "Session Started";
			this.radioButton_sessionStarted.Click += new System.EventHandler(this.RadioButton_clicked);
			// 
			// radioButton_sessionEnded
			// 
			this.radioButton_sessionEnded.Location = new System.Drawing.Point(8, 219);
			this.radioButton_sessionEnded.Name = "radioButton_sessionEnded";
			this.radioButton_sessionEnded.Size = new System.Drawing.Size(104, 24);
			this.radioButton_sessionEnded.TabIndex = 4;
			this.radioButton_sessionEnded.Tag = "SESSIONENDED";
			this.radioButton_sessionEnded.Text = "Session Ended";
			this.radioButton_sessionEnded.Click += new System.EventHandler(this.RadioButton_clicked);
			// 
			// radioButton_answerMode
			// 
			this.radioButton_answerMode.Location = new System.Drawing.Point(8, 269);
			this.radioButton_answerMode.Name = "radioButton_answerMode";
			this.radioButton_answerMode.Size = new System.Drawing.Size(169, 24);
			this.radioButton_answerMode.TabIndex = 5;
			this.radioButton_answerMode.Tag = "ANSWERMODECHANGED";
			this.radioButton_answerMode.Text = "Answer Mode Changed";
			this.radioButton_answerMode.Click += new System.EventHandler(this.RadioButton_clicked);
			// 
			// radioButton_privaceModeChanged
			// 
			this.radioButton_privaceModeChanged.Location = new System.Drawing.Point(8, 244);
			this.radioButton_privaceModeChanged.Name = "radioButton_privaceModeChanged";
			this.radioButton_privaceModeChanged.Size = new System.Drawing.Size(169, 24);
			this.radioButton_privaceModeChanged.TabIndex = 6;
			this.radioButton_privaceModeChanged.Tag = "PRIVACYMODECHANGED";
			this.radioButton_privaceModeChanged.Text = "Privacy Mode Changed";
			this.radioButton_privaceModeChanged.Click += new System.EventHandler(this.RadioButton_clicked);
			// 
			// radioButtonRingSetting
			// 
			this.radioButtonRingSetting.Location = new System.Drawing.Point(8, 294);
			this.radioButtonRingSetting.Name = "radioButtonRingSetting";
			this.radioButtonRingSetting.Size = new System.Drawing.Size(169, 24);
			this.radioButtonRingSetting.TabIndex = 7;
			this.radioButtonRingSetting.Tag = "RINGSETTINGCHANGED";
			this.radioButtonRingSetting.Text = "Ring Setting Changed";
			this.radioButtonRingSetting.Click += new System.EventHandler(this.RadioButton_clicked);
			this.radioButtonRingSetting.CheckedChanged += new System.EventHandler(this.radioButtonRingSetting_CheckedChanged);
			// 
			// EventsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.radioButtonRingSetting);
			this.Controls.Add(this.radioButton_privaceModeChanged);
			this.Controls.Add(this.radioButton_answerMode);
			this.Controls.Add(this.radioButton_sessionEnded);
			this.Controls.Add(this.radioButton_sessionStarted);
			this.Controls.Add(this.m_listIntercomDevices);
			this.Name = "EventsControl";
			this.Size = new System.Drawing.Size(328, 322);
			this.Load += new System.EventHandler(this.EventsControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The list is filled before the buttons are enabled, because enabling depends on whether
		/// any device was added.
		/// </summary>
		private void EventsControl_Load(object sender, System.EventArgs e)
		{
			UpdateDeviceList();
			if( m_listIntercomDevices.Items.Count > 0 )
			{
				RadioButtonsEnabled = true;
			}
			else
			{
				RadioButtonsEnabled = false;
			}
			radioButton_sessionStarted.Checked = true;
		}

		private bool RadioButtonsEnabled
		{
			set
			{
				radioButton_sessionStarted.Enabled = value;
				radioButton_sessionEnded.Enabled = value;
				radioButton_answerMode.Enabled = value;
			}
		}

		private void UpdateEventView()
		{
			// Nothing is reported until a device is selected, so radio clicks made before a
			// selection are ignored.
			if( m_listIntercomDevices.Items.Count > 0 && m_listIntercomDevices.SelectedItems.Count > 0 )
			{
				// Example: with device text "Lobby" and Session Ended checked, this sends ID 2 and
				// "When device 'Lobby' Session Ended".
				EventIds iID = EventIds.EVENT_SESSION_STARTED;
				IntercomDevice device = m_listIntercomDevices.SelectedItems[0].Tag as IntercomDevice;
				string strEvent = "When device '" + device.ToString() + "' ";
				if( radioButton_sessionStarted.Checked )
				{
					strEvent += radioButton_sessionStarted.Text;
					iID = EventIds.EVENT_SESSION_STARTED;
				} 
				else if ( radioButton_sessionEnded.Checked )
				{
					strEvent += radioButton_sessionEnded.Text;
					iID = EventIds.EVENT_SESSION_ENDED;
				}
				else if ( radioButton_privaceModeChanged.Checked )
				{
					strEvent += radioButton_privaceModeChanged.Text;
					iID = EventIds.EVENT_PRIVACYSETTINGS_CHANGED;
				}
				else if ( radioButton_answerMode.Checked )
				{
					strEvent += radioButton_answerMode.Text;
					iID = EventIds.EVENT_ANSWERMODE_CHANGED;
				}
				else if ( radioButtonRingSetting.Checked )
				{
					strEvent += radioButtonRingSetting.Text;
					iID = EventIds.EVENT_RINGSETTINGS_CHANGED;
				}

				EventItemChanged((int) iID, strEvent );
			}
		}

		private void RadioButton_clicked(object sender, System.EventArgs e)
		{
			// Only radio buttons are wired here, so any other sender does nothing.
			RadioButton radio = sender as RadioButton;

			if( radio != null )
			{
				UpdateEventView();
			}
		}

		private void UpdateDeviceList()
		{
			// Items are appended without clearing the list, so this runs once, from Load.
			ArrayList devices = m_agent.GetAllDevices();

			foreach( IntercomDevice device in devices )
			{
				Device agentDevice = C4System.Instance.ItemManager.DeviceFromID( device.m_idDevice );

				// Devices whose ID the item manager cannot resolve are skipped, so the list can
				// hold fewer entries than the agent returns.
				if( agentDevice != null )
				{
					ListViewItem item = new ListViewItem( agentDevice.Room.Name + "->" + agentDevice.Name );
					// The IntercomDevice is kept in Tag because UpdateEventView reads it back from
					// the selected item.
					item.Tag = device;
					m_listIntercomDevices.Items.Add( item );
				}
			}
		}

		private void m_listIntercomDevices_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateEventView();
		}

		private void radioButtonRingSetting_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateEventView();
		}
	}
}
