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

		// No update service answers and the controller authorises no version: the form says the system is not
		// registered, lists the status the controller's update agent reports (idle, at the firmware the stand-in's devices
		// report: its own version) and offers the version the controller runs. Updating to it leaves an update pending,
		// whose progress the agent shows as reported (typed on the stand-in's input), until it is cancelled.
		[Fact]
		public void UpdateManagerStartsAnUpdateToTheControllersVersionAndCancelsIt()
		{
			Add("blind_ir.c4i");
			SystemAgent agent = LoadMenuAgent("garvador");
			Assert.Equal("Update Manager...", agent.MenuText);
			Form form = Show(agent.MenuForm);
			Application.DoEvents();
			AssertSent(agent, "<devicecommand><command>GET_DEVICES_STATUS</command></devicecommand>");
			string info = Find<TextBox>(form, "textBox_infoMsg").Text;
			Assert.Contains("Error: This system has not been registered", info);
			Assert.Contains("Successfully obtained version information from controller", info);

			DirectorProcess.Wait(() => { Application.DoEvents(); return Find<ListView>(form, "m_list").Items.Count > 0; });
			ListViewItem row = Find<ListView>(form, "m_list").Items[0];
			Assert.Equal(new[] { m_room.Name, m_sys.ControllerVersion.Version, "Idle" }, new[] { row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[4].Text });
			Label state = Find<Label>(form, "m_statusLabel");
			DirectorProcess.Wait(() => { Application.DoEvents(); return state.Text != "Unknown"; });
			Assert.Equal("Idle...", state.Text);

			Answer(Find<Button>(form, "m_updateButton").PerformClick, "No");
			AssertSent(agent, "<devicecommand><command>START_UPDATE</command><params><param><name>URL</name><value type=\"STRING\"><static /></value></param><param><name>VERSION</name><value type=\"STRING\"><static>"
				+ m_sys.ControllerVersion.Version + "</static></value></param><param><name>EMAIL</name><value type=\"STRING\"><static /></value></param></params></devicecommand>");
			DirectorProcess.Wait(() => { Application.DoEvents(); return state.Text == "Update Pending..."; });
			m_director.Say(agent.ID + " <update><status>downloaded_packages</status><total>8</total><downloaded>5</downloaded></update>");
			ProgressBar downloaded = Find<ProgressBar>(form, "m_downloadProgress");
			DirectorProcess.Wait(() => { Application.DoEvents(); return downloaded.Value == 5; });
			Assert.Equal(8, downloaded.Maximum);

			Answer(Find<Button>(form, "m_cancelButton").PerformClick, "Yes");
			AssertSent(agent, "<devicecommand><command>CANCEL_PENDING_UPDATE</command></devicecommand>");
			DirectorProcess.Wait(() => { Application.DoEvents(); return state.Text == "Idle..."; });
			Assert.Equal("Idle...", state.Text);
			Assert.Empty(m_errors);
		}

		// Clicks a button whose dialogs are answered as a person would: the update form once it lists the versions, then
		// the message box with the button given.
		private static void Answer(Action click, string button)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dialog != null && dialog.GetType().Name == "UpdateForm")
				{
					if (Find<ComboBox>(dialog, "m_versionCombo").Items.Count > 0)
						Find<Button>(dialog, "m_updateButton").PerformClick();
				}
				else if (dialog != null)
					dialog.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();
			};
			timer.Start();
			try { click(); }
			finally { timer.Dispose(); }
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
