using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Client;

using Quasario.Common;
using Quasario.Common.Driver;

namespace selnevex_custombuttons
{
    public class CommandsControl : CodeItemControl, ICodeItemControl
    {
        public event CodeItemChangedEventHandler CodeItemChanged;

        // constructor - you must pass in the agent
        public CommandsControl(Agent agent) : base(agent)
        { }

        protected override void SelectedButtonChanged(Screen screen, Screen.Button button, bool pressed)
        {
            // only do things if we have someone to call
            if (CodeItemChanged != null && screen != null && button != null)
            {
                // get a description of the room we're in
                string sRoom = "all rooms";

                // A RoomID of zero or less, or one that matches no item, leaves the text as "all
                // rooms".
                if (screen.RoomID > 0)
                {
                    SystemItem room = C4System.Instance.ItemManager.ItemFromID(screen.RoomID);
                    if (room != null)
                        sRoom = room.Name;
                }

                //Stuff that's needed to find out what the custom buttons do
                string command = pressed ? "PRESS_BUTTON" : "RELEASE_BUTTON";
                // For example, releasing 'Dim' on screen 'Main' with no room reads "Release the
                // custom button 'Dim' on screen 'Main' in all rooms".
                string displayName = string.Format("{0} the custom button '{1}' on screen '{2}' in {3}", pressed ? "Press" : "Release", button.Name, screen.Name, sRoom);
                DriverCommand dc = new DriverCommand(button.ID, command, "");
                dc.OwnerId   = button.ID;
                dc.OwnerType = "agent";
                // The button ID is both the command's owner and its INTEGER parameter "ID".
                dc.AddStaticParameter("ID", "INTEGER", button.ID.ToString());

                // Listeners receive the command's Data, not the DriverCommand object.
                CodeItemChanged(CodeItemType.Command, displayName, dc.Data);
            }
        }
    }
}
