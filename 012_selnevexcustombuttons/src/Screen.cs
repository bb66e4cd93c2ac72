/*
 * Holds one screen's name, room and a set of named buttons, and turns them into and out of a small
 * XML fragment. ToXml writes roomid as an attribute and id and name as child elements, which is
 * the same layout FromXml reads back. Buttons are keyed by their Title, so a later button with the
 * same title replaces an earlier one.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Quasario.Client;

namespace selnevex_custombuttons
{
	public class Screen
	{
		public int ID;
		public int RoomID;
		public string Name;
		public Hashtable Buttons;
		
		public Screen ()
		{
			Buttons = new Hashtable ();
		}
		
		public override string ToString()
		{
			// Room 0 stands for the All Rooms entry and needs no room lookup.
			if (RoomID == 0)
				return string.Format ("All Rooms - {0}", Name);
			SystemItem room = C4System.Instance.ItemManager.ItemFromID (RoomID);
			return string.Format ("{0} - {1}", (room != null ? room.Name : "Unknown"), Name);
		}
		
		public void AddButton (int index, string name)
		{
			Button button = new Button ();
			// The ID is built from the room, the screen and the index, so RoomID and ID must be
			// set before this is called; for room 5, screen 2, index 3 it gives 5000 + 200 + 6 =
			// 5206.
			button.ID = (RoomID * 1000) + (ID * 100) + (index * 2);
			button.Title = string.Format ("button{0}", index);
			button.Name = name;
			Buttons [button.Title] = button;
		}
		
		public void FromXml (XmlNode node)
		{
			// A null node leaves ID, RoomID and Name unchanged but still empties the buttons; a
			// node without id, name or roomid throws when its InnerText is read.
			Buttons.Clear ();
			if (node != null)
			{
				ID = Convert.ToInt32 (node ["id"].InnerText);
				RoomID = Convert.ToInt32 (node.Attributes ["roomid"].InnerText);
				Name = node ["name"].InnerText;
				XmlNodeList buttons = node.SelectNodes ("./buttons/button");
				foreach (XmlNode buttonNode in buttons)
				{
					Button button = new Button ();
					button.ID = Convert.ToInt32 (buttonNode ["id"].InnerText);
					button.Name = buttonNode ["name"].InnerText;
					button.Title = buttonNode ["title"].InnerText;
					Buttons [button.Title] = button;
				}
			}
		}
		
		public string ToXml ()
		{
			StringWriter sw = new StringWriter ();
			XmlTextWriter writer = new XmlTextWriter (sw);
			writer.WriteStartElement ("screen");
			writer.WriteAttributeString ("roomid", RoomID.ToString ());
			writer.WriteElementString ("id", ID.ToString ());
			writer.WriteElementString ("name", Name);
			writer.WriteStartElement ("buttons");
			// Hashtable enumeration order is unspecified, so buttons may come out in any order.
			foreach (Button b in Buttons.Values)
			{
				writer.WriteStartElement ("button");
				writer.WriteElementString ("id", b.ID.ToString ());
				writer.WriteElementString ("name", b.Name);
				writer.WriteElementString ("title", b.Title);
				writer.WriteEndElement ();
			}
			writer.WriteEndElement ();
			writer.WriteEndElement ();
			writer.Close ();
			return sw.ToString ();
		}

		public class Button
		{
			public int ID;
			public string Name;
			public string Title;
		}
	}
}
