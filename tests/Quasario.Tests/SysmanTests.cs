using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quasario.Sysman;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>System Manager (074) against the controller stand-in's sysman service, which 074 reaches on 5800.</summary>
	[Collection("C4System")]
	public class SysmanTests
	{
		private static T Field<T>(object o, string name)
		{
			// Throws NullReferenceException if no private instance field has that name.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Call(object o, string name, params object[] args)
		{
			// A NetworkWizard argument is matched as object, so handlers declared with an object
			// sender are found.
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(args, a => a.GetType() == typeof(NetworkWizard) ? typeof(object) : a.GetType()), null).Invoke(o, args);
		}

		[Fact]
		public void ConnectListsFirmwareAndTheNetworkWizardWritesSettings()
		{
			using (DirectorProcess director = new DirectorProcess("pw1", 5800))
			{
				HardwareDevice device = new HardwareDevice("c4:sysman:test", "127.0.0.1");
				Assert.True(device.Connect());

				FirmwarePanel firmware = new FirmwarePanel();
				firmware.Device = device;
				firmware.RefreshData();
				Assert.NotEmpty(Field<ListView>(firmware, "m_list").Items);

				NetworkWizard wizard = new NetworkWizard();
				wizard.Sysman = device.Sysman;
				// The form is never shown, so its load handler is invoked directly.
				Call(wizard, "OnLoad", wizard, EventArgs.Empty);
				Field<TextBox>(wizard, "m_hostnameBox").Text = "den-director";
				Field<RadioButton>(wizard, "m_ethernetRadio").Checked = true;
				Field<RadioButton>(wizard, "m_staticRadio").Checked = true;
				Field<TextBox>(wizard, "m_ipBox").Text = "127.0.0.9";
				Field<TextBox>(wizard, "m_netmaskBox").Text = "255.0.0.0";
				Field<TextBox>(wizard, "m_gatewayBox").Text = "127.0.0.1";
				Call(wizard, "OnClickFinish", wizard, new System.ComponentModel.CancelEventArgs());
				device.RebootAfterNetworkConfig();

				// Connect fails until the rebooted device answers, so the settings are read back
				// over a fresh connection.
				DirectorProcess.Wait(device.Connect);
				Assert.NotNull(device.Sysman);
				Assert.Equal("den-director", device.Sysman.Hostname);
				Assert.Equal("static", device.Sysman.Ethernet.Type);
				Assert.Equal("127.0.0.9", device.Sysman.Ethernet.Address);
				device.Disconnect();
			}
		}

		[Fact]
		public void UpdateRunsInTheRootShellThenTheDeviceRebootsAndAnswersAgain()
		{
			using (DirectorProcess director = new DirectorProcess("pw1"))
			{
				Quasario.Client.SysManager sysman = new Quasario.Client.SysManager();
				Assert.True(sysman.Connect("127.0.0.1", director.SysmanPort));
				// Against a controller that offers no root shell, Update waits for good.
				System.Threading.Tasks.Task<bool> update = System.Threading.Tasks.Task.Run(() => sysman.Update());
				// The 30 s bound turns a hang into a failure.
				Assert.True(update.Wait(30000) && update.Result);
				sysman.Close();

				Quasario.Client.SysManager again = new Quasario.Client.SysManager();
				// Right after Update the device is rebooting, so an immediate connect must fail.
				Assert.False(again.Connect("127.0.0.1", director.SysmanPort));
				DirectorProcess.Wait(() => again.Connect("127.0.0.1", director.SysmanPort));
				Assert.NotEmpty(again.Packages);
				again.Close();
			}
		}

		// A device that drops the connection during an update step, which waits with no time limit:
		// Update returns (the reconnect fails) instead of hanging.
		[Fact]
		public void UpdateReturnsWhenTheDeviceDropsTheConnectionMidCommand()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Runs in the background so a stuck accept cannot keep the test process alive.
			new Thread(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					StreamReader reader = new StreamReader(client.GetStream());
					byte[] answer;
					string line;
					// Every line gets "OK" except one, which gets a prompt with no newline.
					// "apt-get update" gets no answer, and the socket closes mid-command.
					while ((line = reader.ReadLine()) != null && line != "apt-get update")
					{
						answer = System.Text.Encoding.UTF8.GetBytes(line == "ducati900ss" ? "sysman.d# " : "OK\n");
						client.GetStream().Write(answer, 0, answer.Length);
					}
				}
				// Stopping after the single client is what makes Update's reconnect fail.
				listener.Stop();
			}) { IsBackground = true }.Start();

			Quasario.Client.SysManager sysman = new Quasario.Client.SysManager();
			Assert.True(sysman.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
			System.Threading.Tasks.Task<bool> update = System.Threading.Tasks.Task.Run(() => sysman.Update());
			Assert.True(update.Wait(20000));
			Assert.False(update.Result);
		}
	}
}
