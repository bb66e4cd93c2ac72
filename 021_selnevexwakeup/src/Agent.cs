using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace selnevex_wakeup
{
	/// <summary>
	/// Wakeup scenes: the controller keeps the wakeups, each a first scene and an optional second one, and runs one in a
	/// room on request. The navigation lists them, the view edits the one selected.
	/// </summary>
	public class Agent : AgentBase
	{
		public event SelectionChangedEventHandler SelectionChanged;

		public Agent()
			: base("104", "Wakeup Scenes", "selnevex_wakeup")
		{
		}

		public override bool HasControl(DriverControlType controlType)
		{
			return controlType == DriverControlType.Navigation || controlType == DriverControlType.View;
		}

		public override Control CreateControl(DriverControlType controlType)
		{
			switch (controlType)
			{
				case DriverControlType.Navigation:
					return new NavigationControl(this);
				case DriverControlType.View:
					return new ViewControl(this);
			}
			return null;
		}

		internal List<Wakeup> GetWakeups()
		{
			List<Wakeup> wakeups = new List<Wakeup>();
			string xml = DataToDriverEx(new DriverCommand("GET_WAKEUP_LIST").Data);
			if (!string.IsNullOrEmpty(xml))
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				foreach (XmlNode node in doc.SelectNodes("/wakeups/wakeup"))
				{
					wakeups.Add(Wakeup.FromXml(node));
				}
			}
			return wakeups;
		}

		/// <summary>
		/// The wakeup as the controller keeps it; null when it has none by that ID.
		/// </summary>
		public Wakeup GetWakeup(int wakeupId)
		{
			DriverCommand command = new DriverCommand("GET_WAKEUP");
			command.AddStaticParameter("WAKEUP_ID", "INT", wakeupId.ToString());
			string xml = DataToDriverEx(command.Data);
			if (string.IsNullOrEmpty(xml))
			{
				return null;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return Wakeup.FromXml(doc.DocumentElement);
		}

		/// <summary>
		/// Adds the wakeup; returns the ID the controller gave it, 0 when it added none.
		/// </summary>
		internal int AddWakeup(Wakeup wakeup)
		{
			DriverCommand command = new DriverCommand("ADD_WAKEUP");
			command.AddStaticParameter("WAKEUP_XML", "XML", wakeup.ToXml());
			string xml = DataToDriverEx(command.Data);
			int id = 0;
			if (!string.IsNullOrEmpty(xml))
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				int.TryParse(doc.DocumentElement.InnerText, out id);
			}
			return id;
		}

		public void ModifyWakeup(Wakeup wakeup)
		{
			DriverCommand command = new DriverCommand("MODIFY_WAKEUP");
			command.AddStaticParameter("WAKEUP_ID", "INT", wakeup.ID.ToString());
			command.AddStaticParameter("WAKEUP_XML", "XML", wakeup.ToXml());
			DataToDriver(command.Data);
		}

		internal void DeleteWakeup(int wakeupId)
		{
			DriverCommand command = new DriverCommand("DELETE_WAKEUP");
			command.AddStaticParameter("WAKEUP_ID", "INT", wakeupId.ToString());
			DataToDriver(command.Data);
		}

		public void ExecuteWakeup(int wakeupId, int roomId)
		{
			DriverCommand command = new DriverCommand("EXECUTE_WAKEUP");
			command.AddStaticParameter("WAKEUP_ID", "INT", wakeupId.ToString());
			command.AddStaticParameter("ROOM_ID", "INT", roomId.ToString());
			DataToDriver(command.Data);
		}

		/// <summary>
		/// Tells the view which wakeup the navigation selected; -1 for none.
		/// </summary>
		internal void FireSelectionChanged(int wakeupId)
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(wakeupId);
			}
		}
	}
}
