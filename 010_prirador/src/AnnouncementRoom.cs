/*
 * Pairs a Room with an announcement volume level and round-trips both through a single room
 * element with id and volume attributes. FromXml looks the room up by id. Name and ID fall back to
 * an empty string and 0 when no room is set, but ToXml needs a room.
 */
using System;
using Quasario.Client;
using System.Xml;

namespace prirador
{
	/// <summary>
	/// Summary description for AnnouncementRoom.
	/// </summary>
	public class AnnouncementRoom
	{
		private Room m_room;
		private int	 m_volumeLevel;

		public AnnouncementRoom()
		{
			m_room = null;
			m_volumeLevel = 0;
		}

		public AnnouncementRoom(Room room, int volume)
		{
			m_room			= room;
			m_volumeLevel	= volume;
		}

		public override string ToString()
		{
			return Name;
		}

		public int RoomVolume
		{
			get
			{
				return m_volumeLevel;
			}
			set
			{
				m_volumeLevel = value;
			}
		}

		public int ID
		{
			get
			{
				if (m_room == null)
					return 0;

				return m_room.ID;
			}
		}

		public string Name
		{
			get
			{
				if (m_room == null)
					return "";

				return m_room.Name;
			}
		}

		public Room Room
		{
			get
			{
				return m_room;
			}
		}

		public void FromXml(XmlNode node)
		{
			int id				= Convert.ToInt32(node.Attributes["id"].Value);
			m_room				= C4System.Instance.ItemManager.RoomFromID(id);
			// A missing or non-numeric volume attribute throws here, after m_room has already been
			// replaced.
			m_volumeLevel		= Convert.ToInt32(node.Attributes["volume"].Value);
		}

		public string ToXml()
		{
			XmlDocument xmlDoc			= new XmlDocument();

			XmlElement xmlRoom			= xmlDoc.CreateElement("room");
			xmlDoc.AppendChild(xmlRoom);
			xmlRoom.SetAttribute("id", m_room.ID.ToString());
			xmlRoom.SetAttribute("volume", m_volumeLevel.ToString());

			return xmlDoc.OuterXml; 
		}
	}
}
