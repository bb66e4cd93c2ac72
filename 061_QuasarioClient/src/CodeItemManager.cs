/*
 * Forwards edits to the code items of a device event (add, move, remove) and event execution to
 * the controller of the C4System singleton, and turns the controller's codeitems XML into a
 * CodeItem tree. The constructor subscribes to controller notifications, and UnregisterEvents must
 * be called to detach, because the subscription keeps the manager reachable from the controller.
 * The edit methods change no local objects. OnControllerNotification parses the parameter XML of
 * added, removed and moved notifications and raises them again through C4System's Fire methods.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
	public class CodeItemManager
	{
		internal CodeItemManager()
		{
            C4System.Controller.ControllerNotification += new ControllerNotificationEventHandler(OnControllerNotification);
		}

        internal void UnregisterEvents()
        {
            // Removal works with a new delegate because delegates compare equal when their target
            // and method match; calling this twice, or before subscribing, does nothing.
            C4System.Controller.ControllerNotification -= new ControllerNotificationEventHandler(OnControllerNotification);
        }

        private C4System C4System
        {
            get { return C4System.Instance; }
        }

		/// <summary>
		/// Returns null when the reply can't be made into a document or its root element is not
		/// codeitems; otherwise the root node is handed to CodeItem.FromXml for the given system
		/// item and event.
		/// </summary>
		public CodeItem GetCodeItems(SystemItem item, int eventID)
		{
			try
			{
				CodeItem codeItem = null;

				string strCodeItems = C4System.Controller.GetCodeItems(item.ID, eventID);

				XmlDocument doc = XmlConvert.CreateDocument(strCodeItems);
				if (doc != null)
				{
					XmlNode node = doc["codeitems"];
					if (node != null)
					{
                        codeItem = new CodeItem(item.ID, eventID);
						codeItem.FromXml(node);
					}
				}

				return codeItem;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// A null before is sent as ID 0; parent must not be null, since its event source, event ID
        /// and ID place the new item.
        /// </summary>
        public void AddCodeItem(CodeItem parent, CodeItem before, CodeItemType type, int deviceID, string description, string xmlData)
        {
            int codeItemIDBefore = 0;
            if (before != null)
            {
                codeItemIDBefore = before.ID;
            }

            C4System.Controller.AddCodeItem(parent.EventSource, parent.EventID, parent.ID, codeItemIDBefore, type, deviceID, description, xmlData);
        }

		/// <summary>
		/// The event is taken from item, not parent; a null before becomes 0, as in AddCodeItem.
		/// </summary>
		public void MoveCodeItem(CodeItem item, CodeItem parent, CodeItem before)
		{
			int codeItemIDBefore = 0;
			if (before != null)
			{
				codeItemIDBefore = before.ID;
			}

            C4System.Controller.MoveCodeItem(item.EventSource, item.EventID, item.ID, parent.ID, codeItemIDBefore);
		}

		public void RemoveCodeItem(CodeItem item)
		{
            C4System.Controller.RemoveCodeItem(item.EventSource, item.EventID, item.ID);
		}

		public void ExecuteEvent(int deviceID, int eventID)
		{
            C4System.Controller.ExecuteEvent(deviceID, eventID);
		}

		/// <summary>
		/// Names other than the three below are ignored. Each param is found by XPath anywhere in
		/// the document, so its nesting level doesn't matter.
		/// </summary>
		private void OnControllerNotification(string name, string xml)
		{
			if (name == "OnCodeItemAdded")
			{
				XmlDocument doc = XmlConvert.CreateDocument(xml);
				if (doc != null)
				{
					int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddevice']"));
					int eventID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idevent']"));

					int parentID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idparent']"));
					int beforeID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idbefore']"));

					// The item's m_deviceID takes iddevcmdcond, not iddevice; iddevice goes only
					// to the constructor and to FireCodeItemAdded.
					CodeItem codeItem = new CodeItem(deviceID, eventID);
					codeItem.m_id = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idcodeitem']"));
					codeItem.m_type = (CodeItemType)XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'type']"));
					codeItem.m_deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddevcmdcond']"));
                    codeItem.m_description = XmlConvert.ToText(doc.SelectSingleNode("//param[@name = 'displayname']"));
                    codeItem.m_xmlData = XmlConvert.ToText(doc.SelectSingleNode("//param[@name = 'commandconditional']"));

					this.C4System.FireCodeItemAdded(deviceID, eventID, parentID, beforeID, codeItem);
				}
			}
			else if (name == "OnCodeItemRemoved")
			{
				XmlDocument doc = XmlConvert.CreateDocument(xml);
				if (doc != null)
				{
					int codeItemID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idcodeitem']"));

					int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddevice']"));
					int eventID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idevent']"));

					// The moved case below has no such check, so it forwards whatever values were
					// read, -1 included.
					if ((codeItemID != -1) && (deviceID != -1) && (eventID != -1))
					{
						this.C4System.FireCodeItemRemoved(deviceID, eventID, codeItemID);
					}
				}
			}
			else if (name == "OnCodeItemMoved")
			{
				XmlDocument doc = XmlConvert.CreateDocument(xml);
				if (doc != null)
				{
					int codeItemID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idcodeitem']"));

					int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddevice']"));
					int eventID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idevent']"));

					int parentID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idnewparent']"));
					int beforeID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idbefore']"));

					this.C4System.FireCodeItemMoved(deviceID, eventID, parentID, beforeID, codeItemID);
				}
			}
		}
	}
}
