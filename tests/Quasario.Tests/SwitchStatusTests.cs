using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// What the controller stand-in reports back for the switch and the contact sensor: routes and settings as last set.
	/// </summary>
	[Collection("C4System")]
	public class SwitchStatusTests : PluginTestBase
	{
		// A route clicked in 001's grid is reported by the switch, a second click disconnects it, and its driver's
		// QUERY_ALL_OUTPUT_STATUS reports the routes the switch holds to the proxy again.
		[Fact]
		public void SwitchReportsItsRoutesAsSetAndWhenAsked()
		{
			Device driver = Add("avswitch_ip_quasario.c4i");
			Device proxy = driver.Children.OfType<ProxyDevice>().Single();
			Control controls = Show(proxy.ControlsControl);
			System.Reflection.MethodInfo mouseUp = typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			Func<int> route = () => (int)proxy.Driver.GetType().GetMethod("GetCurrentConnection").Invoke(proxy.Driver, new object[] { 0 });
			Action<string> click = tag => mouseUp.Invoke(controls.Controls.Find("IOButtonTemplate", true).Single(b => (string)b.Tag == tag), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			click("2");
			DirectorProcess.Wait(() => route() == 2);
			Assert.Equal(2, route());
			click("2");
			DirectorProcess.Wait(() => route() == -1);
			Assert.Equal(-1, route());
			click("1");
			DirectorProcess.Wait(() => route() == 1);
			proxy.Driver.OnDataToUI("<output_status><output>4001</output><input>0</input></output_status>");
			driver.Driver.GetType().GetMethod("QueryAllOutputStatus").Invoke(driver.Driver, null);
			DirectorProcess.Wait(() => route() == 1);
			Assert.Equal(1, route());
		}

		// 008's settings page shows what the sensor reports (a delta as its list entry), and after Apply the nested
		// settings it sent.
		[Fact]
		public void ContactSensorReportsItsNestedSettingsAsSet()
		{
			Device dev = Add("draromex.c4i");
			Control props = Show(dev.PropertiesControl);
			DirectorProcess.Wait(() => Find<ComboBox>(props, "tempDeltaInternal").SelectedIndex == 0);
			Assert.Equal("(disabled)", Find<ComboBox>(props, "tempDeltaInternal").Text);
			Find<NumericUpDown>(props, "holdTime0").Value = 7;
			Find<RadioButton>(props, "rbNormallyClosed0").Checked = true;
			Find<Button>(props, "buttonSetContact").PerformClick();
			props = Show(dev.PropertiesControl);
			DirectorProcess.Wait(() => Find<NumericUpDown>(props, "holdTime0").Value == 7);
			Assert.Equal(7, Find<NumericUpDown>(props, "holdTime0").Value);
			Assert.True(Find<RadioButton>(props, "rbNormallyClosed0").Checked);
		}
	}
}
