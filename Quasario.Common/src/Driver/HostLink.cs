using System;
using Quasario.Designer.Interfaces;

namespace Quasario.Common.Driver
{
	/// <summary>What drivers and agents share: the host's events that carry XML to the device on the controller.</summary>
	public abstract class HostLink
	{
		public event SendToDeviceEventHandler SendToDevice;
		public event SendToDeviceExEventHandler SendToDeviceEx;

		/// <summary>Sends XML (usually a DriverCommand's Data) to the device through the host.</summary>
		public void DataToDriver(string data)
		{
			if (SendToDevice != null)
			{
				SendToDevice(data);
			}
		}

		/// <summary>Sends XML and returns the device's reply, null when there is no host.</summary>
		public string DataToDriverEx(string data)
		{
			if (SendToDeviceEx != null)
			{
				return SendToDeviceEx(data);
			}
			return null;
		}
	}
}
