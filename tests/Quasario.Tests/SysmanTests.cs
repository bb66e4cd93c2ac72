using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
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
		/// <summary>
		/// Reads a private instance field by name and casts it to T; a misspelt name makes GetField
		/// return null, and GetValue then throws.
		/// </summary>
		private static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Call(object o, string name, params object[] args)
		{
			// Picks the overload by the runtime types of the arguments, so no argument may be
			// null. A NetworkWizard argument is looked up as object, to match event-handler
			// signatures such as OnLoad(object, EventArgs).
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
				Call(wizard, "OnLoad", wizard, EventArgs.Empty);
				Field<TextBox>(wizard, "m_hostnameBox").Text = "den-director";
				Field<RadioButton>(wizard, "m_ethernetRadio").Checked = true;
				Field<RadioButton>(wizard, "m_staticRadio").Checked = true;
				Field<TextBox>(wizard, "m_ipBox").Text = "127.0.0.9";
				Field<TextBox>(wizard, "m_netmaskBox").Text = "255.0.0.0";
				Field<TextBox>(wizard, "m_gatewayBox").Text = "127.0.0.1";
				Call(wizard, "OnClickFinish", wizard, new System.ComponentModel.CancelEventArgs());
				// After the reboot the old connection is gone, so the checks below read the
				// settings only after a fresh Connect succeeds.
				device.RebootAfterNetworkConfig();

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
				// The bounded wait makes a hanging Update fail the test instead of blocking it.
				Assert.True(update.Wait(30000) && update.Result);
				sysman.Close();

				Quasario.Client.SysManager again = new Quasario.Client.SysManager();
				// Right after the update the device is rebooting, so an immediate connect is
				// expected to fail before the polling retry succeeds.
				Assert.False(again.Connect("127.0.0.1", director.SysmanPort));
				DirectorProcess.Wait(() => again.Connect("127.0.0.1", director.SysmanPort));
				Assert.NotEmpty(again.Packages);
				again.Close();
			}
		}

		[Fact]
		public void TextBoxValidatorChecksMinValueAndMaxValue()
		{
			TextBoxValidator validator = new TextBoxValidator();
			TextBox port = new TextBox();
			validator.SetDataType(port, DataTypeConstants.Int32Type);
			validator.SetDisplayName(port, "Port");
			validator.SetMinValue(port, "1");
			validator.SetMaxValue(port, "65535");
			port.Text = "5800";
			// An empty message means the text is valid: 5800 lies within 1..65535, while 70000
			// exceeds the maximum and 0 falls below the minimum.
			Assert.Equal("", validator.GetErrorMessage(port));
			port.Text = "70000";
			Assert.Equal("Port is too large.", validator.GetErrorMessage(port));
			port.Text = "0";
			Assert.Equal("Port is too small.", validator.GetErrorMessage(port));
		}

		// A device that drops the connection during an update step, which waits with no time limit:
		// Update returns (the reconnect fails) instead of hanging.
		[Fact]
		public void UpdateReturnsWhenTheDeviceDropsTheConnectionMidCommand()
		{
			// Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
			// connecting.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			new Thread(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					StreamReader reader = new StreamReader(client.GetStream());
					byte[] answer;
					string line;
					// Answers one specific line with a prompt and every other line with OK.
					// Reading stops at "apt-get update" or end of stream, and the using block then
					// closes the socket while that command waits for its answer.
					while ((line = reader.ReadLine()) != null && line != "apt-get update")
					{
						answer = System.Text.Encoding.UTF8.GetBytes(line == "ducati900ss" ? "sysman.d# " : "OK\n");
						client.GetStream().Write(answer, 0, answer.Length);
					}
				}
				listener.Stop();
			}) { IsBackground = true }.Start();

			Quasario.Client.SysManager sysman = new Quasario.Client.SysManager();
			Assert.True(sysman.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
			System.Threading.Tasks.Task<bool> update = System.Threading.Tasks.Task.Run(() => sysman.Update());
			Assert.True(update.Wait(20000));
			Assert.False(update.Result);
		}

		// A self-signed certificate (CN=sysman, password "x") that nothing vouches for.
		private const string SelfSignedPfx =
			"MIIDegIBAzCCA0AGCSqGSIb3DQEHAaCCAzEEggMtMIIDKTCCAh8GCSqGSIb3DQEHBqCCAhAwggIMAgEAMIICBQYJKoZIhvcN"
			+ "AQcBMBwGCiqGSIb3DQEMAQMwDgQIl20wPJReL+UCAggAgIIB2FpNfqvZBO5unR2A6ucMgkt6Jh4dLHsKLEBlCL82Kgo+38Ea"
			+ "4mxY0Xh1p6/iitBfUjJrCm2Sc2ANkIiZzE47tpZxwegcj5OXBpwKxrlck//rY+SG3RppSD0YsmEuoNbBCKUU8sjUW0FaFyGK"
			+ "8SXl6XG3ILb1vdCNtWKEdAtqCWDm9DbpoDdryZUrHSbyGmo4eO1gvxvm49XM3OUT5lTY888ntJ4hTxbEg7K4o7Zy177+Xj8W"
			+ "pfVHIB4yNhrvxQIXlMd2RtomohiKeEnaroNewQ57uwh5vCIHs+TNQ5vg/MfpifiU9D7WU1Vyzo25BKfrP/uY90wd+Ht6NfGE"
			+ "Z6NWTjIBCE+qeBuawWsg/vDDqFHs2sl48linn2S2S/1I2sWXToD90Mvvi918z5HpyDvXexlOehjzDZX9B4OwvEhHYw7DHLRZ"
			+ "ZryGtEsqScb0VGAkJx7kiI+aci1wlrpCK15KQfKKbZ0zolfyJWs7BnnG5waaTDtBtDSHecDjyjnZDsiczzZss45Pjj3Z2cfw"
			+ "Op+xSARdgUC7NkglmyFY7aDsAjf1Kj6Oo6e3lypMzGQ1UKjY/JWyJPHOcbygO84ZUJWijW4sHQSB1umDuAr7lfn6AI8hNLz8"
			+ "9leyvYIwggECBgkqhkiG9w0BBwGggfQEgfEwge4wgesGCyqGSIb3DQEMCgECoIG0MIGxMBwGCiqGSIb3DQEMAQMwDgQI2y6M"
			+ "1SnQRFgCAggABIGQQagCRaSrisqU2o+5IdP1RUA/Hok/V7AYx8TzHdwv0KmdBJ2BOP2YLS2NONDiro7fK9PjHx20e73A5yzR"
			+ "dQmSpymJDwX3iyIRUU/mTKVSZNrmclW63+0wLNz+cP1rISBii2N+kAXfwLQc1IinLHQ5K8ymuoxOm0KtKrfV6ek//B5OCTQ+"
			+ "RyooEjP+shRB6cf5MSUwIwYJKoZIhvcNAQkVMRYEFKeNMy6aoh5DrIJVtlQB8HnG1IJKMDEwITAJBgUrDgMCGgUABBSB5Lnw"
			+ "V6i26y5Jf739vzDnq65LggQIn+b7OyAIOUoCAggA";

		// A device that answers over SSL with a certificate nothing vouches for: Connect with SSL refuses it.
		[Fact]
		public void SslConnectRefusesAnUntrustedCertificate()
		{
			X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(SelfSignedPfx), "x");
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			new Thread(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				using (SslStream ssl = new SslStream(client.GetStream()))
				{
					// The client is expected to reject the handshake, so exceptions here are
					// swallowed; ReadByte only holds the connection open until the client gives
					// up.
					try { ssl.AuthenticateAsServer(cert); ssl.ReadByte(); } catch (Exception) { }
				}
				listener.Stop();
			}) { IsBackground = true }.Start();

			Quasario.Client.SysManager sysman = new Quasario.Client.SysManager();
			// The third argument turns on SSL. Close runs before the assertion, so the socket is
			// released even when the assertion fails.
			bool connected = sysman.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, true);
			sysman.Close();
			Assert.False(connected);
		}
	}
}
