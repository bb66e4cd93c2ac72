// Stands in for the controller (the Director), which commands other machines and can't be had here.
// The Timer agent's timers (019): kept under the agent's item, as its device commands make and change them;
// the other agents' lists are kept in Server.Agents.cs.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		// The countdown of each running timer, by its element.
		private readonly Dictionary<XmlElement, Timer> m_countdowns = new Dictionary<XmlElement, Timer>();

		/// <summary>
		/// Answers the Timer agent's commands; a timer started, stopped or expired is told to the agent
		/// with OnDataToUI &lt;event id offset&gt; (1 started, 2 stopped, 0 expired: a timer that does not
		/// repeat stops then, one that repeats counts down again).
		/// </summary>
		private string DeviceCommand(int deviceID, string data, bool async)
		{
			XmlElement item = m_project.FindItem(deviceID);
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(data);
			}
			catch (XmlException)
			{
				return "";
			}
			XmlNode command = doc.SelectSingleNode("devicecommand/command");
			string answer = item != null && command != null ? AgentCommand(item, doc, command.InnerText) : null;
			if (answer != null)
			{
				return answer;
			}
			if (item == null || command == null || !command.InnerText.EndsWith("Timer") && command.InnerText != "GetTimers")
			{
				return item != null && command != null ? DeviceAnswer(deviceID, item, doc, async) : "";
			}
			XmlElement timers = item["timers"] != null ? item["timers"] : (XmlElement)item.AppendChild(m_project.Element("timers"));
			XmlElement timer = (XmlElement)timers.SelectSingleNode(string.Format("timer[@id='{0}']", TimerParam(doc, "id")));
			switch (command.InnerText)
			{
				case "GetTimers":
					return timers.OuterXml;
				case "AddTimer":
					// The agent's events for a timer are its id + 0, 1 and 2, so ids are 3 apart.
					int id = 1;
					foreach (XmlElement t in timers.SelectNodes("timer"))
					{
						id = Math.Max(id, Convert.ToInt32(t.GetAttribute("id")) + 3);
					}
					timer = m_project.Add(timers, "timer", null);
					timer.SetAttribute("id", id.ToString());
					timer.SetAttribute("status", "0");
					goto case "ModifyTimer";
				case "ModifyTimer":
					foreach (string name in new string[] { "name", "timeval", "repeating" })
					{
						if (timer != null && TimerParam(doc, name) != null)
						{
							timer.SetAttribute(name, TimerParam(doc, name));
						}
					}
					return timer != null ? "<id>" + timer.GetAttribute("id") + "</id>" : "";
				case "DeleteTimer":
					if (timer != null)
					{
						Countdown(deviceID, timer, false);
						timers.RemoveChild(timer);
					}
					return "";
			}
			if (timer != null)
			{
				timer.SetAttribute("status", command.InnerText == "StopTimer" ? "0" : "1");
				Countdown(deviceID, timer, command.InnerText != "StopTimer");
				Notify("OnDataToUI", "iddevice", deviceID, "data", string.Format("<event id=\"{0}\" offset=\"{1}\"/>", timer.GetAttribute("id"), command.InnerText == "StopTimer" ? 2 : 1));
			}
			return "";
		}

		/// <summary>
		/// Stops the timer's countdown and, when start is set, begins it again from its interval.
		/// </summary>
		private void Countdown(int deviceID, XmlElement timer, bool start)
		{
			Timer countdown;
			if (m_countdowns.TryGetValue(timer, out countdown))
			{
				countdown.Dispose();
				m_countdowns.Remove(timer);
			}
			if (!start)
			{
				return;
			}
			int interval = Math.Max(1, Convert.ToInt32(timer.GetAttribute("timeval") == "" ? "5000" : timer.GetAttribute("timeval")));
			bool repeating = timer.GetAttribute("repeating") == "1";
			countdown = new Timer(delegate(object state)
			{
				string expired;
				lock (m_project)
				{
					Timer current;
					if (!m_countdowns.TryGetValue(timer, out current) || current != state)
					{
						return;
					}
					if (!repeating)
					{
						timer.SetAttribute("status", "0");
						Countdown(deviceID, timer, false);
					}
					Console.WriteLine("Timer {0} ({1}) expired", timer.GetAttribute("id"), timer.GetAttribute("name"));
					int first = m_notifications.Count;
					Notify("OnDataToUI", "iddevice", deviceID, "data", string.Format("<event id=\"{0}\" offset=\"0\"/>", timer.GetAttribute("id")));
					expired = m_notifications[first];
					m_notifications.RemoveAt(first);
				}
				Broadcast(expired);
			});
			m_countdowns[timer] = countdown;
			countdown.Change(interval, repeating ? interval : Timeout.Infinite);
		}

		private static string TimerParam(XmlDocument doc, string name)
		{
			XmlNode value = doc.SelectSingleNode(string.Format("devicecommand/params/param[name='{0}']/value/static", name));
			return value != null ? value.InnerText : null;
		}
	}
}
