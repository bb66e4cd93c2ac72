/*
 * Acts as the client-side agent for an announcements driver. It tells the host which control
 * panels it offers, builds them on request, and wraps each announcement, room and navigator
 * operation as a named driver command. Each command method builds a DriverCommand, sends it with
 * DataToDriverEx, and reads the XML reply: a success element means the change was accepted, and a
 * fail element carries the controller's message. After an accepted change it raises
 * AnnouncementListChanged when the set of announcements changed, or AnnouncementChanged when one
 * announcement's contents changed, so the controls built by CreateControl can refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using Quasario.Client;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace prirador
{
    public class Agent : global::Quasario.Common.Driver.AgentBase
    {
        /// <summary>
        /// Byte ceilings shared with the forms. NavigatorForm compares MAX_IMAGE_BYTES with the
        /// total size of the announcement images already on the controller plus the size of the
        /// file being added.
        /// </summary>
        public const int MAX_AUDIO_BYTES = 10000000;
        public const int MAX_IMAGE_BYTES = 10000000;

        /// <summary>
        /// Passes fixed identifying strings to AgentBase and sets up nothing else.
        /// </summary>
        public Agent()
            : base("118", "Announcements", "prirador")
        {
        }

        #region Events and Delegates

        // event for when the selected announcement has changed
        internal event AnnouncementSelectionChangedHandler AnnouncementSelectionChanged;
        // event for when the announcement entry has changed
        internal event AnnouncementChangedHandler AnnouncementChanged;
        // event for when the list of announcements have changed
        internal event AnnouncementListChangedHandler AnnouncementListChanged;

        #endregion // Events and Delegates

        #region OnDataFromDriver

        /// <summary>
        /// Nothing is done with data the driver sends on its own. Each command below reads its
        /// reply from the return value of DataToDriverEx instead.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
        }

        /// <summary>
        /// Other classes in the assembly use this method to raise AnnouncementSelectionChanged,
        /// because C# only lets an event be invoked inside the class that declares it. The null
        /// check covers the case where no handler is attached, since invoking a null delegate would
        /// throw.
        /// </summary>
        internal void FireSelectedAnnouncementChanged(Announcement announcement)
        {
            if (AnnouncementSelectionChanged != null)
                AnnouncementSelectionChanged(announcement);
        }

        #endregion // OnDataFromDriver

        #region Overridden AgentBase Functions and Properties

        public override string SmallImage
        {
            get { return @"devices_sm\c4.gif"; }
        }

        public override string LargeImage
        {
            get { return @"devices_lg\c4.gif"; }
        }

        /// <summary>
        /// Keep this in step with CreateControl. The four types answered true here are exactly the
        /// four for which CreateControl returns a control. Every other type, including Overview and
        /// Applet, gets false here and null there.
        /// </summary>
        public override bool HasControl(DriverControlType controlType)
        {
            switch (controlType)
            {
                case DriverControlType.EventsDirectory:
                case DriverControlType.Commands:
                case DriverControlType.PropertyView:
                case DriverControlType.DeviceSetup:                    
                    return true;
                case DriverControlType.Overview:
                case DriverControlType.Applet:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each control receives this agent so it can call the command methods and subscribe to the
        /// announcement events. Unsupported types fall through to the null return.
        /// </summary>
        public override Control CreateControl(DriverControlType controlType)
        {
            switch (controlType)
            {
                case DriverControlType.DeviceSetup:                    
                    return new NavigationControl(this);
                case DriverControlType.PropertyView:
                    return new ViewControl(this);
                case DriverControlType.Commands:
                    return new CommandsControl(this);
                case DriverControlType.EventsDirectory:
                    return new EventsControl(this);
                case DriverControlType.Overview:
                case DriverControlType.Applet:
                default:
                    break;
            }
            return null;
        }

        #endregion // Overridden AgentBase Functions and Properties

        #region Commands

        /// <summary>
        /// Returns an empty list rather than null when the controller sends nothing. The XPath
        /// matches announcement elements under an announcements element at any depth, and
        /// Announcement.FromXml fills each one in document order. A reply that is not well-formed
        /// XML makes LoadXml throw, and that exception is not caught here.
        /// </summary>
        internal List<Announcement> GetAnnouncements()
        {
            DriverCommand command   = new DriverCommand("get_announcements");
            string xml              = DataToDriverEx(command.Data);
            List<Announcement> announcements = new List<Announcement>();
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);

                foreach (XmlNode node in doc.SelectNodes("//announcements/announcement"))
                {
                    Announcement announcement = new Announcement();
                    announcement.FromXml(node);
                    announcements.Add(announcement);
                }
            }
            return announcements;
        }

        /// <summary>
        /// Returns null when there is no reply, and also when the reply holds no announcement
        /// element carrying an id attribute. Only the first announcement element found is read.
        /// </summary>
        internal Announcement GetAnnouncement(int id)
        {
            DriverCommand command = new DriverCommand("get_announcement");
            command.AddStaticParameter("id", id);
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//announcement");
                if (node != null && node.Attributes["id"] != null)
                {
                    Announcement announcement = new Announcement();
                    announcement.FromXml(node);
                    return announcement;
                }
            }
            return null;
        }

        /// <summary>
        /// On success, returns the new announcement's identifier parsed from the success element's
        /// text; a success element with text 7 returns 7. Otherwise it returns 0 and sets error to
        /// one of three values: the fail element's text, an empty string when neither element is
        /// present, or a fixed no-response message when the reply is empty. A success text that is
        /// not a number makes Convert.ToInt32 throw.
        /// </summary>
        internal int AddAnnouncement(Announcement announcement, out string error)
        {
            DriverCommand command = new DriverCommand("add_announcement");
            command.AddStaticParameter("announcement", "XML", announcement.ToXml());
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    // Listeners run synchronously here, before the caller receives the new
                    // identifier.
                    if (AnnouncementListChanged != null)
                        AnnouncementListChanged();

                    error = "";
                    return Convert.ToInt32(node.InnerText);
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return 0;
        }

        /// <summary>
        /// Handles the reply the same way as AddAnnouncement but returns a flag. On success it
        /// raises AnnouncementChanged with the caller's own object, not one read back from the
        /// controller, so listeners see exactly the values that were sent.
        /// </summary>
        internal bool ModifyAnnouncement(Announcement announcement, out string error)
        {
            DriverCommand command = new DriverCommand("modify_announcement");
            command.AddStaticParameter("announcement", "XML", announcement.ToXml());
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    if (AnnouncementChanged != null)
                        AnnouncementChanged(announcement);

                    error = "";
                    return true;
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return false;            
        }

        /// <summary>
        /// Removal changes the set of announcements, so this method raises AnnouncementListChanged
        /// instead of AnnouncementChanged.
        /// </summary>
        internal bool RemoveAnnouncement(int id, out string error)
        {
            DriverCommand command = new DriverCommand("remove_announcement");
            command.AddStaticParameter("id", id);
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    if (AnnouncementListChanged != null)
                        AnnouncementListChanged();

                    error = "";
                    return true;
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return false;
        }

        /// <summary>
        /// Uses DataToDriver instead of DataToDriverEx, so no reply is read, no error is reported
        /// and no event is raised.
        /// </summary>
        internal void ExecuteAnnouncement(int id)
        {
            DriverCommand command = new DriverCommand("execute_announcement");
            command.AddStaticParameter("id", id);
            DataToDriver(command.Data);
        }

        /// <summary>
        /// Identifies the announcement to the controller only by its ID and sends the room as XML.
        /// The announcement object itself is not modified here, but it is still passed to
        /// AnnouncementChanged on success.
        /// </summary>
        internal bool AddRoom(Announcement announcement, AnnouncementRoom room, out string error)
        {
            DriverCommand command = new DriverCommand("add_room");
            command.AddStaticParameter("id", announcement.ID);
            command.AddStaticParameter("room", "XML", room.ToXml());
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    if (AnnouncementChanged != null)
                        AnnouncementChanged(announcement);

                    error = "";
                    return true;
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return false;
        }

        /// <summary>
        /// Differs from AddRoom only in the command name; the announcement ID and the room XML are
        /// sent the same way.
        /// </summary>
        internal bool ModifyRoom(Announcement announcement, AnnouncementRoom room, out string error)
        {
            DriverCommand command = new DriverCommand("modify_room");
            command.AddStaticParameter("id", announcement.ID);
            command.AddStaticParameter("room", "XML", room.ToXml());
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    if (AnnouncementChanged != null)
                        AnnouncementChanged(announcement);

                    error = "";
                    return true;
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return false;
        }

        /// <summary>
        /// Sends the room as an identifier rather than as XML. Like the other room and navigator
        /// commands, success raises AnnouncementChanged rather than AnnouncementListChanged,
        /// because the set of announcements is unchanged.
        /// </summary>
        internal bool RemoveRoom(Announcement announcement, int roomId, out string error)
        {
            DriverCommand command = new DriverCommand("remove_room");
            command.AddStaticParameter("id", announcement.ID);
            command.AddStaticParameter("room_id", roomId);
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    if (AnnouncementChanged != null)
                        AnnouncementChanged(announcement);

                    error = "";
                    return true;
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return false;
        }

        /// <summary>
        /// Mirrors AddRoom for navigators, sending the announcement ID plus the navigator
        /// serialized by ToXml.
        /// </summary>
        internal bool AddNavigator(Announcement announcement, AnnouncementNavigator navigator, out string error)
        {
            DriverCommand command = new DriverCommand("add_navigator");
            command.AddStaticParameter("id", announcement.ID);
            command.AddStaticParameter("navigator", "XML", navigator.ToXml());
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    if (AnnouncementChanged != null)
                        AnnouncementChanged(announcement);

                    error = "";
                    return true;
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return false;            
        }

        /// <summary>
        /// Mirrors RemoveRoom, passing the navigator's identifier under navigator_id.
        /// </summary>
        internal bool RemoveNavigator(Announcement announcement, int navigatorId, out string error)
        {
            DriverCommand command = new DriverCommand("remove_navigator");
            command.AddStaticParameter("id", announcement.ID);
            command.AddStaticParameter("navigator_id", navigatorId);
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//success");
                if (node != null)
                {
                    if (AnnouncementChanged != null)
                        AnnouncementChanged(announcement);

                    error = "";
                    return true;
                }
                else
                {
                    node = doc.SelectSingleNode("//fail");
                    error = (node != null) ? node.InnerText : "";
                }
            }
            else
            {
                error = "The controller did not respond.";
            }
            return false;
        }

        #endregion // Commands
    }

    public delegate void RemoveRoomHandler(int roomID);
    public delegate void VolumeChangedHandler();

    /// <summary>
    /// Signatures of the three events declared on Agent. The list-changed form carries no argument,
    /// so a listener that needs the new list has to fetch it again, for example through
    /// GetAnnouncements.
    /// </summary>
    internal delegate void AnnouncementSelectionChangedHandler(Announcement announcement);
    internal delegate void AnnouncementChangedHandler(Announcement announcement);
    internal delegate void AnnouncementListChangedHandler();

}
