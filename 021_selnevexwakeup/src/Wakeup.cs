using System;
using System.Xml;

namespace selnevex_wakeup
{
	public delegate void SelectionChangedEventHandler(int wakeupId);
	public delegate void SettingsChangedEventHandler(object sender);

	/// <summary>The media of a scene: the source device played and its volume.</summary>
	public class MediaSettings
	{
		public bool Enabled;
		public int SourceID;
		public int Volume = 50;
	}

	/// <summary>The lights of a scene: the level they go to.</summary>
	public class LightSettings
	{
		public bool Enabled;
		public int Level = 100;
	}

	/// <summary>The temperature of a scene: the thermostat's set point.</summary>
	public class TemperatureSettings
	{
		public bool Enabled;
		public int SetPoint = 70;
	}

	/// <summary>One scene of a wakeup: its media, lights and temperature.</summary>
	public class WakeupScene
	{
		public MediaSettings Media = new MediaSettings();
		public LightSettings Light = new LightSettings();
		public TemperatureSettings Temperature = new TemperatureSettings();
	}

	/// <summary>
	/// A wakeup as the controller keeps it: scene one, and scene two started a delay (in minutes) after it:
	/// &lt;wakeup&gt;&lt;id/&gt;&lt;secondsceneenabled/&gt;&lt;secondscenedelay/&gt;&lt;firstscene&gt;&lt;media enabled source volume/&gt;
	/// &lt;light enabled level/&gt;&lt;temperature enabled setpoint/&gt;&lt;/firstscene&gt;&lt;secondscene&gt;...
	/// </summary>
	public class Wakeup
	{
		public int ID;
		public bool SecondSceneEnabled;
		/// <summary>
		/// FromXml also gives 1 when the delay element is missing.
		/// </summary>
		public int SecondSceneDelay = 1;
		public WakeupScene FirstScene = new WakeupScene();
		public WakeupScene SecondScene = new WakeupScene();

		public override string ToString()
		{
			// The wakeup list shows this text, for example "Wakeup 5".
			return "Wakeup " + ID;
		}

		public string ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement wakeup = doc.CreateElement("wakeup");
			Add(wakeup, "id", ID);
			Add(wakeup, "secondsceneenabled", SecondSceneEnabled);
			Add(wakeup, "secondscenedelay", SecondSceneDelay);
			SceneToXml(Add(wakeup, "firstscene", ""), FirstScene);
			SceneToXml(Add(wakeup, "secondscene", ""), SecondScene);
			// Only the element's markup is returned, such as "<wakeup><id>5</id>...</wakeup>".
			return wakeup.OuterXml;
		}

		public static Wakeup FromXml(XmlNode node)
		{
			Wakeup wakeup = new Wakeup();
			// The id element is required: without it this throws, and text that is not a number
			// throws FormatException.
			wakeup.ID = Convert.ToInt32(node["id"].InnerText);
			// A missing element means false. Text other than "True" or "False", in any case,
			// throws FormatException.
			wakeup.SecondSceneEnabled = node["secondsceneenabled"] != null && bool.Parse(node["secondsceneenabled"].InnerText);
			wakeup.SecondSceneDelay = node["secondscenedelay"] != null ? Convert.ToInt32(node["secondscenedelay"].InnerText) : 1;
			SceneFromXml(node["firstscene"], wakeup.FirstScene);
			SceneFromXml(node["secondscene"], wakeup.SecondScene);
			return wakeup;
		}

		private static void SceneToXml(XmlElement node, WakeupScene scene)
		{
			XmlElement media = Add(node, "media", "");
			// bool.ToString writes "True" or "False", which bool.Parse reads back in SceneFromXml.
			media.SetAttribute("enabled", scene.Media.Enabled.ToString());
			media.SetAttribute("source", scene.Media.SourceID.ToString());
			media.SetAttribute("volume", scene.Media.Volume.ToString());
			XmlElement light = Add(node, "light", "");
			light.SetAttribute("enabled", scene.Light.Enabled.ToString());
			light.SetAttribute("level", scene.Light.Level.ToString());
			XmlElement temperature = Add(node, "temperature", "");
			temperature.SetAttribute("enabled", scene.Temperature.Enabled.ToString());
			temperature.SetAttribute("setpoint", scene.Temperature.SetPoint.ToString());
		}

		/// <summary>
		/// A missing scene or setting element keeps the defaults: disabled, volume 50, level 100,
		/// set point 70. A present element that lacks an attribute throws FormatException, since
		/// GetAttribute then returns an empty string.
		/// </summary>
		private static void SceneFromXml(XmlElement node, WakeupScene scene)
		{
			XmlElement media = node != null ? node["media"] : null;
			if (media != null)
			{
				scene.Media.Enabled = bool.Parse(media.GetAttribute("enabled"));
				scene.Media.SourceID = Convert.ToInt32(media.GetAttribute("source"));
				scene.Media.Volume = Convert.ToInt32(media.GetAttribute("volume"));
			}
			XmlElement light = node != null ? node["light"] : null;
			if (light != null)
			{
				scene.Light.Enabled = bool.Parse(light.GetAttribute("enabled"));
				scene.Light.Level = Convert.ToInt32(light.GetAttribute("level"));
			}
			XmlElement temperature = node != null ? node["temperature"] : null;
			if (temperature != null)
			{
				scene.Temperature.Enabled = bool.Parse(temperature.GetAttribute("enabled"));
				scene.Temperature.SetPoint = Convert.ToInt32(temperature.GetAttribute("setpoint"));
			}
		}

		private static XmlElement Add(XmlElement parent, string name, object value)
		{
			XmlElement e = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
			// An empty value makes an element with no text that can take attributes or children.
			// Add(wakeup, "id", 5) writes <id>5</id>, and Add(node, "media", "") writes <media />.
			if (value.ToString() != "")
			{
				e.InnerText = value.ToString();
			}
			return e;
		}
	}
}
