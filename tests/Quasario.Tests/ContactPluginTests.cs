using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The relay, contact sensor, keypad and system remote plug-ins as the host joins them: added to a room on the
	/// controller stand-in, a panel made by the host and shown, and a choice made there read as the driver's XML on the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class ContactPluginTests : PluginTestBase
	{
		[Fact]
		public void RelayAsksItsStateAndOpens()
		{
			Device dev = Add("talvonor.c4i");
			Control controls = Show(dev.ControlsControl);
			// Showing the panel alone asks the relay's state; this is checked before any click so
			// the query is not mistaken for a reply to the open.
			AssertSent(dev, "<devicecommand><command>GET_RELAY_STATE</command></devicecommand>");
			Find<Button>(controls, "buttonOpen").PerformClick();
			AssertSent(dev, "<devicecommand><command>OPEN</command></devicecommand>");
		}

		[Fact]
		public void ContactSensorSendsItsInversion()
		{
			Device dev = Add("bridelio.c4i");
			Control props = Show(dev.PropertiesControl, true);
			Find<CheckBox>(props, "InvertSensor").Checked = true;
			AssertSent(dev, "<devicecommand><command>SET_SENSOR_TYPE</command><params><param><name>INVERT_SENSOR</name><value type=\"INTEGER\"><static>true</static></value></param></params></devicecommand>");
		}

		[Fact]
		public void KeypadAsksItsButtonsAndPushesOne()
		{
			Device dev = Add("garrinia.c4i");
			Control controls = Show(dev.ControlsControl);
			AssertSent(dev, "<devicecommand><command>QUERY_BUTTON_STATUS</command><params><param><name>BUTTON_ID</name><value type=\"INTEGER\"><static>5</static></value></param></params></devicecommand>");
			typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Find<Control>(controls, "buttonTwo"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			AssertSent(dev, "<devicecommand><command>DO_PUSH</command><params><param><name>BUTTON_ID</name><value type=\"INTEGER\"><static>1</static></value></param></params></devicecommand>");
		}

		[Fact]
		public void RemoteSendsAButtonsCommand()
		{
			Device dev = Add("quasario_remote_gen.c4i");
			Find<Button>(Show(dev.ControlsControl), "buttonSELECT_LAST_WATCH").PerformClick();
			AssertSent(dev, "<devicecommand><command>SELECT_LAST_WATCH</command></devicecommand>");
		}

		[Fact]
		public void RemoteSendsItsButtonBehavior()
		{
			Device dev = Add("quasario_remote_gen.c4i");
			Control props = Show(dev.PropertiesControl);
			// The properties panel asks the remote for its properties as soon as it is shown,
			// before any choice is made.
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			// Index 1 is the ShowList behaviour, as the expected command shows.
			Find<ComboBox>(props, "comboBehavior").SelectedIndex = 1;
			AssertSent(dev, "<devicecommand><command>SET_BUTTON_BEHAVIOR</command><params><param><name>BEHAVIOR</name><value type=\"INTEGER\"><static>ShowList</static></value></param></params></devicecommand>");
		}
	}
}
