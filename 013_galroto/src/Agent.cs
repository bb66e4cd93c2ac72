/*
 * Connects a driver to the designer UI. Commands are built as DriverCommand data and sent through
 * DataToDriver, and driver replies arrive as XML in OnDataFromDriver. A sysinfo reply is matched
 * to its Device and passed, with its inner sysinfo node, to ReceivedSysInfo subscribers. The
 * command control and the modeless menu form are both built around this same instance, so they can
 * send requests and subscribe to replies.
 */
using System;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
using Quasario.Client;
using log4net;
using System.Reflection;

namespace galroto
{
	public class Agent : AgentBase, IMenuAgent
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public Agent() : base("115", "System Diagnostics", "galroto")
		{

		}

		public override void OnDataFromDriver(string xml)
		{
			try {
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.LoadXml(xml);
				XmlNode node = xmldoc.FirstChild;

				// Replies whose first node is not named sysinfo are ignored. A missing or
				// non-numeric deviceid throws and ends in the catch below, so no event is raised.
				if (node != null && xmldoc.FirstChild.Name == "sysinfo") {
					int id = int.Parse(node["deviceid"].InnerText);
					// The leading // searches from the document root, so the data/sysinfo node can
					// sit anywhere in the reply.
					XmlNode newNode = node.SelectSingleNode("//data/sysinfo");

					Device device = C4System.Instance.ItemManager.DeviceFromID(id);
					if (device != null && newNode != null) {
						if (ReceivedSysInfo != null) {
							ReceivedSysInfo(device, newNode);
						}
					}
				}
			}
			catch (Exception ex) {
				log.Error("Error parsing data from driver", ex);
			}
		}

		public void RequestSysInfo()
		{
			DriverCommand command = new DriverCommand("GET_SYSINFO");
			DataToDriver(command.Data);
		}

		[ Flags ] public enum LogCatergories
		{
			None = 0x0,
			Errors = 0x1,
			Info = 0x2,
			Drivers = 0x4,
			Programming = 0x8,
			Sockets = 0x10,
			Timers = 0x20,
			Audio = 0x80,
			FileSharing = 0x100,
			ZServer = 0x200,
			DTServer = 0x400
		}
		
		public void StartLogging(LogCatergories categories)
		{
			DriverCommand command = new DriverCommand("START_LOGGING");
			// The flags are sent as their combined integer: Errors | Drivers gives 0x1 | 0x4 = 5,
			// sent as "5".
			command.AddStaticParameter("CATEGORIES", "INTEGER", ((int)categories).ToString());
			DataToDriver(command.Data);
		}

		public void StopLogging()
		{
			DriverCommand command = new DriverCommand("STOP_LOGGING");
			DataToDriver(command.Data);
		}

		#region IAgent Members

		public override string SmallImage
		{
			get
			{
				return "devices_sm\\c4.gif";
			}
		}

		public override string LargeImage
		{
			get
			{
				return "devices_sm\\c4.gif";
			}
		}

		/// <summary>
		/// Only the Command control type is supported. CreateControl must agree with this, since it
		/// returns null for every type reported false here.
		/// </summary>
		public override bool HasControl(DriverControlType controlType)
		{
			bool hasControl = false;
			if (controlType == DriverControlType.Command) {
				hasControl = true;
			}

			return hasControl;
		}

		public override System.Windows.Forms.Control CreateControl(DriverControlType controlType)
		{
			System.Windows.Forms.Control control = null;
			if (controlType == DriverControlType.Command) {
				control = new CommandsControl(this);
			}

			return control;
		}
	
		#endregion

		/// <summary>
		/// Occurs when we have received and parsed the driver sysinfo output
		/// </summary>
		internal event ReceivedSysInfoEventHandler ReceivedSysInfo;

		#region IMenuAgent Members

		public string MenuText
		{
			get
			{
				return "System Diagnostics...";
			}
		}

		public bool Modeless
		{
			get
			{
				return true;
			}
		}

		public System.Windows.Forms.Form MenuForm
		{
			get
			{
				// Every read builds a new form.
				return new MenuForm(this);
			}
		}

		#endregion
	}
}
