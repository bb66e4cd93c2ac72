using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The home controllers (Home Theater Controller, HC-500, HC-200) and the serial pool controller as the host joins
	/// them: added to a room on the controller stand-in, their panels and wizards shown, and what they send read there.
	/// </summary>
	[Collection("C4System")]
	public class SerialPluginTests : PluginTestBase
	{
		// A controller saves one audio output binding (4000 on) per output; its identify panel and its wizard open.
		[Theory]
		[InlineData("melvanex.c4i", 2, "Home Theater Controller")]
		[InlineData("dravaren.c4i", 3, "HC-500")]
		[InlineData("beldenix.c4i", 1, "HC-200")]
		public void ControllerHasItsAudioOutputsAndOpensItsPanels(string c4i, int outputs, string title)
		{
			Device dev = Add(c4i);
			Assert.Contains(dev, m_sys.ItemManager.GetAllControllerDevices());
			Assert.Equal(Enumerable.Range(4000, outputs).Select(id => "<id>" + id + "</id>"), Regex.Matches(Saved(dev.Driver), "<id>4\\d{3}</id>").Cast<Match>().Select(m => m.Value));
			Assert.True(dev.HasIdentifyControl);
			Show(dev.IdentifyControl);
			Assert.Equal(title, Show(dev.Driver.CreateForm(DriverFormType.Configure)).Text);
		}

		// The properties ask for the settings, decode a reply the pool controller sends and toggle the serial debug,
		// which the controller then reports on, so the next properties show it.
		[Fact]
		public void PoolPropertiesDecodeTheLastReplyAndToggleTheSerialDebug()
		{
			Device dev = Add("pool_232_pentair_intellitouch.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			Received(dev, "<serialdebug>0</serialdebug>");
			dev.Driver.OnDataToUI("<datain>!1f, 5A3C</datain>");
			Application.DoEvents();
			Assert.Equal("1f Thermostat Status 5A3C", Find<Label>(properties, "DecodedText").Text);
			CheckBox debug = Find<CheckBox>(properties, "checkBox1");
			Assert.True(debug.Checked);
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(debug, new object[] { EventArgs.Empty });
			AssertSent(dev, "<devicecommand><command>DebugToggle</command><params><param><name>Debug</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>");
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(debug, new object[] { EventArgs.Empty });
			debug = Find<CheckBox>(Show(dev.PropertiesControl), "checkBox1");
			Received(dev, "<serialdebug>1</serialdebug>");
			Assert.True(debug.Checked);
			Assert.Equal("Serial Controlled Pool Controller", Show(dev.Driver.CreateForm(DriverFormType.Configure)).Text);
		}
	}
}
