/*
 * Plugs an access-control module into the designer through IAgent by reporting a fixed device ID,
 * name and icon paths, and by building a navigation control and a view control that each get a
 * reference back to this agent. Outgoing strings are handed to whichever handlers are subscribed
 * to the two send events. A selection made in the navigation control comes back through
 * FireSelectionChanged and is rebroadcast on SelectedItemChanged to any listener.
 */
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Quasario.Designer.Interfaces;

namespace Quasario.Designer.AccessControl
{
	public delegate void NavSelectionChangedHandler(object item);

	public class AccessControlAgent : IAgent
	{
		public static readonly int AccessControlAgentID = 100062;

        public AccessControlAgent()
		{}

        public bool AllowUserToAdd { get { return true; } }
        public bool AllowUserToDelete { get { return true; } }

		#region IAgent Members

		public void Initialize() {}

		public void SendDataToDevice(string data)
		{
			// With no subscriber the data is dropped without any error.
			if (SendToDevice != null)
			{
				SendToDevice(data);
			}
		}

		public string SendDataToDeviceEx(string data)
		{
			if (SendToDeviceEx != null)
			{
				return SendToDeviceEx(data);
			}

			// Null here means nothing is subscribed, as distinct from an empty reply.
			return null;
		}

		public event SendToDeviceEventHandler SendToDevice;
		public event SendToDeviceExEventHandler SendToDeviceEx;

		public virtual string ConfigData
		{
			get
			{
				// With the ID above this yields "<driver>100062</driver>".
				return string.Format("<driver>{0}</driver>", AccessControlAgentID);
			}
		}

		public string Assembly
		{
			get
			{
				return null;
			}
		}

		public int DeviceID
		{
			get
			{
				return AccessControlAgentID;
			}
		}

		public string Name
		{
			get
			{
				return "Security Administration";
			}
		}

		public string SmallImage
		{
			get
			{
				return "devices_sm\\c4.gif";
			}
		}

		public string LargeImage
		{
			get
			{
				return "devices_sm\\c4.gif";
			}
		}


		/// <summary>
		/// Each call builds a new control bound to this agent, and any other control type gives
		/// null.
		/// </summary>
		public virtual Control CreateControl(DriverControlType controlType)
		{
			Control control = null;

			switch (controlType)
			{
				case DriverControlType.NavigationControl:
				control = new AccessControlNavControl(this);
				break;

				case DriverControlType.ViewControl:
				control = new AccessControlViewControl(this);
				break;

				default:
				control = null;
				break;
			}

			return control;
		}

		/// <summary>
		/// True only for the two types that CreateControl can build, so the two switches must be
		/// kept in step.
		/// </summary>
		public virtual bool HasControl(DriverControlType controlType)
		{
			bool bRet = false;

			switch (controlType)
			{
				case DriverControlType.NavigationControl:
				bRet = true;
				break;

				case DriverControlType.ViewControl:
				bRet = true;
				break;

				default:
				bRet = false;
				break;
			}

			return bRet;
		}

		#endregion
		#region data from driver
		public virtual void OnDataFromDriver(string xml)
		{
		}
		#endregion

		internal event NavSelectionChangedHandler SelectedItemChanged;

		/// <summary>
		/// Called by the navigation control with the text of the single selected entry, such as
		/// "Users".
		/// </summary>
		internal void FireSelectionChanged(object item)
		{
			if(SelectedItemChanged != null)
				SelectedItemChanged(item);
		}
	}
}
