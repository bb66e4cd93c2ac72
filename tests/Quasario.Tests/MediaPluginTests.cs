using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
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
	public class MediaPluginTests : IDisposable
	{
		private readonly DirectorProcess m_director = new DirectorProcess("pw1");
		private readonly C4System m_sys = C4System.Instance;
		private readonly List<Form> m_forms = new List<Form>();
		private readonly List<Exception> m_errors = new List<Exception>();

		public MediaPluginTests()
		{
			m_sys.Initialize();
			Application.ThreadException += OnThreadException;
		}

		private void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			m_errors.Add(e.Exception);
		}

		public void Dispose()
		{
			Application.ThreadException -= OnThreadException;
			foreach (Form form in m_forms)
				form.Dispose();
			if (m_sys.Controller.Connected())
				m_sys.Disconnect();
			m_director.Dispose();
		}

		private Device Add(string c4i)
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			ItemManager items = m_sys.ItemManager;
			Device dev = items.AddDevice(items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite()))), m_sys.ConfigDataManager.GetConfigInfoByName(c4i));
			Assert.Equal(Path.GetFileNameWithoutExtension(c4i), dev.Driver.GetType().Namespace);
			return dev;
		}

		// A panel or form in a window, as the Designer hosts it; it must open without fault.
		private T Show<T>(T control) where T : Control
		{
			Form form = control as Form;
			if (form == null)
			{
				form = new Form();
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
			}
			m_forms.Add(form);
			form.Show();
			Application.DoEvents();
			Assert.Empty(m_errors);
			return control;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		private void AssertSent(Device dev, string xml)
		{
			string line = string.Format("To device {0} ({1}): {2}", dev.ID, dev.Name, xml);
			DirectorProcess.Wait(() => { lock (m_director.Output) return m_director.Output.Contains(line); });
			lock (m_director.Output)
				Assert.Contains(line, m_director.Output);
		}

		// The devices the Media view lists, the view opened as the Designer places it.
		private List<Device> MediaDevices()
		{
			MediaView view = new MediaView();
			view.Initialize(0);
			Form form = new Form();
			view.ClientControl.Dock = DockStyle.Fill;
			view.NavControl.Dock = DockStyle.Left;
			form.Controls.Add(view.ClientControl);
			form.Controls.Add(view.NavControl);
			Show(form);
			return Devices(((TreeView)view.NavControl).Nodes).ToList();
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
			Assert.Contains(dev, MediaDevices());
			dev.Driver.OnDataToUI("<has_hard_drive>false</has_hard_drive>");
			Assert.DoesNotContain(dev, MediaDevices());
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

		// The disc count given in the driver's wizard is saved with its media capabilities, and the changer's proxy
		// is then in the Media view.
		[Fact]
		public void DiscChangerWizardSetsTheDiscCountAndTheMediaViewListsItsProxy()
		{
			Device dev = Add("discchanger_232_sony_cx777es.c4i");
			Form wizard = Show(dev.Driver.CreateForm(DriverFormType.Configure));
			Button next = (Button)wizard.AcceptButton;
			next.PerformClick();
			Find<NumericUpDown>(wizard, "numericDiscs").Value = 400;
			next.PerformClick();

			StringWriter w = new StringWriter();
			XmlTextWriter xw = new XmlTextWriter(w);
			xw.WriteStartElement("devicedata");
			dev.Driver.GetConfigData(xw);
			xw.WriteEndElement();
			xw.Close();
			Assert.Contains("<capabilities><media_count>400</media_count><media_type>5</media_type><has_direct_disk_access>True</has_direct_disk_access><has_direct_track_access>True</has_direct_track_access></capabilities>", w.ToString());

			ProxyDevice proxy = (ProxyDevice)MediaDevices().Single();
			Assert.Same(dev, proxy.ProtocolDevice);
		}
	}
}
