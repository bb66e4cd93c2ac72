using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Quasario.Client;
using Quasario.Designer;
using Quasario.Designer.Agents;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The fixture of the plug-in tests: the controller stand-in, the host's system, the windows shown, the code items
	/// and events the panels report and the faults raised on the UI thread.
	/// </summary>
	public abstract class PluginTestBase : IDisposable
	{
		protected readonly DirectorProcess m_director = new DirectorProcess("pw1");
		protected readonly C4System m_sys = C4System.Instance;
		protected readonly List<Form> m_forms = new List<Form>();
		protected readonly List<object> m_items = new List<object>();
		protected readonly List<Exception> m_errors = new List<Exception>();
		private readonly List<string> m_received = new List<string>();
		protected Room m_room;

		protected PluginTestBase()
		{
			Initialize();
			Application.ThreadException += OnThreadException;
		}

		private void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			m_errors.Add(e.Exception);
		}

		public void Dispose()
		{
			Application.ThreadException -= OnThreadException;
			m_sys.Controller.ControllerNotification -= OnNotification;
			foreach (Form form in m_forms)
				form.Dispose();
			if (m_sys.Controller.Connected())
				m_sys.Disconnect();
			m_director.Dispose();
		}

		// The device added to a new room on the controller stand-in, made by the plug-in the c4i names.
		protected Device Add(string c4i)
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			m_sys.Controller.ControllerNotification += OnNotification;
			ItemManager items = m_sys.ItemManager;
			m_room = items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
			Device dev = items.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName(c4i));
			Assert.Equal(Path.GetFileNameWithoutExtension(c4i), dev.Driver.GetType().Namespace);
			return dev;
		}

		// The data devices send, as the client hands it on (after the managers, so each driver has it first).
		private void OnNotification(string name, string xml)
		{
			if (name == "OnDataToUI")
				lock (m_received) m_received.Add(xml);
		}

		// Waits until the device's data holding the text has reached its driver, and the panels' updates have run.
		protected void Received(SystemItem dev, string text)
		{
			string id = string.Format("<param name=\"iddevice\" type=\"number\">{0}</param>", dev.ID);
			Func<string, bool> holds = xml => xml.Contains(id) && xml.Contains(System.Security.SecurityElement.Escape(text));
			DirectorProcess.Wait(() => { lock (m_received) return m_received.Any(holds); });
			Application.DoEvents();
			lock (m_received)
				Assert.Contains(m_received, x => holds(x));
		}

		// A panel (in a window) or a form, as the Designer hosts it; the code items and events it reports are kept. Its
		// Load must not fail, unless it reads a device's answer that the stand-in, which has no devices, cannot give (noAnswer).
		protected T Show<T>(T control, bool noAnswer = false) where T : Control
		{
			ICodeItemControl code = control as ICodeItemControl;
			if (code != null)
				code.CodeItemChanged += delegate(CodeItemType type, string description, string xml) { m_items.Add(Tuple.Create(type, description, xml)); };
			IEventControl events = control as IEventControl;
			if (events != null)
				events.EventItemChanged += delegate(int id, string description) { m_items.Add(Tuple.Create(id, description)); };
			Form form = control as Form ?? new Form();
			m_forms.Add(form);
			if (form != control)
			{
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
			}
			form.Show();
			Application.DoEvents();
			if (noAnswer)
				m_errors.Clear();
			Assert.Empty(m_errors);
			return control;
		}

		// Tests start the client as the program does once. The catalogue it replaces stops watching the driver folders
		// first: else every earlier catalogue's watchers open a driver file a test writes there, exclusively, while the
		// new catalogue reads it, which then shows the modal "unable to be loaded" message box.
		internal static bool StopWatchingDriverFolders()
		{
			if (C4System.Instance.ConfigDataManager != null)
				foreach (FileSystemWatcher watcher in (List<FileSystemWatcher>)typeof(ConfigDataManager)
					.GetField("m_watchers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(C4System.Instance.ConfigDataManager))
					watcher.Dispose();
			return true;
		}

		internal static void Initialize()
		{
			StopWatchingDriverFolders();
			C4System.Instance.Initialize();
		}

		// The startup form is modal, and a test has nobody to answer it. The form starts the client (before that, field
		// initializers run).
		protected class Designer : DesignerForm
		{
			private readonly bool m_stopped = StopWatchingDriverFolders();
			protected override void ShowStartupOnFirstRun() { }
		}

		// Closes the message box a button shows once its job is done.
		protected static void CloseMessageBoxes(Action click)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) f.Close(); };
			timer.Start();
			try { click(); }
			finally { timer.Dispose(); }
		}

		// Clicks a button that opens a dialog, which fill answers as a person would.
		protected static void WithDialog(Action click, Action<Form> fill)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (dialog != null)
				{
					timer.Stop();
					fill(dialog);
				}
			};
			timer.Start();
			try { click(); }
			finally { timer.Dispose(); }
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		protected void AssertSent(SystemItem dev, string xml)
		{
			string line = string.Format("To device {0} ({1}): {2}", dev.ID, dev.Name, xml);
			DirectorProcess.Wait(() => { lock (m_director.Output) return m_director.Output.Contains(line); });
			lock (m_director.Output)
				Assert.Contains(line, m_director.Output);
		}

		protected static string Saved(IDriver driver)
		{
			StringWriter w = new StringWriter();
			XmlTextWriter xw = new XmlTextWriter(w);
			xw.WriteStartElement("devicedata");
			driver.GetConfigData(xw);
			xw.WriteEndElement();
			xw.Close();
			return w.ToString();
		}

		protected AgentsView m_view;

		// The agent, loaded on the controller stand-in and picked in the Agents view.
		protected SystemAgent ShowAgent(string assembly)
		{
			m_view = new AgentsView();
			m_view.Initialize(0);
			Form form = new Form();
			m_forms.Add(form);
			m_view.ClientControl.Dock = DockStyle.Fill;
			m_view.NavControl.Dock = DockStyle.Left;
			form.Controls.Add(m_view.ClientControl);
			form.Controls.Add(m_view.NavControl);
			form.Show();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent agent = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == assembly);
			Assert.True(agent.VisibleInAgentsView);
			m_sys.ItemManager.LoadAgent(agent);
			Assert.True(agent.Loaded);
			ListView agents = Find<ListView>(m_view.NavControl, "m_agentList");
			DirectorProcess.Wait(() => agents.Items.Count > 0);
			agents.Items.Cast<ListViewItem>().Single(i => i.Tag == agent).Selected = true;
			Application.DoEvents();
			Assert.Empty(m_errors);
			return agent;
		}

		// The agent's controls as the Agents view hosts them: its navigator under the agent list, its view in the client area.
		protected Control Navigation
		{
			get { return Find<Panel>(m_view.NavControl, "m_clientPanel").Controls[0]; }
		}

		protected Control View
		{
			get { return m_view.ClientControl.Controls[0]; }
		}
	}
}
