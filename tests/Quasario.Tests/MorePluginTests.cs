using System.IO;
using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The IP light, IP thermostat, VCR and tablet plug-ins as the host joins them: added to a room on the controller
	/// stand-in, a panel made by the host and shown, and a change made there read as the driver's XML on the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class MorePluginTests : PluginTestBase
	{
		[Fact]
		public void IpLightSendsItsLedAttachedSetting()
		{
			// The light's catalogue entry carries its model in its name (as 035 looks it up), so it is added here directly.
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			ItemManager items = m_sys.ItemManager;
			Device dev = items.AddDevice(items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite()))), m_sys.ConfigDataManager.GetConfigInfoByName("light_ip_quasario_ldz-101-w.c4i"));
			Assert.Equal("light_ip_quasario", dev.Driver.GetType().Namespace);
			Control props = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			Find<CheckBox>(props, "checkBoxLedAttached").Checked = true;
			AssertSent(dev, "<devicecommand><command>SET_LED_ATTACHED</command><params><param><name>ATTACHED</name><value type=\"BOOL\"><static>True</static></value></param></params></devicecommand>");
		}

		[Fact]
		public void IpThermostatSendsItsButtonLock()
		{
			Device dev = Add("thermostat_gen.c4i");
			Control props = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>QUERY_C4THERMOSTAT_SETTINGS</command></devicecommand>");
			Find<CheckBox>(props, "ck_Lock").Checked = true;
			AssertSent(dev, "<devicecommand><command>SET_BUTTONS_LOCK</command><params><param><name>LOCK</name><value type=\"STRING\"><static>True</static></value></param></params></devicecommand>");
		}

		// A report holding a value the driver cannot read still lets later edits go to the thermostat.
		[Fact]
		public void IpThermostatSendsEditsAfterAReportItCannotRead()
		{
			Device dev = Add("thermostat_gen.c4i");
			Control props = Show(dev.PropertiesControl);
			Assert.ThrowsAny<System.ArgumentException>(() => dev.Driver.OnDataToUI("<settings><backlightmode>AUTO</backlightmode></settings>"));
			Find<CheckBox>(props, "ck_Lock").Checked = true;
			AssertSent(dev, "<devicecommand><command>SET_BUTTONS_LOCK</command><params><param><name>LOCK</name><value type=\"STRING\"><static>True</static></value></param></params></devicecommand>");
		}

		[Fact]
		public void VcrRemoteSendsPlay()
		{
			Device dev = Add("vcr.c4i");
			Control remote = Show(dev.ControlsControl);
			Find<Button>(remote, "buttonPLAY").PerformClick();
			AssertSent(dev, "<devicecommand><command>PLAY</command></devicecommand>");
		}

		// The tablet's ID is its driver's default until the tablet sends its own, given on the stand-in's standard
		// input; the tablet reports that one when asked again.
		[Fact]
		public void TabletAsksForItsStatusAndShowsItsId()
		{
			Device dev = Add("quasario_IPad.c4i");
			Label id = Find<Label>(Show(dev.PropertiesControl), "labelIDValue");
			AssertSent(dev, "<devicecommand><command>GET_STATUS</command></devicecommand>");
			DirectorProcess.Wait(() => id.Text != "");
			Assert.Equal("Unidentified", id.Text);
			m_director.Say(dev.ID + " <Status><ID>pad-7</ID></Status>");
			DirectorProcess.Wait(() => id.Text != "Unidentified");
			Assert.Equal("pad-7", id.Text);
			id = Find<Label>(Show(dev.PropertiesControl), "labelIDValue");
			DirectorProcess.Wait(() => id.Text != "");
			Assert.Equal("pad-7", id.Text);
		}
	}
}
