/*
 * Wraps a driver command channel for screens of custom buttons and builds the designer panels that
 * use it. Queries send a DriverCommand through DataToDriverEx and parse each "screen" element of
 * the XML reply into a Screen. Add, edit and remove send a command through DataToDriver and then
 * raise the matching event so open panels can refresh. The navigation panel reports room choices
 * through SelectedRoom, which the agent rebroadcasts as SelectedRoomChanged, and a room deleted
 * from the system has its screens removed through the same path.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Client;
using System.Xml;

namespace selnevex_custombuttons
{
	public class Agent: Quasario.Common.Driver.AgentBase
	{

		internal event RoomChangedEventHandler			SelectedRoomChanged;
		internal event ScreenAddedEventHandler			ScreenAdded;
		internal event ScreenRemovedEventHandler		ScreenRemoved;
		internal event ScreenEditedEventHandler			ScreenEdited;

		public Agent()
			: base ("111", "Custom Buttons", "selnevex_custombuttons")
		{
			// Hooked once per agent, so deleting a room sends one REMOVE_SCREEN for each screen
			// the driver still lists for that room.
			C4System.Instance.ItemRemoved += new ItemRemovedEventHandler(OnItemRemoved);
		}

		private void OnItemRemoved(SystemItem item)
		{
			if(item is Room)
			{
				// Asks the driver for this room's screens, and each removal below also raises
				// ScreenRemoved; a screen whose RoomID differs from the deleted room is skipped.
				ArrayList screenList = GetRoomScreens(item.ID);

				foreach(Screen screen in screenList)
				{
					if(screen.RoomID == item.ID)
						RemoveScreen(screen);
				}
			}
		}

		public override void OnDataFromDriver(string xml)
		{
		}

		public override String SmallImage
		{
			get { return @"devices_sm\c4.gif"; }
		}

		public override String LargeImage
		{
			get { return @"devices_sm\c4.gif"; }
		}

		//utility functions

		internal void SelectedRoom(int roomID)
		{
			// Raised with the value as given; the navigation panel sends -1 for no selection and 0
			// for its "All Rooms" row.
			if(SelectedRoomChanged != null)
				SelectedRoomChanged(roomID);
		}

		public SortedList GetAllScreens()
		{
			// Keys are room IDs and each value is an ArrayList of that room's screens in reply
			// order; e.g. screens with RoomID 3, 0, 3 give keys 0 and 3, with key 3 holding two
			// screens. A null or empty reply gives an empty list, while malformed XML makes
			// LoadXml throw.
			SortedList screenList = new SortedList();

			Quasario.Common.Driver.DriverCommand cmd = new Quasario.Common.Driver.DriverCommand("GET_ALL_SCREENS");

			string data = DataToDriverEx(cmd.Data);

			if(data != null && data != "")
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.LoadXml(data);

				XmlNodeList nodeList = xDoc.SelectNodes("//screen");

				foreach(XmlNode node in nodeList)
				{
					Screen screen = new Screen();
					screen.FromXml(node);

					ArrayList sceneList = screenList[screen.RoomID] as ArrayList;

					if(sceneList == null)
					{
						sceneList = new ArrayList();
						screenList[screen.RoomID] = sceneList;
					}

					sceneList.Add(screen);
				}
			}

			return screenList;
		}

		/// <summary>
		/// Parses like GetAllScreens but returns a flat list, filtered by the driver through the
		/// ROOM_ID parameter.
		/// </summary>
		public ArrayList GetRoomScreens(int roomID)
		{
			ArrayList screenList = new ArrayList();

			Quasario.Common.Driver.DriverCommand cmd = new Quasario.Common.Driver.DriverCommand("GET_ROOM_SCREENS");
			cmd.AddStaticParameter("ROOM_ID", "INTEGER", roomID.ToString());

			string data = DataToDriverEx(cmd.Data);

			if(data != null && data != "")
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.LoadXml(data);

				XmlNodeList nodeList = xDoc.SelectNodes("//screen");

				foreach(XmlNode node in nodeList)
				{
					Screen screen = new Screen();
					screen.FromXml(node);

					screenList.Add(screen);
				}
			}

			return screenList;
		}

		public void AddScreen(Screen screen)
		{
			Quasario.Common.Driver.DriverCommand cmd = new Quasario.Common.Driver.DriverCommand("ADD_SCREEN");
			cmd.AddStaticParameter("SCREEN_XML", "XML", screen.ToXml());

			// The event below fires only after this call returns, so if it throws no listener
			// hears of the change.
			DataToDriver(cmd.Data);

			if(ScreenAdded != null)
				ScreenAdded(screen);
		}

		public void EditScreen(Screen screen)
		{
			Quasario.Common.Driver.DriverCommand cmd = new Quasario.Common.Driver.DriverCommand("EDIT_SCREEN");
			cmd.AddStaticParameter("SCREEN_XML", "XML", screen.ToXml());

			DataToDriver(cmd.Data);

			if(ScreenEdited != null)
				ScreenEdited(screen);
		}

		public void RemoveScreen(Screen screen)
		{
			Quasario.Common.Driver.DriverCommand cmd = new Quasario.Common.Driver.DriverCommand("REMOVE_SCREEN");
			// The driver identifies a screen by room and screen ID together, and listeners receive
			// the same pair.
			cmd.AddStaticParameter("ROOM_ID", "INTEGER", screen.RoomID.ToString());
			cmd.AddStaticParameter("SCREEN_ID", "INTEGER", screen.ID.ToString());

			DataToDriver(cmd.Data);

			if(ScreenRemoved != null)
				ScreenRemoved(screen.RoomID, screen.ID);
		}

		public override bool HasControl(DriverControlType controlType)
		{
			// Must stay in step with CreateControl, which builds a panel only for these four types
			// and returns null otherwise.
			bool hasControl = false;

			switch (controlType)
			{
				case DriverControlType.NAVIGATION:
					hasControl = true;
					break;
				case DriverControlType.VIEW:
					hasControl = true;
					break;
				case DriverControlType.EVENTS:
					hasControl = true;
					break;

				case DriverControlType.COMMANDS:
					hasControl = true;
					break;

				default:
					hasControl = false;
					break;
			}

			return hasControl;
		}

		public override Control CreateControl(DriverControlType controlType)
		{
			Control cntrl = null;

			switch (controlType)
			{
				case DriverControlType.NAVIGATION:
					cntrl = new NavigationControl(this);
					break;

				case DriverControlType.VIEW:
					cntrl = new ViewControl(this);
					break;

				case DriverControlType.EVENTS:
					cntrl = new EventsControl(this);
					break;

				case DriverControlType.COMMANDS:
					cntrl = new CommandsControl(this);
					break;

				default:
					cntrl = null;
					break;
			}

			return cntrl;
		}
	}
}
