/*
 * Holds one announcement's settings and converts them to and from XML: a video part (image, text,
 * delay, timeout, display and variable IDs, OK-button flag), an audio part (file and delay), and
 * lists of rooms and navigators. FromXml clears both lists and reads the id and name. It then
 * reads the optional video and audio children, falling back to defaults when either is missing.
 * Last, it builds one room or navigator per child node through their own FromXml. ToXml writes the
 * same shape back, so its output can be fed to FromXml again. The lists are exposed directly, so
 * callers share and can change them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace prirador
{
    public class Announcement
    {
        private int m_id;
        /// <summary>
        /// Has no setter; only the name constructor or FromXml can change it.
        /// </summary>
        private string m_name = "";
        private string m_imageFile = "";
        private string m_displayText = "";
        private string m_variableName = "";
        private int m_displayID;
        private int m_variableID;
        /// <summary>
        /// Defaults to true, the same default FromXml applies when the OKButton attribute or the
        /// whole video element is absent.
        /// </summary>
        private bool m_okButton = true;
        private int m_videoDelay;
        private int m_displayTimeout;
        private List<AnnouncementNavigator> m_navigators = new List<AnnouncementNavigator>();
        private string m_audioFile = "";
        private int m_audioDelay;
        private List<AnnouncementRoom> m_rooms = new List<AnnouncementRoom>();

        public Announcement()
        {
        }

        public Announcement(string name)
        {
            m_name = name;
        }

        #region Properties

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public string ImageFile
        {
            get { return m_imageFile; }
            set { m_imageFile = value; }
        }

        public string DisplayText
        {
            get { return m_displayText; }
            set { m_displayText = value; }
        }

        public string VariableName
        {
            get { return m_variableName; }
            set { m_variableName = value; }
        }

        public int DisplayDeviceID
        {
            get { return m_displayID; }
            set { m_displayID = value; }
        }

        public int DisplayVariableID
        {
            get { return m_variableID; }
            set { m_variableID = value; }
        }

        public bool OKButton
        {
            get { return m_okButton; }
            set { m_okButton = value; }
        }

        public int VideoDelay
        {
            get { return m_videoDelay; }
            set { m_videoDelay = value; }
        }

        public int DisplayTimeout
        {
            get { return m_displayTimeout; }
            set { m_displayTimeout = value; }
        }
        #endregion

        #region Navigation Methods
        /// <summary>
        /// Returns the live list, so items added through it skip AddNavigator's duplicate check.
        /// </summary>
        public List<AnnouncementNavigator> Navigators
        {
            get { return m_navigators; }
        }

        /// <summary>
        /// Linear scan that returns the first navigator with a matching ID, or null if none
        /// matches.
        /// </summary>
        public AnnouncementNavigator GetNavigator(int id)
        {
            foreach (AnnouncementNavigator nav in m_navigators)
            {
                if (nav.ID == id)
                    return nav;
            }
            return null;
        }

        /// <summary>
        /// Duplicates are judged by the navigator type's equality, not by ID, so repeated IDs can
        /// still occur; lookups and removal then act on the first match.
        /// </summary>
        public void AddNavigator(AnnouncementNavigator navigator)
        {
            if (m_navigators.Contains(navigator))
                return;
            m_navigators.Add(navigator);
        }

        public void RemoveNavigator(int id)
        {
            foreach (AnnouncementNavigator nav in m_navigators)
            {
                if (nav.ID == id)
                {
                    // The immediate return is required: removing from a List while a foreach is
                    // enumerating it makes the next MoveNext throw InvalidOperationException. Only
                    // the first match is removed, and an unknown ID does nothing.
                    m_navigators.Remove(nav);
                    return;
                }
            }
        }
        #endregion

        public string AudioFile
        {
            get { return m_audioFile; }
            set { m_audioFile = value; }
        }

        public int AudioDelay
        {
            get { return m_audioDelay; }
            set { m_audioDelay = value; }
        }

        #region Room Methods
        /// <summary>
        /// Live list, shared with callers the same way as Navigators.
        /// </summary>
        public List<AnnouncementRoom> Rooms
        {
            get { return m_rooms; }
        }

        public AnnouncementRoom GetRoom(int id)
        {
            foreach (AnnouncementRoom room in m_rooms)
            {
                if (room.ID == id)
                    return room;
            }
            return null;
        }

        /// <summary>
        /// Same equality-based duplicate rule as AddNavigator.
        /// </summary>
        public void AddRoom(AnnouncementRoom room)
        {
            if (m_rooms.Contains(room))
                return;
            m_rooms.Add(room);
        }

        public void RemoveRoom(int id)
        {
            foreach (AnnouncementRoom room in m_rooms)
            {
                if (room.ID == id)
                {
                    // Returning right after Remove avoids continuing an enumeration of a modified
                    // list.
                    m_rooms.Remove(room);
                    return;
                }
            }
        }
        #endregion

        #region Xml Methods
        /// <summary>
        /// Expects an element with id and name attributes; a missing attribute throws
        /// NullReferenceException on .Value, and a non-numeric id throws FormatException.
        /// </summary>
        public void FromXml(XmlNode node)
        {
            // Clearing first makes a reload replace the children rather than append to them. If
            // parsing then fails, the lists stay empty and the fields are partly updated.
            m_rooms.Clear();
            m_navigators.Clear();

            m_id = Convert.ToInt32(node.Attributes["id"].Value);
            m_name = node.Attributes["name"].Value;
            XmlNode videoNode = node.SelectSingleNode("video");
            if (null != videoNode)
            {
                // Inside video, file, text, delay and timeout are required; the four optional
                // values are reset next so a previous load cannot leak through.
                m_imageFile = videoNode.Attributes["file"].Value;
                m_displayText = videoNode.Attributes["text"].Value;
                m_videoDelay = Convert.ToInt32(videoNode.Attributes["delay"].Value);
                m_displayTimeout = Convert.ToInt32(videoNode.Attributes["timeout"].Value);
                m_displayID = 0;
                m_variableID = 0;
                m_variableName = "";
                m_okButton = true;
                // Convert.ToBoolean accepts "True" or "False" in any case, which matches the
                // bool.ToString output ToXml writes.
                if (null != videoNode.Attributes["OKButton"])
                    m_okButton = Convert.ToBoolean(videoNode.Attributes["OKButton"].Value);
                if (null != videoNode.Attributes["displayID"])
                    m_displayID = Convert.ToInt32(videoNode.Attributes["displayID"].Value);
                if (null != videoNode.Attributes["variableID"])
                    m_variableID = Convert.ToInt32(videoNode.Attributes["variableID"].Value);
                if (null != videoNode.Attributes["variableName"])
                    m_variableName = videoNode.Attributes["variableName"].Value;
            }
            else
            {
                // With no video element, every video field returns to the same defaults as the
                // field initializers.
                m_imageFile = "";
                m_displayText = "";
                m_videoDelay = 0;
                m_displayTimeout = 0;
                m_displayID = 0;
                m_variableID = 0;
                m_variableName = "";
                m_okButton = true;
            }

            XmlNode audioNode = node.SelectSingleNode("audio");
            if (null != audioNode)
            {
                // When audio is present, both file and delay must be given.
                m_audioFile = audioNode.Attributes["file"].Value;
                m_audioDelay = Convert.ToInt32(audioNode.Attributes["delay"].Value);
            }
            else
            {
                m_audioFile = "";
                m_audioDelay = 0;
            }

            // Rooms must be nested under a rooms element. Document order is kept, and each room
            // parses its own node.
            foreach(XmlNode roomNode in node.SelectNodes("rooms/room"))
            {
                AnnouncementRoom room = new AnnouncementRoom();
                room.FromXml(roomNode);
                m_rooms.Add(room);
            }

            foreach (XmlNode navNode in node.SelectNodes("navigators/navigator"))
            {
                AnnouncementNavigator nav = new AnnouncementNavigator();
                nav.FromXml(navNode);
                m_navigators.Add(nav);
            }
        }

        public string ToXml()
        {
            // A fresh document is built on each call, so nothing is cached between calls.
            XmlDocument doc = new XmlDocument();
            XmlElement elemAnnouncement = doc.CreateElement("announcement");
            doc.AppendChild(elemAnnouncement);

            elemAnnouncement.SetAttribute("id", m_id.ToString());
            elemAnnouncement.SetAttribute("name", m_name);

            XmlElement elemVideo = doc.CreateElement("video");
            elemVideo.SetAttribute("file", m_imageFile);
            elemVideo.SetAttribute("text", m_displayText);
            elemVideo.SetAttribute("delay", m_videoDelay.ToString());
            elemVideo.SetAttribute("timeout", m_displayTimeout.ToString());
            // Optional values are always written, so reading this output back restores every field
            // rather than the defaults.
            elemVideo.SetAttribute("displayID", m_displayID.ToString());
            elemVideo.SetAttribute("variableID", m_variableID.ToString());
            elemVideo.SetAttribute("variableName", m_variableName);
            elemVideo.SetAttribute("OKButton", m_okButton.ToString());
            elemAnnouncement.AppendChild(elemVideo);

            XmlElement elemAudio = doc.CreateElement("audio");
            elemAudio.SetAttribute("file", m_audioFile);
            elemAudio.SetAttribute("delay", m_audioDelay.ToString());
            elemAnnouncement.AppendChild(elemAudio);

            XmlElement elemRooms = doc.CreateElement("rooms");
            StringBuilder xmlRooms = new StringBuilder();
            foreach (AnnouncementRoom room in m_rooms)
            {
                // Each child's XML string is joined with CRLF. For example, one room gives "<room
                // .../>\r\n", and an empty list leaves an empty rooms element.
                xmlRooms.Append(room.ToXml() + "\r\n");
            }
            // Setting InnerXml parses the joined text, so a child that returns malformed XML makes
            // this throw XmlException.
            elemRooms.InnerXml = xmlRooms.ToString();
            elemAnnouncement.AppendChild(elemRooms);

            XmlElement elemNavigators = doc.CreateElement("navigators");
            StringBuilder xmlNavigators = new StringBuilder();
            foreach (AnnouncementNavigator nav in m_navigators)
            {
                xmlNavigators.Append(nav.ToXml() + "\r\n");
            }
            elemNavigators.InnerXml = xmlNavigators.ToString();
            elemAnnouncement.AppendChild(elemNavigators);

            // The result is the announcement element alone, with no XML declaration, since none
            // was added to the document.
            return doc.OuterXml;
        }
        #endregion
    }
}
