/*
 * Holds one device's connection to its system manager, tracks the device's state and gathers the
 * manager's text feedback. Connect always drops any earlier session first, then subscribes to
 * feedback and builds the device's view; Disconnect undoes this. Update and ValidateAndRepair run
 * their work on a pool thread, so state changes and their events can come from that thread. State
 * is read and written under a lock on the instance, and each feedback line is appended to the
 * device's log and broadcast through a static event.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Reflection;
using Quasario.Client;

namespace Quasario.Sysman
{
	public class HardwareDevice
	{
		#region Private Fields and Properties
		private DeviceState m_deviceState;
		private SysManager m_sysman;
		private string m_uuid;
		private string m_address;
		private StringBuilder m_output = new StringBuilder();
		private DeviceControl m_deviceControl;
		#endregion

		#region Public Events
		public event DeviceStateChangedEventHandler DeviceStateChanged;
		/// <summary>
		/// Static, so one subscriber hears output from every device; the sender argument tells
		/// which one.
		/// </summary>
		static public event OutputChangedEventHandler OutputChanged;
		#endregion

		#region Constructors
		public HardwareDevice(string uuid, string address)
		{
			m_uuid = uuid;
			m_address = address;
			m_sysman = null;
		}
		#endregion

		#region Public Accessors
		internal void SetDeviceState(DeviceState state)
		{
			// The event is raised inside the lock, so handlers run before any other thread can
			// read or change the state.
			lock(this)
			{
				m_deviceState = state;
				if (DeviceStateChanged != null)
				{
					DeviceStateChanged(this, m_deviceState);
				}
			}
		}

		public DeviceState DeviceState
		{
			get 
			{
				lock(this)
				{
					return m_deviceState;
				}
			}
		}


		public DeviceControl DeviceControl
		{
			get { return m_deviceControl; }
			set { m_deviceControl = value; }
		}

		public string UUID
		{
			get { return m_uuid; }
		}

		public string Address
		{
			get { return m_address; }
			set { m_address = value; }
		}

		public string Output
		{
			get { return m_output.ToString(); }
		}

		public SysManager Sysman
		{
			get { return m_sysman; }
		}
		#endregion

		#region Public Methods
		public virtual void Disconnect()
		{
			if (m_deviceControl != null)
			{
				m_deviceControl = null;
			}
			// Disconnected is raised only when a session existed, so a repeated call is silent.
			if (m_sysman != null)
			{
				m_sysman.Close();
				m_sysman.Feedback -= new SysmanFeedbackEventHandler(OnFeedback);
				m_sysman = null;
				SetDeviceState(DeviceState.Disconnected);
			}
		}
		public virtual bool Connect()
		{
			Disconnect();
			
			m_sysman = new SysManager();
			// Port 5800 is fixed. On failure the manager is dropped and no state event is raised.
			bool connected = m_sysman.Connect(m_address, 5800);
			if (connected)
			{
				m_sysman.Feedback += new SysmanFeedbackEventHandler(OnFeedback);
				this.DeviceControl = new DeviceControl(this);
				SetDeviceState(DeviceState.Connected);
			}
			else
			{
				m_sysman = null;
			}
			return connected;
		}		
		public void Update()
		{
			Cursor.Current = Cursors.WaitCursor;
			// see if there is enough disk space to perform the update
			if (m_sysman != null && m_sysman.CheckTatungDiskSpace())
			{
				MessageBox.Show(null, "System Manager has made a configuration setting change that requires the device to reboot.\nAfter the device reboots, reconnect to the device and try updating again.", "System Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Disconnect();
				return;
			}

			Cursor.Current = Cursors.Default;
			// could take a long time, don't run synchronously
			MethodInvoker doit = new MethodInvoker(DoUpdate);
			// BeginInvoke runs DoUpdate on a pool thread and returns at once.
			doit.BeginInvoke(null, null);
		}
		private void DoUpdate()
		{
			if (m_sysman != null)
			{
				SetDeviceState(DeviceState.Updating);
				bool rebooting = m_sysman.Update();
				if (rebooting)
				{
					// It's entirely possible we're already disconnected by this point.
					if (m_sysman != null)
					{
						m_sysman.Close();
						m_sysman.Feedback -= new SysmanFeedbackEventHandler(OnFeedback);
						m_sysman = null;
					}
					SetDeviceState(DeviceState.Rebooting);
				}
				else
				{
					SetDeviceState(DeviceState.UpdateCompleted);
				}
			}
		}
		public void ValidateAndRepair()
		{
			// could take a long time, don't run synchronously
			MethodInvoker doit = new MethodInvoker(DoValidate);
			doit.BeginInvoke(null, null);
		}
		private void DoValidate()
		{
			if (m_sysman != null)
			{
				// The state before validation is kept so it can be restored afterwards. For
				// example, starting from Connected, listeners see Validating, UpdateCompleted,
				// then Connected again.
				DeviceState oldState = this.DeviceState;
				SetDeviceState(DeviceState.Validating);
				bool rebooting = m_sysman.ValidateAndRepair();
				if (rebooting)
				{
					if (m_sysman != null)
					{
						m_sysman.Close();
						m_sysman.Feedback -= new SysmanFeedbackEventHandler(OnFeedback);
						m_sysman = null;
					}
					SetDeviceState(DeviceState.Rebooting);
				}
				else
				{
					SetDeviceState(DeviceState.UpdateCompleted);
					if (oldState != DeviceState.UpdateCompleted)
					{
						SetDeviceState(oldState);
					}
				}
			}
		}
		public void RebootAfterNetworkConfig()
		{
			if (m_sysman != null)
			{
				// The access-point settings are saved only when wireless is on and an SSID is set.
				if (m_sysman.Wireless.Enabled && (!string.IsNullOrEmpty(m_sysman.AP.SSID)))
				{
					m_sysman.NetSaveXml(m_sysman.AP.SSID);
				}

				// save the new settings and apply them
				m_sysman.NetSave();
				m_sysman.NetApply();
				// restart the device so the settings can take effect
				m_sysman.Reboot();
				Disconnect();
			}
		}
		#endregion
		
		#region Private Methods
		private void OnFeedback(string feedback)
		{
			// For example, a\nb becomes a\r\nb, both in the stored Output and in the event.
			string tempLine = feedback.Replace("\n", "\r\n");
			m_output.Append(tempLine);
			if (OutputChanged != null)
			{
				OutputChanged(this, tempLine);
			}
		}
		#endregion
	}
}
