// Stands in for the controller (the Director), which commands other machines and can't be had here.
// The Photo Screensaver agent (018): its storage device and letterbox colour kept under the agent's item; the picture
// path, the storage devices and the screen resolutions answered from the project's devices.
using System.Collections.Generic;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		// The drivers whose controllers store media (their code sets m_HasMediaStorage).
		private static readonly string[] StorageDrivers = { "quasario_mediacontroller", "meldator", "dravaren" };

		// The touch screens' resolutions, as each screen would report its own; the stand-in has no screen to ask.
		private static readonly Dictionary<string, string> ScreenSizes = new Dictionary<string, string>()
		{
			{ "quasario_touchscreen", "800x600" },
			{ "quasario_touchscreen_c57", "800x480" },
			{ "telsavik", "1024x600" },
			{ "quasario_IPad", "1024x768" },
		};

		/// <summary>
		/// Answers the screensaver's commands; null for another command.
		/// </summary>
		private string ScreensaverCommand(XmlElement item, XmlDocument doc, string command)
		{
			XmlElement settings = item["screensaver"];
			switch (command)
			{
				case "SET_SCREENSAVER":
					settings = settings != null ? settings : m_project.Add(item, "screensaver", null);
					m_project.Set(settings, "deviceid", TimerParam(doc, "DEVICE_ID"));
					m_project.Set(settings, "graybackground", TimerParam(doc, "GRAY_LETTERBOX"));
					return "<success />";
				case "GET_SCREENSAVER":
					XmlElement answer = m_project.Element("screensaver");
					string id = settings != null ? settings["deviceid"].InnerText : "0";
					m_project.Add(answer, "deviceid", id);
					m_project.Add(answer, "graybackground", settings != null ? settings["graybackground"].InnerText : "false");
					// The pictures sit in a folder of the controller's media share named after the device; none while
					// the device is not in the project.
					m_project.Add(answer, "picturepath", StorageDevices().Exists(e => e["id"].InnerText == id) ? "media\\screensaver\\" + id : "");
					return answer.OuterXml;
				case "GET_STORAGE_DEVICES":
					XmlElement devices = m_project.Element("devices");
					foreach (XmlElement device in StorageDevices())
					{
						m_project.Add(m_project.Add(devices, "device", null), "id", device["id"].InnerText);
					}
					return devices.OuterXml;
				case "GET_SCREEN_RESOLUTIONS":
					XmlElement resolutions = m_project.Element("resolutions");
					List<string> sizes = new List<string>();
					foreach (XmlElement screen in m_project["systemitems"].SelectNodes(".//item[devicedata/control]"))
					{
						string size;
						if (ScreenSizes.TryGetValue(screen["devicedata"]["control"].InnerText, out size) && !sizes.Contains(size))
						{
							sizes.Add(size);
							XmlElement resolution = m_project.Add(resolutions, "resolution", null);
							m_project.Add(resolution, "width", size.Split('x')[0]);
							m_project.Add(resolution, "height", size.Split('x')[1]);
						}
					}
					return resolutions.OuterXml;
			}
			return null;
		}

		private List<XmlElement> StorageDevices()
		{
			List<XmlElement> devices = new List<XmlElement>();
			foreach (XmlElement device in m_project["systemitems"].SelectNodes(".//item[devicedata/control]"))
			{
				if (System.Array.IndexOf(StorageDrivers, device["devicedata"]["control"].InnerText) >= 0)
				{
					devices.Add(device);
				}
			}
			return devices;
		}
	}
}
