/*
 * Talks to a device over UDP with short text commands instead of through the system manager,
 * reading and writing its IP configuration. Connect only fixes the remote endpoint and builds the
 * device's MIB view, and Disconnect only drops that view and reports the state; the UDP client
 * stays open. Each request carries a counter that grows by one per message.
 */
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Quasario.Sysman
{
	public class MibHardwareDevice : HardwareDevice
	{
		private const int DEFAULT_MIB_PORT=8750;
		private MibDeviceControl m_mibDeviceControl;
		private UdpClient m_client = new UdpClient();
		private int messageNum = 1;
		
		public MibHardwareDevice(string uuid, string address) : base(uuid, address)
		{
		}
		public MibDeviceControl MibDeviceControl
		{
			get { return m_mibDeviceControl; }
			set { m_mibDeviceControl = value; }
		}

		public override bool Connect()
		{
			try
			{
				// Connecting a UDP client sends nothing, so success here does not show the device
				// is reachable.
				m_client.Connect(Address, DEFAULT_MIB_PORT); // set DEFAULT MIB port
				m_client.Client.ReceiveTimeout = 15000;      // set timeout to 15 seconds
				m_mibDeviceControl = new MibDeviceControl(); // create a new MIB device control.
				m_mibDeviceControl.Device = this;            // pass this device to MIB device control class
				SetDeviceState(DeviceState.Connected);       // set state to connected
				return true;
			}
			catch (SocketException e)
			{
				MessageBox.Show("Unable to connect to " + UUID + ".\r\nReason: " + e.Message ,"Error!");
			}
			return false;      
		}

		public override void Disconnect()
		{
			if (m_mibDeviceControl != null)
			{
				m_mibDeviceControl = null;
			}
			SetDeviceState(DeviceState.Disconnected);
		}

		public void GetNetworkSettings(out bool dhcp, out string ipAddress, out string subnet, out string gateway)
		{
			dhcp = true;
			ipAddress = "";
			subnet = "";
			gateway = "";

			try{
				Encoding asciiEncoding = Encoding.ASCII;

				// The counter is padded to four digits, so message 7 is sent as 0g0007 c4.ip.cfg.
				string network = "0g{0:0000} c4.ip.cfg\r\n";

				byte[] sendBytes = asciiEncoding.GetBytes(string.Format(network, messageNum++));

				m_client.Send(sendBytes, sendBytes.Length);

				IPEndPoint endPoint = null;
				// Receive waits up to the 15-second timeout. A timeout raises a SocketException,
				// which leaves the default values set above.
				byte [] data = m_client.Receive(ref endPoint);

				string line = Encoding.ASCII.GetString(data);

				// A reply must begin with 0r, four digits and 000, and the three addresses may be
				// quoted. Without a match, all outputs keep their defaults: DHCP on and empty
				// text.
				Match match = Regex.Match(line, @"^0r\d{4}\s+000\s+c4\.ip\.cfg\s+(?<dhcp>\d+)\s+\""?(?<ip>\d+\.\d+\.\d+\.\d+)\""?\s+\""?(?<sub>\d+\.\d+\.\d+\.\d+)\""?\s+\""?(?<gw>\d+\.\d+\.\d+\.\d+)\""?");
				if (match.Success)
				{
					int dhcpValue = 1;
					int.TryParse(match.Groups["dhcp"].Value, out dhcpValue);
					dhcp = (dhcpValue == 1);
					ipAddress = match.Groups["ip"].Value;
					subnet = match.Groups["sub"].Value;
					gateway = match.Groups["gw"].Value;
				}    
			}
			catch (SocketException e)
			{
				MessageBox.Show("Unable to get network settings from " + Address + ".\r\nReason: " + e.Message ,"Error!");
			}
		}

		public void SetNetworkSettings(bool dhcp, string ipAddress, string subnet, string gateway)
		{
			try
			{
				Encoding asciiEncoding = Encoding.ASCII;

				string network = "0s{0:0000} c4.ip.cfg {1:X2} \"{2}\" \"{3}\" \"{4}\"\r\n";

				// The X2 format writes the DHCP flag as 01 or 00.
				byte[] sendBytes = asciiEncoding.GetBytes(string.Format(network, messageNum++, dhcp ? 1 : 0, ipAddress, subnet, gateway));

				m_client.Send(sendBytes, sendBytes.Length);

				// don't need a response
				Disconnect();
			}
			catch (SocketException e)
			{
				MessageBox.Show("Unable to get network settings from " + m_client.Client.LocalEndPoint.ToString() + ".\r\nReason: " + e.Message ,"Error!");
			}
		}
	}
}
