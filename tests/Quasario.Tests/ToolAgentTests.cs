using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer;
using Quasario.Designer.Agents;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The Email Notification, System Diagnostics and Announcements agents, loaded from bin/agents by the host and shown
	/// as the Designer shows them; what they send is read from the controller stand-in.
	/// </summary>
	[Collection("C4System")]
	public class ToolAgentTests : PluginTestBase
	{

		// The agent, loaded on the controller stand-in and picked in the Agents view.

		// The Email Notification agent adds a template, saves it and lists it back from the controller.
		[Fact]
		public void EmailNotificationEditsATemplate()
		{
			SystemAgent email = ShowAgent("zendatro");
			Control navigation = Navigation;
			Assert.Equal("zendatro.NavigationControl", navigation.GetType().FullName);
			Control view = View;
			Assert.Equal("zendatro.ViewControl", view.GetType().FullName);
			AssertSent(email, "<devicecommand><command>GET_TEMPLATE_LIST</command></devicecommand>");

			WithDialog(Find<Button>(navigation, "btnAdd").PerformClick, dialog =>
			{
				Find<TextBox>(dialog, "txtName").Text = "Alarm";
				Find<Button>(dialog, "buttonCreate").PerformClick();
			});
			Application.DoEvents();
			AssertSent(email, "<devicecommand><command>GET_TEMPLATE</command><params><param><name>TEMPLATE_ID</name><value type=\"INT\"><static>1</static></value></param></params></devicecommand>");
			Find<TextBox>(view, "txtTo").Text = "owner@example.com";
			Find<TextBox>(view, "txtSubject").Text = "Alarm";
			Find<TextBox>(view, "txtBody").Text = "The alarm went off.";
			CloseMessageBoxes(Find<Button>(view, "btnSave").PerformClick);
			AssertSent(email, "<devicecommand><command>MODIFY_TEMPLATE</command><params><param><name>TEMPLATE_ID</name><value type=\"INT\"><static>1</static></value></param><param><name>TEMPLATE_XML</name><value type=\"XML\"><static>&lt;template&gt;&lt;templateid&gt;1&lt;/templateid&gt;&lt;name&gt;Alarm&lt;/name&gt;&lt;email&gt;&lt;timestamp&gt;1&lt;/timestamp&gt;&lt;to&gt;owner@example.com&lt;/to&gt;&lt;subject&gt;Alarm&lt;/subject&gt;&lt;body&gt;The alarm went off.&lt;/body&gt;&lt;/email&gt;&lt;/template&gt;</static></value></param></params></devicecommand>");
			// A new list pane lists the template the controller keeps.
			Control again = Show(email.CreateControl(DriverControlType.Navigation));
			Assert.Equal(new[] { "Alarm" }, Find<ListView>(again, "lstEmailTemplates").Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Empty(m_errors);
		}

		// A template named with an ampersand is sent as text, so the controller keeps it.
		[Fact]
		public void EmailNotificationAddsATemplateNamedWithAnAmpersand()
		{
			SystemAgent email = ShowAgent("zendatro");
			WithDialog(Find<Button>(Navigation, "btnAdd").PerformClick, dialog =>
			{
				Find<TextBox>(dialog, "txtName").Text = "Smoke & Fire";
				Find<Button>(dialog, "buttonCreate").PerformClick();
			});
			Control again = Show(email.CreateControl(DriverControlType.Navigation));
			Assert.Equal(new[] { "Smoke & Fire" }, Find<ListView>(again, "lstEmailTemplates").Items.Cast<ListViewItem>().Select(i => i.Text));
		}

		// The System Diagnostics agent, once in the project, is on the Designer's Tools menu.
		[Fact]
		public void SystemDiagnosticsIsOnTheDesignersToolsMenu()
		{
			Designer designer = new Designer();
			m_forms.Add(designer);
			designer.Show();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent diagnostics = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == "galroto");
			Assert.True(diagnostics.IsMenuAgent);
			Assert.False(diagnostics.VisibleInAgentsView);
			m_sys.ItemManager.LoadAgent(diagnostics);
			// The Tools menu is made again when the project is read, as on the next connection.
			m_sys.Disconnect();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			MenuItem tools = designer.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Tools");
			DirectorProcess.Wait(() => tools.MenuItems.Cast<MenuItem>().Any(m => m.Text == "System Diagnostics..."));
			Assert.Contains("System Diagnostics...", tools.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			Assert.Empty(m_errors);
		}

		// Its commands panel programs the start of the controller's diagnostics logging of the categories checked.
		[Fact]
		public void SystemDiagnosticsCommandsStartLogging()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent diagnostics = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == "galroto");
			Control commands = Show(diagnostics.CreateControl(DriverControlType.Commands));
			CheckedListBox categories = Find<CheckedListBox>(commands, "m_categoriesList");
			categories.SetItemChecked(categories.Items.IndexOf(Enum.Parse(categories.Items[0].GetType(), "Drivers")), true);
			Find<RadioButton>(commands, "m_startRadioButton").Checked = true;
			Application.DoEvents();
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Start diagnostics logging of Errors, Drivers", "<devicecommand><command>START_LOGGING</command><params><param><name>CATEGORIES</name><value type=\"INTEGER\"><static>5</static></value></param></params></devicecommand>"), m_items.Last());
		}

		// The Announcements agent's list asks the driver for its announcements and lists one added; its view runs the one picked. It names
		// its list pane DeviceSetup (not Navigation), so the Agents view does not list it: the panels are asked for directly.
		[Fact]
		public void AnnouncementsListsAndExecutesAnnouncements()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent announcements = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == "prirador");
			m_sys.ItemManager.LoadAgent(announcements);
			Assert.True(announcements.Loaded);
			Control navigation = Show(announcements.CreateControl(DriverControlType.DeviceSetup));
			Assert.Equal("prirador.NavigationControl", navigation.GetType().FullName);
			AssertSent(announcements, "<devicecommand><command>get_announcements</command></devicecommand>");
			WithDialog(Find<Button>(navigation, "buttonNew").PerformClick, dialog =>
			{
				Find<TextBox>(dialog, "textBoxScName").Text = "Dinner";
				Find<Button>(dialog, "buttonCreate").PerformClick();
			});
			Assert.Equal(new[] { "Dinner" }, Find<ListView>(navigation, "m_list").Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal("prirador.ViewControl", Show(announcements.CreateControl(DriverControlType.PropertyView)).GetType().FullName);
			Control commands = Show(announcements.CreateControl(DriverControlType.Commands));
			Assert.Equal("prirador.CommandsControl", commands.GetType().FullName);
		}

		// A delay edited just before another announcement is picked is saved to the announcement it was edited on.
		[Fact]
		public void AnnouncementsSaveAnEditBeforeAnotherIsPicked()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent announcements = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == "prirador");
			m_sys.ItemManager.LoadAgent(announcements);
			Control navigation = Show(announcements.CreateControl(DriverControlType.DeviceSetup));
			Control view = Show(announcements.CreateControl(DriverControlType.PropertyView));
			foreach (string name in new[] { "Dinner", "Lunch" })
				WithDialog(Find<Button>(navigation, "buttonNew").PerformClick, dialog =>
				{
					Find<TextBox>(dialog, "textBoxScName").Text = name;
					Find<Button>(dialog, "buttonCreate").PerformClick();
				});
			ListView list = Find<ListView>(navigation, "m_list");
			list.Items[0].Selected = true;
			Find<NumericUpDown>(view, "numericUpDownNavDelay").Value = 7;
			list.Items[1].Selected = true;
			DirectorProcess.Wait(() => { lock (m_director.Output) return m_director.Output.Any(l => l.Contains("modify_announcement")); });
			object dinner = Find<ListView>(Show(announcements.CreateControl(DriverControlType.DeviceSetup)), "m_list").Items[0].Tag;
			Assert.Equal(7000, dinner.GetType().GetProperty("VideoDelay").GetValue(dinner, null));
		}
	}
}
