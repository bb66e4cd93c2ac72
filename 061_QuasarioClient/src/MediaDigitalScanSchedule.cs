/*
 * Holds the settings for scheduled digital media scans (when they run, which devices and file
 * extensions they cover, and flags for server lookup, tag sync and stale-media removal) and
 * round-trips them through a small XML document. FromXml starts from a default instance and
 * overrides only the scalar elements that are present. Whenever the document parses, it clears the
 * device and extension lists and refills them from the document. ToXmlString writes every field
 * under an "xml" root, using integer codes for the enums and minutes for the time of day, which is
 * the same encoding FromXml reads back.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Data.SQLite;
using Quasario;
using System.Xml;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using log4net;
using log4net.Appender;

namespace Quasario.Client
{
	public class MediaDigitalScanSchedule
	{
		/// <summary>
		/// Each day is a distinct bit, so a set of days is stored as their bitwise OR; Monday and
		/// Friday give 2 | 32 = 34, which is the integer written to days_of_week.
		/// </summary>
		public enum Days
		{
			None = 0,
			Sunday = 1,
			Monday = 2,
			Tuesday = 4,
			Wednesday = 8,
			Thursday = 16,
			Friday = 32,
			Saturday = 64,
		};

		public enum ScheduleMode
		{
			Never,
			EveryXDays,
			SpecificDaysOfWeek
		}

		public ScheduleMode Mode { get { return m_mode; } set { m_mode = value; } }
		/// <summary>
		/// How many days between scans if using schedule mode EveryXDays
		/// </summary>
		public int Frequency { get { return m_frequency; } set { m_frequency = value; } }
		public Days DaysOfWeek { get { return m_daysOfWeek; } set { m_daysOfWeek = value; } }
		public TimeSpan TimeOfDay { get { return m_timeOfDay; } set { m_timeOfDay = value; } }
		public List<int> DeviceIds { get { return m_deviceIds; } set { m_deviceIds = value; } }
		public List<string> AudioExtensions { get { return m_audioExts; } set { m_audioExts = value; } }
		public List<string> VideoExtensions { get { return m_videoExts; } set { m_videoExts = value; } }
		public bool UseMediaLookup { get { return m_useMediaLookup; } set { m_useMediaLookup = value; } }
		public bool RemoveStaleMedia { get { return m_removeStaleMedia; } set { m_removeStaleMedia = value; } }
		/// <summary>
		/// Fetches ID3 and similar media tags from media locations and syncs them with our media database
		/// </summary>
		public bool SyncFromTags { get { return m_syncFromTags; } set { m_syncFromTags = value; } }

		private ScheduleMode m_mode = ScheduleMode.Never;
		private int m_frequency = 1;
		private Days m_daysOfWeek = Days.None;
		/// <summary>
		/// The default of 3:00 is serialized as 180 minutes.
		/// </summary>
		private TimeSpan m_timeOfDay = new TimeSpan(3, 0, 0);
		private List<int> m_deviceIds = new List<int>();
		/// <summary>
		/// These defaults survive only when the XML cannot be parsed, because FromXml clears both
		/// lists whenever a document is produced.
		/// </summary>
		private List<string> m_audioExts = new List<string>(new string[] { ".mp3", ".flac", ".m4a" });
		private List<string> m_videoExts = new List<string>((new string[] { "VIDEO_TS.IFO", ".iso", ".avi", ".wmv", ".mpg", ".mp4", ".mov", ".divx" }));
		private bool m_useMediaLookup = true;
		private bool m_removeStaleMedia = true;
		private bool m_syncFromTags = true;

		public static MediaDigitalScanSchedule FromXml(string xml)
		{
			MediaDigitalScanSchedule settings = new MediaDigitalScanSchedule();
			// When no document is produced, the freshly constructed defaults are returned
			// unchanged.
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode node;
				node = doc.SelectSingleNode(@"/xml/mode");
				if (node != null)
				{
					// The integer is cast without a range check, so any number is accepted as a
					// mode, and text that is not numeric makes Convert.ToInt32 throw.
					settings.Mode = (ScheduleMode)Convert.ToInt32(node.InnerText);
				}
				node = doc.SelectSingleNode(@"/xml/frequency");
				if (node != null)
				{
					settings.Frequency = Convert.ToInt32(node.InnerText);
				}
				node = doc.SelectSingleNode(@"/xml/days_of_week");
				if (node != null)
				{
					settings.DaysOfWeek = (Days)Convert.ToInt32(node.InnerText);
				}
				node = doc.SelectSingleNode(@"/xml/time_of_day");
				if (node != null)
				{
					// The stored value counts minutes since midnight: 180 becomes TimeSpan(0, 180,
					// 0), which is 3:00.
					settings.TimeOfDay = new TimeSpan(0, Convert.ToInt32(node.InnerText), 0);
				}
				XmlNodeList nodes = doc.SelectNodes("/xml/device_ids/id");
				// The list is cleared even if no id elements exist, so a document without
				// device_ids yields an empty list rather than the defaults.
				settings.DeviceIds.Clear();
				foreach (XmlNode id in nodes)
				{
					settings.DeviceIds.Add(Convert.ToInt32(id.InnerText));
				}
				nodes = doc.SelectNodes("/xml/audio_extensions/ext");
				settings.AudioExtensions.Clear();
				foreach (XmlNode ext in nodes)
				{
					settings.AudioExtensions.Add(ext.InnerText);
				}
				nodes = doc.SelectNodes("/xml/video_extensions/ext");
				settings.VideoExtensions.Clear();
				foreach (XmlNode ext in nodes)
				{
					settings.VideoExtensions.Add(ext.InnerText);
				}
				node = doc.SelectSingleNode("/xml/do_server_lookup");
				if (node != null)
				{
					// Convert.ToBoolean accepts "True" and "False" in any case, which matches the
					// bool.ToString output written by ToXmlString.
					settings.UseMediaLookup = Convert.ToBoolean(node.InnerText);
				}
				node = doc.SelectSingleNode("/xml/sync_items");
				if (node != null)
				{
					settings.SyncFromTags = Convert.ToBoolean(node.InnerText);
				}
				node = doc.SelectSingleNode("/xml/kill_orphans");
				if (node != null)
				{
					settings.RemoveStaleMedia = Convert.ToBoolean(node.InnerText);
				}
			}
			return settings;
		}

		public string ToXmlString()
		{
			StringWriter sr = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(sr);
			w.WriteStartElement("xml");
			w.WriteElementString("mode", ((int)m_mode).ToString());
			w.WriteElementString("frequency", m_frequency.ToString());
			w.WriteElementString("days_of_week", ((int)m_daysOfWeek).ToString());
			// TotalMinutes is rounded to a whole number, so any seconds in TimeOfDay are lost in
			// the round trip.
			w.WriteElementString("time_of_day", Convert.ToInt32(m_timeOfDay.TotalMinutes).ToString());
			w.WriteStartElement("device_ids");
			foreach(int id in m_deviceIds)
			{
				w.WriteElementString("id", id.ToString());
			}
			w.WriteEndElement();
			w.WriteStartElement("audio_extensions");
			foreach (string ext in m_audioExts)
			{
				w.WriteElementString("ext", ext);
			}
			w.WriteEndElement();
			w.WriteStartElement("video_extensions");
			foreach (string ext in m_videoExts)
			{
				w.WriteElementString("ext", ext);
			}
			w.WriteEndElement();
			w.WriteElementString("do_server_lookup", m_useMediaLookup.ToString());
			w.WriteElementString("sync_items", m_syncFromTags.ToString());
			w.WriteElementString("kill_orphans", m_removeStaleMedia.ToString());
			w.WriteEndElement();
			return sr.ToString();
		}
	}
}
