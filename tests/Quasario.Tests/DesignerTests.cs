using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer;
using Quasario.Designer.Agents;
using Quasario.Designer.Controls;
using Quasario.Designer.Design;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Media;
using Quasario.Designer.Programming;
using Quasario.Designer.Wizard;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>The Designer's start and each view's main job, against the controller stand-in.</summary>
	[Collection("C4System")]
	public class DesignerTests : IDisposable
	{
		private readonly DirectorProcess m_director = new DirectorProcess("pw1");
		private readonly C4System m_sys = C4System.Instance;

		// The startup form is modal, and a test has nobody to answer it.
		private class Designer : DesignerForm
		{
			private readonly bool m_stopped = PluginTestBase.StopWatchingDriverFolders();
			protected override void ShowStartupOnFirstRun() { }
		}

		private class DesignerHE : Quasario.ComposerHE.MainForm
		{
			private readonly bool m_stopped = PluginTestBase.StopWatchingDriverFolders();
			protected override void ShowStartupOnFirstRun() { }
		}

		static DesignerTests()
		{
			PluginTestBase.Initialize();
		}

		public void Dispose()
		{
			if (m_sys.Controller.Connected())
				m_sys.Disconnect();
			m_director.Dispose();
		}

		private void Connect()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
		}

		internal static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = c as T ?? Find<T>(c);
				if (found != null)
					return found;
			}
			return null;
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, Func<TreeNode, bool> match)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = match(node) ? node : FindNode(node.Nodes, match);
				if (found != null)
					return found;
			}
			return null;
		}

		// A double-click as the mouse gives it: the controls' handlers hang on MouseDown.
		private static void DoubleClick(Control c, Point p)
		{
			typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0) });
		}

		// The view in a window as the Designer places it: its pane at the left, its client area beside.
		private static Form Show(DesignerView view)
		{
			view.Initialize(0);
			Form form = new Form();
			form.Size = new Size(1024, 768);
			view.ClientControl.Dock = DockStyle.Fill;
			view.NavControl.Dock = DockStyle.Left;
			view.NavControl.Width = 260;
			form.Controls.Add(view.ClientControl);
			form.Controls.Add(view.NavControl);
			form.Show();
			return form;
		}

		private static string[] Panes(Form form)
		{
			return Find<TD.Eyefinder.NavigationBar>(form).Controls.Cast<Control>().Select(c => c.Text).Reverse().ToArray();
		}

		[Fact]
		public void DesignerOpensWithItsFiveViews()
		{
			using (DesignerForm form = new Designer())
			{
				form.Show();
				Assert.Equal(new[] { "System Design", "Connections", "Media", "Agents", "Programming" }, Panes(form));
				Assert.NotNull(Find<SystemView>(form));
			}
		}

		[Fact]
		public void ComposerHEOpensWithItsFourViews()
		{
			try
			{
				using (DesignerForm form = new DesignerHE())
				{
					form.Show();
					Assert.Equal(new[] { "Monitoring", "Media", "Agents", "Programming" }, Panes(form));
				}
			}
			finally
			{
				DeviceTree.AllReadOnly = false;
			}
		}

		// A room double-clicked in the Items panel is added under the project root, site, building
		// and floor made for it, and shows in the System tree.
		[Fact]
		public void DesignViewAddsADoubleClickedRoom()
		{
			DesignView view = new DesignView();
			using (Form form = Show(view))
			{
				Connect();
				DeviceTree tree = Find<DeviceTree>(view.NavControl);
				tree.SelectedNode = tree.Nodes[0];
				ItemDataTree items = Find<ItemDataTree>(view.ClientControl);
				TreeNode node = FindNode(items.Nodes, n => n.Text == "Kitchen");
				node.EnsureVisible();
				DoubleClick(items, new Point(node.Bounds.X + 4, node.Bounds.Y + 4));
				DirectorProcess.Wait(() => m_sys.SystemRoot.Sites.Count > 0 && FindNode(tree.Nodes, n => n.Tag is Room) != null);
				Room room = m_sys.SystemRoot.Sites[0].Buildings[0].Floors[0].Rooms[0];
				Assert.Equal("Kitchen", room.Name);
				Assert.Equal("Kitchen", FindNode(tree.Nodes, n => n.Tag == room).Text);
			}
		}

		// After connecting, the internal Variables agent is listed; selecting it puts its
		// navigation control in the pane and its view in the client area.
		[Fact]
		public void AgentsViewShowsTheVariablesAgent()
		{
			AgentsView view = new AgentsView();
			using (Form form = Show(view))
			{
				Connect();
				ListView list = Find<ListView>(view.NavControl);
				ListViewItem variables = list.Items.Cast<ListViewItem>().Single(i => ((SystemAgent)i.Tag).ID == VariableManager.VariableAgentID);
				variables.Selected = true;
				DirectorProcess.Wait(() => view.ClientControl.Controls.Count > 0);
				Assert.Equal("VariableNavControl", view.NavControl.Controls["m_clientPanel"].Controls[0].GetType().Name);
				Assert.Equal("VariableViewControl", view.ClientControl.Controls[0].GetType().Name);
			}
		}

		// The code item the Programming Control agent's commands control reports is added to the
		// chosen event by a double-click on its tile, and listed in the event's code.
		[Fact]
		public void ProgrammingViewAddsACodeItemToTheEvent()
		{
			ProgrammingView view = new ProgrammingView();
			using (Form form = Show(view))
			{
				Connect();
				ItemManager items = m_sys.ItemManager;
				Room room = items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
				// No driver here has an events control: the event is chosen as the events pane reports it.
				view.NavControl.GetType().GetMethod("FireEventSourceChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view.NavControl, new object[] { room, 1, "When entered" });

				// The internal Programming Control (delay) agent, 100000, offers a commands control.
				DeviceTree actions = Find<DeviceTree>(view.ClientControl);
				actions.SelectedNode = FindNode(actions.Nodes, n => n.Tag is SystemAgent && ((SystemAgent)n.Tag).ID == 100000);
				CodeItemDataControl tile = Find<CodeItemDataControl>(view.ClientControl);
				DirectorProcess.Wait(() => tile.CodeItemData != null);
				DoubleClick(Find<PictureBox>(tile), new Point(4, 4));

				CodeItemsControl code = Find<CodeItemsControl>(view.ClientControl);
				DirectorProcess.Wait(() => code.Nodes.Count > 0);
				Assert.Equal("delay 5 seconds", code.Nodes[0].Text);
			}
		}

		// Find and Replace's Replace All re-creates the steps of the searched device for the target, and leaves the
		// selected step of another device of the same type as it is.
		[Fact]
		public void FindAndReplaceAllLeavesTheSelectedStepOfAnotherDevice()
		{
			ProgrammingView view = new ProgrammingView();
			using (Form form = Show(view))
			{
				Connect();
				ItemManager items = m_sys.ItemManager;
				Room room = items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
				ConfigInfo light = m_sys.ConfigDataManager.GetConfigInfoByName("light.c4i");
				Device other = items.AddDevice(room, light), searched = items.AddDevice(room, light), target = items.AddDevice(room, light);
				CodeItem root = m_sys.CodeItemManager.GetCodeItems(room, 1);
				m_sys.CodeItemManager.AddCodeItem(root, null, CodeItemType.Command, other.ID, "Turn on NAME", "<devicecommand><command>ON</command></devicecommand>");
				m_sys.CodeItemManager.AddCodeItem(root, null, CodeItemType.Command, searched.ID, "Turn on NAME", "<devicecommand><command>ON</command></devicecommand>");
				view.NavControl.GetType().GetMethod("FireEventSourceChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view.NavControl, new object[] { room, 1, "When entered" });
				CodeItemsControl code = Find<CodeItemsControl>(view.ClientControl);
				DirectorProcess.Wait(() => code.Nodes.Count == 2);
				code.SelectedNode = code.Nodes.Cast<TreeNode>().Single(n => ((CodeItem)n.Tag).DeviceID == other.ID);

				System.Collections.Hashtable search = new System.Collections.Hashtable(), replace = new System.Collections.Hashtable();
				search[other.ToString()] = other;
				search[searched.ToString()] = searched;
				replace[target.ToString()] = target;
				using (CodeSearchReplace dialog = new CodeSearchReplace(code, search, replace))
				{
					dialog.Show();
					ComboBox searchBox = (ComboBox)dialog.Controls["cb_search"], replaceBox = (ComboBox)dialog.Controls["cb_replace"];
					searchBox.SelectedItem = searched.ToString();
					replaceBox.SelectedItem = target.ToString();
					using (Timer timer = new Timer())
					{
						// The count of replaced steps is shown in a message box, closed as a person would.
						timer.Interval = 200;
						timer.Tick += delegate { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) box.Close(); };
						timer.Start();
						((Button)dialog.Controls["buttonReplaceAll"]).PerformClick();
					}
				}
				DirectorProcess.Wait(() => m_sys.CodeItemManager.GetCodeItems(room, 1).CodeItems.Cast<CodeItem>().Any(i => i.DeviceID == target.ID));
				Assert.Equal(new[] { other.ID, target.ID }, m_sys.CodeItemManager.GetCodeItems(room, 1).CodeItems.Cast<CodeItem>().Select(i => i.DeviceID).OrderBy(id => id == target.ID));
			}
		}

		// A device variable's conditionals open in a project with no devices yet.
		[Fact]
		public void DeviceVariableConditionalsOpenWithNoDevices()
		{
			Connect();
			Variable variable = null;
			m_sys.VariableAdded += delegate(Variable v) { variable = v; };
			m_sys.VariableManager.AddVariable("Lamp", "0", VariableType.Device, false);
			DirectorProcess.Wait(() => variable != null);
			DeviceConditionalsControl conditionals = new DeviceConditionalsControl(variable, CodeItemType.Conditional);
			Exception error = null;
			System.Threading.ThreadExceptionEventHandler onError = delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { error = e.Exception; };
			Application.ThreadException += onError;
			using (Form form = new Form())
			{
				form.Controls.Add(conditionals);
				form.Show();
				Application.DoEvents();
			}
			Application.ThreadException -= onError;
			Assert.Null(error);
		}

		// Text in the delay box that is no number (as pasted past its digits-only style) delays 0 rather than throwing.
		[Fact]
		public void DelayBoxWithTextThatIsNoNumberDelaysZero()
		{
			using (DelayCommandsControl control = new DelayCommandsControl())
			{
				string description = null;
				control.CodeItemChanged += delegate(CodeItemType type, string text, string xml) { description = text; };
				((ComboBox)control.Controls["m_timeCombo"]).SelectedIndex = 1;
				((RadioButton)control.Controls["m_delayButton"]).Checked = true;
				control.Controls["m_timeTextBox"].Text = "5 s";
				Assert.Equal("delay 0 seconds", description);
			}
		}

		// Media the controller holds for a device is listed when the device is shown.
		[Fact]
		public void MediaViewListsADevicesAlbums()
		{
			// The driver file stays out of the watched driver folders.
			ConfigInfo info = new ConfigInfo();
			info.Name = "Test Disc";
			info.Path = Path.GetTempFileName();
			File.WriteAllText(info.Path, "<devicedata><name>Test Disc</name><control></control></devicedata>");
			MediaView view = new MediaView();
			try
			{
				using (Form form = Show(view))
				{
					Connect();
					ItemManager items = m_sys.ItemManager;
					Device disc = items.AddDevice(items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite()))), info);
					AlbumInfo album = new AlbumInfo();
					album.Title = "Kind of Blue";
					album.Location = "1";
					m_sys.MediaManager.AddAlbumMedia(disc.ID, album);

					// A device without a media driver is not in the view's tree: it is shown as the tree's selection would show it.
					((MediaPanel)view.ClientControl).Device = disc;
					ListView list = Find<ListView>(view.ClientControl);
					DirectorProcess.Wait(() => list.Items.Count > 0);
					Assert.Equal("Kind of Blue", list.Items[0].Text);
				}
			}
			finally
			{
				File.Delete(info.Path);
			}
		}

		// The interview's location page looks a zip code up and stores the latitude and longitude
		// in the project on the controller.
		[Fact]
		public void InterviewLocationPageSavesLatitudeAndLongitude()
		{
			Connect();
			LocationInfoPage page = new LocationInfoPage();
			using (Form form = new Form())
			{
				page.Dock = DockStyle.Fill;
				form.Controls.Add(page);
				form.Show();
				page.OnBeforePageDisplayed();
				Find<TextBox>(page).Text = "60601";
				Find<Button>(page).PerformClick();
				Assert.True(page.OnValidateArguments(false));
			}
			m_sys.Disconnect();
			Connect();
			Assert.StartsWith("41.88", m_sys.SystemRoot.Latitude);
			Assert.StartsWith("-87.61", m_sys.SystemRoot.Longitude);
		}
	}
}
