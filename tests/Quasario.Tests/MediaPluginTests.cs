using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Media;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The drivers of media devices (media controller, HC-1000, disc changer) as the host joins them: added to a room on
	/// the controller stand-in, their panels made by the host, what they send read there, and the Media view listing them.
	/// </summary>
	[Collection("C4System")]
	public class MediaPluginTests : PluginTestBase
	{
		// The devices the Media view lists, the view opened as the Designer places it.
		private List<Device> MediaDevices()
		{
			return Devices(MediaTree().Nodes).ToList();
		}

		private TreeView MediaTree()
		{
			MediaView view = new MediaView();
			view.Initialize(0);
			Form form = new Form();
			view.ClientControl.Dock = DockStyle.Fill;
			view.NavControl.Dock = DockStyle.Left;
			form.Controls.Add(view.ClientControl);
			form.Controls.Add(view.NavControl);
			Show(form);
			return (TreeView)view.NavControl;
		}

		private static IEnumerable<Device> Devices(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag is Device)
					yield return (Device)node.Tag;
				foreach (Device dev in Devices(node.Nodes))
					yield return dev;
			}
		}

		[Fact]
		public void MediaControllerShowsItsIdentifyPanelAndIsInTheMediaView()
		{
			Device dev = Add("quasario_mediacontroller.c4i");
			Assert.True(dev.HasIdentifyControl);
			Show(dev.IdentifyControl);
			Assert.Contains(dev, MediaDevices());
		}

		// The HC-1000 asks whether it has a hard drive; told it has none, it holds no media.
		[Fact]
		public void HomeControllerAsksForItsHardDriveAndLeavesTheMediaViewWithoutOne()
		{
			Device dev = Add("meldator.c4i");
			AssertSent(dev, "<devicecommand><command>QUERY_HARDDRIVE</command></devicecommand>");
			Received(dev, "<has_hard_drive>True</has_hard_drive>");
			Assert.Contains(dev, MediaDevices());
			dev.Driver.OnDataToUI("<has_hard_drive>false</has_hard_drive>");
			Assert.DoesNotContain(dev, MediaDevices());
		}

		// The Media view open when the unit answers that it has no hard drive: the HC-1000 leaves it.
		[Fact]
		public void TheOpenMediaViewDropsTheHomeControllerThatAnswersItHasNoHardDrive()
		{
			Device dev = Add("meldator.c4i");
			Received(dev, "<has_hard_drive>True</has_hard_drive>");
			TreeView tree = MediaTree();
			Assert.Contains(dev, Devices(tree.Nodes));
			m_director.Say(dev.ID + " <has_hard_drive>False</has_hard_drive>");
			Received(dev, "<has_hard_drive>False</has_hard_drive>");
			Assert.DoesNotContain(dev, Devices(tree.Nodes));
		}

		// The Media view open while a light and then a media controller are added: the light, which holds no media,
		// stays out of it, as it does when the view is built again.
		[Fact]
		public void TheOpenMediaViewLeavesOutALightAdded()
		{
			Add("quasario_mediacontroller.c4i");
			TreeView tree = MediaTree();
			Device light = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("light.c4i"));
			Device media = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("quasario_mediacontroller.c4i"));
			DirectorProcess.Wait(() => Devices(tree.Nodes).Contains(media));
			Assert.DoesNotContain(light, Devices(tree.Nodes));
		}

		// The properties ask for the changer's settings, show what it reports and send the ignore setting chosen.
		[Fact]
		public void DiscChangerPropertiesAskForTheSettingsAndSetIgnore()
		{
			Device dev = Add("discchanger_232_sony_cx777es.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_AUTOSCAN</command></devicecommand>");
			AssertSent(dev, "<devicecommand><command>GET_IGNORE</command></devicecommand>");
			dev.Driver.OnDataToUI("<autoscan_state>true</autoscan_state>");
			Application.DoEvents();
			Assert.True(Find<CheckBox>(properties, "AutoScan_CheckBox").Checked);
			CheckBox ignore = Find<CheckBox>(properties, "chkIgnoreDeviceInitiated");
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ignore, new object[] { EventArgs.Empty });
			AssertSent(dev, "<devicecommand><command>SET_IGNORE</command><params><param><name>ignore</name><value type=\"BOOL\"><static>True</static></value></param></params></devicecommand>");
		}

		// The changer's proxy is in the Media view as added from its entry, before any save; the disc count given in
		// the driver's wizard is saved with its media capabilities.
		[Fact]
		public void DiscChangerWizardSetsTheDiscCountAndTheMediaViewListsItsProxy()
		{
			Device dev = Add("discchanger_232_sony_cx777es.c4i");
			ProxyDevice proxy = (ProxyDevice)MediaDevices().Single();
			Assert.Same(dev, proxy.ProtocolDevice);

			Form wizard = Show(dev.Driver.CreateForm(DriverFormType.Configure));
			Button next = (Button)wizard.AcceptButton;
			next.PerformClick();
			Find<NumericUpDown>(wizard, "numericDiscs").Value = 200;
			next.PerformClick();

			Assert.Contains("<capabilities><media_count>200</media_count><media_type>5</media_type><has_direct_disk_access>True</has_direct_disk_access><has_direct_track_access>True</has_direct_track_access></capabilities>", Saved(dev.Driver));
		}
	}
}
