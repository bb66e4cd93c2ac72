using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using BindingFlags = System.Reflection.BindingFlags;
using System.Windows.Forms;
using System.Xml;
using Quasario.Client;
using Quasario.Designer;
using Quasario.Designer.Controls;
using Quasario.Designer.Design;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Media;
using Quasario.Sysman;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>The joins that let the Designer's and the System Manager's jobs run, one test each.</summary>
	[Collection("C4System")]
	public class DesignerJoinTests
	{
		private readonly C4System m_sys = C4System.Instance;

		private class Designer : DesignerForm
		{
			private readonly bool m_stopped = PluginTestBase.StopWatchingDriverFolders();
			protected override void ShowStartupOnFirstRun() { }
		}

		// Closing it neither asks for a backup nor ends the test run (Application.Exit).
		private class Closable : Designer
		{
			protected override void OnClosing(System.ComponentModel.CancelEventArgs e) { }
		}

		static DesignerJoinTests()
		{
			PluginTestBase.Initialize();
		}

		private static object Field(object o, string name)
		{
			Type type = o.GetType();
			while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
				type = type.BaseType;
			return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// Answers the message box that the code shows and returns its text (null when none shows).
		private static string Message(Action show)
		{
			string text = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
					if (box != null)
					{
						timer.Stop();
						text = (string)Field(box, "msgbox_text");
						box.Close();
					}
				};
				timer.Start();
				show();
			}
			return text;
		}

		[Fact]
		public void TheServerSettingsFileSelectsTheEditionWithAccessControl()
		{
			Assert.Equal(C4System.appTarget.C4Server, m_sys.ApplicationTarget("ComposerServerSettings.Config"));
		}

		// My Drivers is saved when the Designer closes, though another view is on screen.
		[Fact]
		public void MyDriversAreSavedWhenTheDesignerCloses()
		{
			using (DesignerForm form = new Designer())
			{
				form.Show();
				Application.DoEvents();
				ItemsPanel items = DesignerTests.Find<ItemsPanel>(form);
				TreeView devices = (TreeView)((Quasario.Designer.Controls.TabPage)Field(items, "m_devicesTab")).Control;
				TreeNode lighting = devices.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lighting");
				devices.Nodes.Remove(lighting);
				TD.Eyefinder.NavigationBar bar = DesignerTests.Find<TD.Eyefinder.NavigationBar>(form);
				bar.SelectedPane = bar.Controls.Cast<TD.Eyefinder.NavigationPane>().Single(p => p.Text == "Agents");
			}
			string saved = File.ReadAllText(Path.Combine(FileManager.AppDataPath, "devices.xml"));
			Assert.DoesNotContain("Lighting", saved);
			File.Delete(Path.Combine(FileManager.AppDataPath, "devices.xml"));
		}

		// With every folder removed from My Drivers, the Designer opens again with My Drivers empty.
		[Fact]
		public void MyDriversOpenEmptyOnceEveryFolderIsRemoved()
		{
			string path = Path.Combine(FileManager.AppDataPath, "devices.xml");
			File.WriteAllText(path, "<items />");
			try
			{
				using (DesignerForm form = new Designer())
				{
					form.Show();
					Application.DoEvents();
					ItemsPanel items = DesignerTests.Find<ItemsPanel>(form);
					Assert.Empty(((TreeView)((Quasario.Designer.Controls.TabPage)Field(items, "m_devicesTab")).Control).Nodes);
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void TheInfoTabFieldsComeFromThePinfoBesideTheProgram()
		{
			ProjectInfoTab tab = m_sys.FileManager.ProjectInfo["Project"];
			Assert.Equal(new[] { "Customer", "Phone", "Notes" }, tab.Entries.Select(e => e.Name));
			Assert.Equal(ProjectInfoEntryType.Text, tab["Notes"].Type);
		}

		// A disc changer made with discs (its wizard's media_count) is listed by the Media view's tree.
		[Fact]
		public void TheMediaViewListsADeviceWithMedia()
		{
			using (DirectorProcess director = new DirectorProcess("pw1"))
			{
				Assert.True(m_sys.ConnectToController("127.0.0.1", director.Port, null, false, "pw1"));
				ConfigInfo info = m_sys.ConfigDataManager.GetConfigInfoByName("discchanger_232_sony_cx777es.c4i");
				string catalogued = info.Path;
				XmlDocument doc = new XmlDocument();
				doc.Load(catalogued);
				doc.SelectSingleNode("//config").InnerXml = "<capabilities><media_count>5</media_count></capabilities>";
				info.Path = Path.GetTempFileName();
				doc.Save(info.Path);
				try
				{
					ItemManager items = m_sys.ItemManager;
					items.AddDevice(items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite()))), info);
					MediaView view = new MediaView();
					view.Initialize(0);
					using (Form form = new Form())
					{
						form.Controls.Add(view.NavControl);
						form.Show();
						DeviceTree tree = (DeviceTree)view.NavControl;
						TreeNode room = tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
						Assert.Equal("Disc Changer", room.Nodes.Cast<TreeNode>().Single().Text);
					}
				}
				finally
				{
					File.Delete(info.Path);
					info.Path = catalogued;
					m_sys.Disconnect();
				}
			}
		}

		// Driver > Create New lists a template for each driver whose part has a wizard, and each starts that wizard.
		[Fact]
		public void EachTemplateStartsItsDriversWizard()
		{
			using (NewDriverDialog dialog = new NewDriverDialog())
			{
				ListBox list = DesignerTests.Find<ListBox>(dialog);
				Assert.Equal(m_sys.ConfigDataManager.Templates.Count, list.Items.Count);
				Assert.Contains("IR Controlled Blinds", list.Items.Cast<ConfigInfo>().Select(i => i.Name));
			}
			MethodInfo load = typeof(FileManager).GetMethod("LoadDriver", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(string) }, null);
			foreach (ConfigInfo template in m_sys.ConfigDataManager.Templates)
			{
				IDriver driver = (IDriver)load.Invoke(m_sys.FileManager, new object[] { template.AssemblyName, File.ReadAllText(template.Path) });
				Assert.True(driver.HasForm(DriverFormType.Create), template.Name);
			}
		}

		// With no dock answering, the dock's address is named (the socket has no remote end point then).
		[Fact]
		public void AnUnansweredDockIsNamedByItsAddress()
		{
			// Connecting shows the dock's panel, which reads the dock's network settings.
			MibHardwareDevice dock = new MibHardwareDevice("dock", "127.0.0.2");
			Assert.StartsWith("Unable to get network settings from 127.0.0.2.", Message(() => dock.Connect()));
		}

		// OK with no name keeps either Add Director dialog open and says what is missing.
		[Fact]
		public void AddDirectorRefusesAnEmptyName()
		{
			foreach (Form form in new Form[] { new Quasario.Designer.Controls.AddControllerForm(), new Quasario.Sysman.AddControllerForm() })
			{
				using (form)
				{
					form.Show();
					form.DialogResult = DialogResult.OK;
					Assert.Equal("Enter a name for this Director.", Message(form.Close));
					Assert.False(form.IsDisposed);
				}
			}
		}

		[Fact]
		public void ChangeSettingsStaysOnTheNetworkTab()
		{
			using (Form form = new Form())
			{
				NetworkPanel panel = new NetworkPanel();
				panel.Dock = DockStyle.Fill;
				form.Size = new Size(1500, 700);
				form.Controls.Add(panel);
				form.Show();
				Button change = DesignerTests.Find<Button>(panel);
				Assert.InRange(change.Right, change.Width, panel.ClientSize.Width);
			}
		}

		// The skinned wizard's drag start releases the capture under Mono too.
		[Fact]
		public void TheWizardsReleaseCaptureIsMapped()
		{
			Assert.True(WizardForm.ReleaseCapture());
		}

		// When the stand-in stops, the lost connection turns the status LED red before the startup form returns.
		[Fact]
		public void ALostConnectionShowsDisconnected()
		{
			using (DesignerForm form = new Closable())
			{
				form.Show();
				StatusBarPanel status = (StatusBarPanel)Field(form, "m_statusPanel");
				using (DirectorProcess director = new DirectorProcess("pw1"))
				{
					Assert.True(m_sys.ConnectToController("127.0.0.1", director.Port, null, false, "pw1"));
					DirectorProcess.Wait(() => status.Text == "Connected");
				}
				string shown = null;
				using (Timer timer = new Timer())
				{
					timer.Interval = 200;
					timer.Tick += delegate
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
						{
							if (box is StartupForm)
								shown = status.Text;
							box.Close();
						}
					};
					timer.Start();
					DirectorProcess.Wait(() => shown != null);
				}
				Assert.Equal("Disconnected", shown);
				Assert.Same(Field(form, "m_disconnectedIcon"), status.Icon);
			}
		}

		// Cancelled while the Director restarts after an update, the waiting form no longer hears the Director answer
		// a search (it invoked on its closed window from the SSDP thread, and the Designer ended with a fatal error).
		[Fact]
		public void ACancelledUpdateWaitHearsNoMoreControllers()
		{
			string searchAddress = SSDP.SearchAddress;
			using (DirectorProcess director = new DirectorProcess("pw1"))
			using (UpdatingControllerForm waiting = new UpdatingControllerForm())
			{
				SSDP.SearchAddress = "127.0.0.1:" + director.SsdpPort;
				waiting.UUID = "another-director";
				waiting.Load += delegate { waiting.BeginInvoke(new MethodInvoker(waiting.CancelButton.PerformClick)); };
				Assert.Equal(DialogResult.Cancel, waiting.ShowDialog());
				bool answered = false;
				NewControllerEventHandler heard = delegate { answered = true; };
				SSDP.NewController += heard;
				SSDP.SearchForControllers();
				DirectorProcess.Wait(() => answered);
				SSDP.NewController -= heard;
				SSDP.SearchAddress = searchAddress;
				Assert.True(answered);
			}
		}

		// The status bar's LEDs can be seen: red while disconnected, green once connected.
		[Fact]
		public void TheConnectionLedsAreRedAndGreen()
		{
			using (DesignerForm form = new Designer())
			{
				Color red = ((Icon)Field(form, "m_disconnectedIcon")).ToBitmap().GetPixel(8, 8);
				Color green = ((Icon)Field(form, "m_connectedIcon")).ToBitmap().GetPixel(8, 8);
				Assert.True(red.A == 255 && red.R > 150 && red.G < 80, red.ToString());
				Assert.True(green.A == 255 && green.G > 150 && green.R < 80, green.ToString());
			}
		}
	}
}
