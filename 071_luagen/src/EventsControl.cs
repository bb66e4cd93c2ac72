/*
 * A user control that lists a driver's events in a drop-down and reports the chosen event's ID and
 * raw description to subscribers of EventItemChanged. On load it fills the list from the driver's
 * event collection, selects the first entry and checks the radio button. Checking the button
 * enables the list and sends the current selection. After that, a selection change is sent only
 * once loading has finished, which m_loaded tracks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;	
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer;
using Quasario.Designer.Interfaces;
namespace lua_gen
{
	public class EventsControl : System.Windows.Forms.UserControl,
		Quasario.Designer.Interfaces.IEventControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton rbCustomEvent;
		/// <summary>
		/// Backing delegate for EventItemChanged. Its add and remove accessors lock on this
		/// instance.
		/// </summary>
		private Quasario.Designer.Interfaces.EventItemChangedEventHandler m_eventItemChanged;
		private System.Windows.Forms.ComboBox cboEvents;
		#region Implementation of IEventControl

		public event Quasario.Designer.Interfaces.EventItemChangedEventHandler EventItemChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_eventItemChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_eventItemChanged -= value;
			}
		}

		#endregion

		private readonly Driver m_driver;
		private bool m_loaded = false;

		public EventsControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			m_driver = driver;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.rbCustomEvent = new System.Windows.Forms.RadioButton();
			this.cboEvents = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// rbCustomEvent
			// 
			this.rbCustomEvent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbCustomEvent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rbCustomEvent.Location = new System.Drawing.Point(8, 8);
			this.rbCustomEvent.Name = "rbCustomEvent";
			this.rbCustomEvent.Size = new System.Drawing.Size(19, 16);
			this.rbCustomEvent.TabIndex = 4;
			this.rbCustomEvent.CheckedChanged += new System.EventHandler(this.rbCustomEvent_CheckedChanged);
			// 
			// cboEvents
			// 
			this.cboEvents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboEvents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEvents.Enabled = false;
			this.cboEvents.FormattingEnabled = true;
			this.cboEvents.Location = new System.Drawing.Point(33, 6);
			this.cboEvents.Name = "cboEvents";
			this.cboEvents.Size = new System.Drawing.Size(235, 21);
			this.cboEvents.TabIndex = 9;
			this.cboEvents.SelectedIndexChanged += new System.EventHandler(this.cboEvents_SelectedIndexChanged);
			// 
			// EventsControl
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.cboEvents);
			this.Controls.Add(this.rbCustomEvent);
			this.Name = "EventsControl";
			this.Size = new System.Drawing.Size(279, 56);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion
		private void Send( DriverEvent Event )
		{
			// Nothing is sent when there are no subscribers or the item is not a DriverEvent, for
			// example when nothing is selected.
			if ( m_eventItemChanged != null && Event != null )
			{
				m_eventItemChanged( Event.ID , Event.RawDescription );
			}
		}

		private void SendSelectedItem()
		{
			Send( cboEvents.SelectedItem as DriverEvent );
		}

		private void rbCustomEvent_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( rbCustomEvent.Checked )
			{
				cboEvents.Enabled = true;
				SendSelectedItem();
			}
			else
			{
				// Unchecking only disables the list and sends nothing, so subscribers keep the
				// last event they were given.
				cboEvents.Enabled = false;
			}
			
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			ArrayList arrangedEvents = new ArrayList();

			foreach ( DriverEvent Event in m_driver.Events.Values )
			{
				arrangedEvents.Add( Event );
			}
			// This reverses whatever order the driver's event collection enumerates in.
			arrangedEvents.Reverse();
			foreach ( DriverEvent Event in arrangedEvents )
			{
				// Events whose ToString returns null are left out of the list.
				if ( Event.ToString() != null ) cboEvents.Items.Add( Event );
			}
			if ( cboEvents.Items.Count != 0 )
			{
				// Setting the index here raises SelectedIndexChanged while m_loaded is still
				// false, so nothing is sent. The checking on the next line then sends the
				// selection once.
				cboEvents.SelectedIndex = 0;
				rbCustomEvent.Checked = true;
			}

			m_loaded = true;
		}

		private void cboEvents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( m_loaded ) SendSelectedItem();
		}
	}
}
