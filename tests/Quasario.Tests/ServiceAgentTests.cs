using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The Update Manager and Remote Access agents, Tools menu agents loaded from bin/agents on the controller stand-in.
	/// Both sit behind checks (authorised versions, account registration) that nothing here passes: the tests show
	/// that they refuse and what the agents ask the controller.
	/// </summary>
	[Collection("C4System")]
	public class ServiceAgentTests : PluginTestBase
	{
		private SystemAgent LoadMenuAgent(string assembly)
		{
			if (!m_sys.Controller.Connected())
				Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent agent = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == assembly);
			Assert.True(agent.IsMenuAgent);
			m_sys.ItemManager.LoadAgent(agent);
			Assert.True(agent.Loaded);
			return agent;
		}

		// No update service answers and the controller authorises no version: the form says the system may not be
		// updated, asks the devices' status, and lists the status the controller's update agent reports (idle, at the
		// firmware the stand-in's devices report: its own version).
		[Fact]
		public void UpdateManagerFindsNoAuthorisedVersionAndListsDeviceStatus()
		{
			Add("blind_ir.c4i");
			SystemAgent agent = LoadMenuAgent("garvador");
			Assert.Equal("Update Manager...", agent.MenuText);
			Form form = Show(agent.MenuForm);
			Application.DoEvents();
			AssertSent(agent, "<devicecommand><command>GET_DEVICES_STATUS</command></devicecommand>");
			AssertSent(agent, "<devicecommand><command>GET_AGENT_STATE</command></devicecommand>");
			string info = Find<TextBox>(form, "textBox_infoMsg").Text;
			Assert.Contains("Error: This system has not been registered", info);
			Assert.Contains("Error acquiring version information from controller", info);

			DirectorProcess.Wait(() => { Application.DoEvents(); return Find<ListView>(form, "m_list").Items.Count > 0; });
			ListViewItem row = Find<ListView>(form, "m_list").Items[0];
			Assert.Equal(new[] { m_room.Name, m_sys.ControllerVersion.Version, "Idle" }, new[] { row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[4].Text });
			Assert.Empty(m_errors);
		}

		// Registered with the account services, the agent refuses every service while the controller holds no
		// registration (it reports itself unregistered); a code entered is sent to the controller, which does not register it.
		[Fact]
		public void RemoteAccessRefusesServicesAndSendsTheRegistrationCode()
		{
			SystemAgent agent = LoadMenuAgent("solvino");
			Assert.False(m_sys.AccountServicesManager.IsAllowed(AccountServicesManager.SERVICE_4SIGHT));
			AssertSent(agent, "<devicecommand><command>CheckService</command><params><param><name>Function</name><value type=\"STRING\"><static>4Sight</static></value></param></params></devicecommand>");

			Form form = Show(agent.MenuForm);
			AssertSent(agent, "<devicecommand><command>GetState</command></devicecommand>");
			DirectorProcess.Wait(() => Find<Label>(form, "m_serviceLevelLabel").Text == "Unregistered");
			Assert.Equal("Unregistered", Find<Label>(form, "m_serviceLevelLabel").Text);
			Find<TextBox>(form, "m_regCodeTextBox").Text = "0123456789";
			CloseMessageBoxes(Find<Button>(form, "m_registerButton").PerformClick);
			AssertSent(agent, "<devicecommand><command>GenerateCert</command><params><param><name>Key</name><value type=\"STRING\"><static>0123456789</static></value></param></params></devicecommand>");
			Assert.False(m_sys.AccountServicesManager.IsAllowed(AccountServicesManager.SERVICE_4SIGHT));
			Assert.Empty(m_errors);
		}
	}
}
