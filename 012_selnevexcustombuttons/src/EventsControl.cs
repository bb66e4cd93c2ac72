/*
 * Turns a custom-button selection into an event id and readable description for EventItemChanged
 * subscribers, or sends id 0 with empty text when the screen or button is missing.
 */
using Quasario.Designer.Interfaces;

namespace selnevex_custombuttons
{
	public class EventsControl : CodeItemControl, IEventControl
	{
		public EventsControl(Agent agent) : base(agent) { }

		public event EventItemChangedEventHandler EventItemChanged;

		protected override void SelectedButtonChanged( Screen screen, Screen.Button button, bool pressed )
		{
			if( EventItemChanged != null )
			{
				if( screen != null && button != null )
				{
					int id = button.ID;
					// The release event uses the button ID plus one, so button 4 reports 4 when
					// pressed and 5 when released.
					if( !pressed )
						id += 1;
						
					string eventStr = "any room";
					// A room ID of zero or less, or an unknown room, keeps "any room".
					if( screen.RoomID > 0 )
					{
						Quasario.Client.SystemItem room = Quasario.Client.C4System.Instance.ItemManager.ItemFromID( screen.RoomID );
						if( room != null )
							eventStr = room.Name;
					}
					string name = string.Format( "When custom button '{0}' on screen '{1}' in {2} is {3}", button.Name, screen.Name, eventStr, (pressed ? "pressed" : "released") );
					
					EventItemChanged(id, name);
				}
				else
				{
					EventItemChanged(0, "");
				}
			}
		}
	}
}
