using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Design;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>Faults found running the driver parts' jobs on the merged code.</summary>
	[Collection("C4System")]
	public class DriverEditorTests : PluginTestBase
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

		// A number typed under a command's list (the keypad's BUTTON_ID) goes into the command without leaving the box.
		[Fact]
		public void ANumberTypedGoesIntoTheCommand()
		{
			Device dev = Add("garrinia.c4i");
			Control commands = Show(dev.CommandsControl);
			ListBox list = commands.Controls.OfType<ListBox>().Single();
			list.SelectedIndex = list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("SET_LED_COLOR");
			Find<NumericUpDown>(commands, "BUTTON_ID").Text = "2";
			Assert.Contains("<name>BUTTON_ID</name><value type=\"INTEGER\"><static>2</static>", ((Tuple<CodeItemType, string, string>)m_items.Last()).Item3);
		}
	}
}
