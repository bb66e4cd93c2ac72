using System;
using System.Threading;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Design;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>Faults found running the driver parts' jobs on the merged code.</summary>
	public class SweepDrivers1Tests : PluginTestBase
	{
		// Selecting another item while a driver's properties page has an editor focused (022's
		// debounce, 024's channel) moves the focus off it, under Mono too, instead of closing the Designer.
		[Fact]
		public void ThePropertiesTabsSetFocusIsMapped()
		{
			PropertiesTab.SetFocus(IntPtr.Zero);
		}

		// The relay's properties page, opened again, still sends what is set there once the device has answered:
		// the page closed before no longer takes the answers.
		[Fact]
		public void RelayPropertiesOpenedAgainSendThePulseType()
		{
			Device dev = Add("talvonor.c4i");
			Show(dev.PropertiesControl).FindForm().Dispose();
			Control properties = Show(dev.PropertiesControl);
			// The answer comes on the client's notification thread, which drops what it throws.
			Thread device = new Thread(delegate() { try { dev.Driver.OnDataToUI("<relay><pulse_type>1</pulse_type></relay>"); } catch (InvalidOperationException) { } });
			device.Start();
			device.Join();
			Application.DoEvents();
			Find<RadioButton>(properties, "radioToggleType").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_PULSE_TYPE</command><params><param><name>PULSE_TYPE</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>");
		}
	}
}
