/*
 * Builds a tree of code items from controller XML. The internal FromXml(node) is the entry point
 * for a root item: it leaves the root's own fields at their defaults and reads the children under
 * codeitem/subitems. The private overload fills each child from its id, device, type, display and
 * cmdcond elements, then recurses into its own subitems. Every item in the tree carries the event
 * source and event ID given to the root, and each child points back to its parent.
 */
using Quasario.Designer.Interfaces;
using System;
using System.Collections;
using System.Xml;
namespace Quasario.Client
{
    public class CodeItem
    {

        /// <summary>
        /// The ID starts at 0 and stays 0 for a root, since only the private FromXml or SetID
        /// change it.
        /// </summary>
        internal CodeItem(int eventSource, int eventID)
        {
            this.m_id = 0;
            this.m_eventSource = eventSource;
            this.m_eventID = eventID;
        }

        internal void FromXml(XmlNode node)
        {

            // A node without codeitem, or a codeitem without subitems, leaves the item with no
            // children. Children are appended, so a second call adds a second copy of them.
            XmlNode codeItemNode = node["codeitem"];
            if (codeItemNode != null)
            {
                XmlNode subItemsNode = codeItemNode["subitems"];
                if (subItemsNode != null)
                {
                    foreach (XmlNode childNode in subItemsNode.ChildNodes)
                    {
                        CodeItem item = new CodeItem(m_eventSource, m_eventID);
                        item.FromXml(this, childNode);

                        CodeItems.Add(item);
                    }
                }
            }
        }

        private void FromXml(CodeItem parent, XmlNode node)
        {
            this.m_parent = parent;

            // Each element is optional, and a missing one leaves its field at the default. Present
            // id, device and type text must be an integer, otherwise Convert.ToInt32 throws and
            // parsing stops.
            XmlNode idNode = node["id"];
            if (idNode != null)
            {
                m_id = Convert.ToInt32(idNode.InnerText);

            }

            XmlNode deviceNode = node["device"];
            if (deviceNode != null)
            {
                m_deviceID = Convert.ToInt32(deviceNode.InnerText);
            }

            XmlNode typeNode = node["type"];
            if (typeNode != null)
            {
                m_type = (CodeItemType)Convert.ToInt32(typeNode.InnerText);
            }

            XmlNode displayNode = node["display"];
            if (displayNode != null)
            {
                m_description = displayNode.InnerText;
            }

            XmlNode commandNode = node["cmdcond"];
            if (commandNode != null)
            {
                // InnerXml keeps the markup inside cmdcond rather than only its text.
                m_xmlData = commandNode.InnerXml;
            }

            XmlNode subItemsNode = node["subitems"];
            if (subItemsNode != null)
            {
                foreach (XmlNode childNode in subItemsNode.ChildNodes)
                {
                    CodeItem item = new CodeItem(m_eventSource, m_eventID);
                    item.FromXml(this, childNode);
                    CodeItems.Add(item);
                }
            }
        }

        internal void SetID(int id)
        {
            m_id = id;
        }

        /// <summary>
        /// Sets only this item's parent link; neither parent's CodeItems list is changed.
        /// </summary>
        public void SetParent(CodeItem parent)
        {
            m_parent = parent;
        }

        public CodeItem Parent
        {
            get
            {
                return this.m_parent;
            }
        }

        public int EventSource
        {
            get
            {
                return this.m_eventSource;
            }
        }

        public int EventID
        {
            get
            {
                return this.m_eventID;
            }
        }

        public int ID
        {
            get
            {
                return this.m_id;
            }
        }

        public CodeItemType Type
        {
            get
            {
                return this.m_type;
            }
        }

        public int DeviceID
        {
            get
            {
                return this.m_deviceID;
            }
        }

        public string Description
        {
            get
            {
                return this.m_description;
            }
        }
        public string XmlData
        {
            get
            {
                return this.m_xmlData;
            }
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove entries change this item's children
        /// directly.
        /// </summary>
        public ArrayList CodeItems
        {
            get
            {
                return (this.m_codeItems);
            }
        }

        internal int m_eventSource;
        internal int m_eventID;
        internal int m_id;
        internal Quasario.Designer.Interfaces.CodeItemType m_type;
        internal int m_deviceID;
        internal string m_description;
        internal string m_xmlData;

        private ArrayList m_codeItems = new ArrayList();
        private CodeItem m_parent = null;

        internal bool Moving = false;
    }
}
