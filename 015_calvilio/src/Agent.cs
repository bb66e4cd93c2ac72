using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using System.IO;

namespace calvilio
{
    /// <summary>
    /// All three delegates take no arguments, so a listener learns only which kind of change came
    /// in and must query the agent again, for example through GetAllDevices or BuildGroupList, to
    /// see the new data.
    /// </summary>
    public delegate void GroupChanged();
    public delegate void DeviceChanged();
    public delegate void DeviceRemoved();

    public class Agent : Quasario.Common.Driver.AgentBase
    {

        /// <summary>
        /// Raised from OnDataFromDriver after a group was added, removed or changed; the device
        /// cache is left alone on this path.
        /// </summary>
        public event GroupChanged OnGroupChanged;
        public event DeviceChanged OnDeviceChanged;
        public event DeviceRemoved OnDeviceRemoved;

        /// <summary>
        /// Filled only by BuildGroupList when called with first set to true, holding the groupId
        /// and name of the first group put into the list; otherwise both keep their earlier values.
        /// </summary>
        public int m_CurrSceneIDFirstSelect;
        public string m_CurrSceneNameFirstSelect;
        // cache device list for data calls
        ArrayList m_allDevices = null;

        /// <summary>
        /// Kept from the last View request in CreateControl so UpdateGroupData can reach the form;
        /// it stays null until a View control is created.
        /// </summary>
        ViewControl m_viewControl;

        public Agent()
            : base("122", "Intercom", "calvilio")
        {
        }

        // override for OnDataFromDriver
        public override void OnDataFromDriver(String xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the incoming text are not
            // fetched while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            // Look at the head node to determine what action to take:
            bool groupChanged = false;
            bool deviceDataChanged = false;
            bool deviceRemoved = false;

            // The leading // searches the whole document, so the tag may sit at any depth, and one
            // message can set several flags at once, e.g. a DeviceAdded and a GroupChanged element
            // together raise both events.
            XmlNode node = xmlDoc.SelectSingleNode("//DeviceAdded");
            if (node != null)
                deviceDataChanged = true;
            node = xmlDoc.SelectSingleNode("//DeviceStateChanged");
            if (node != null)
                deviceDataChanged = true;
            node = xmlDoc.SelectSingleNode("//DeviceChanged");
            if (node != null)
                deviceDataChanged = true;

            node = xmlDoc.SelectSingleNode("//DeviceRemoved");
            if (node != null)
                deviceRemoved = true;

            node = xmlDoc.SelectSingleNode("//GroupAdded");
            if (node != null)
                groupChanged = true;
            node = xmlDoc.SelectSingleNode("//GroupRemoved");
            if (node != null)
                groupChanged = true;
            node = xmlDoc.SelectSingleNode("//GroupChanged");
            if (node != null)
                groupChanged = true;

            // Device events are raised before the group event. Clearing the cache inside the
            // handler check means GetAllDevices, when called from the handler, will ask the driver
            // again.
            if (deviceDataChanged && OnDeviceChanged != null)
            {
                m_allDevices = null;
                OnDeviceChanged();
            }
            if (deviceRemoved && OnDeviceRemoved != null)
            {
                m_allDevices = null;
                OnDeviceRemoved();
            }
            if (groupChanged && OnGroupChanged != null)
                OnGroupChanged(); 
        }

        public override String SmallImage
        {
            get
            {
                return "devices_sm\\c4.gif";
            }
        }

        public override String LargeImage
        {
            get
            {
                return "devices_sm\\c4.gif";
            }
        }

        // Indicates if an agent has a certain control type
        public override bool HasControl(DriverControlType controlType)
        {
            bool result;
            // Only Navigation, View, Commands and Events answer true; every other control type,
            // including ones CreateControl can build, reports false here.
            switch (controlType)
            {
                case DriverControlType.Navigation:
                    result = true;
                    break;
                case DriverControlType.View:
                    result = true;
                    break;
                case DriverControlType.Commands:
                    result = true;
                    break;
                case DriverControlType.Events:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        // Create the control for the requested control type
        public override System.Windows.Forms.Control CreateControl(DriverControlType controlType)
        {
            System.Windows.Forms.Control control;
            switch (controlType)
            {
                case DriverControlType.Navigation:
                    control = new NavigationControl(this);
                    break;
                case DriverControlType.View:
                    // Returns straight away instead of breaking, so the new view replaces any
                    // earlier one stored for UpdateGroupData.
                    m_viewControl = new ViewControl(this);
                    return m_viewControl;
                case DriverControlType.Commands:
                    control = new CommandsControl(this);
                    break;
                case DriverControlType.Events:
                    control = new EventsControl(this);
                    break;
                // Action is Commands in the shared DriverControlType, answered above.
                //case DriverControlType.Action:
                //    control = new ConditionalsControl(this, CodeItemType.Action);
                //    break;
                case DriverControlType.Condition:
                    // The same ConditionalsControl class serves both conditions and loops; the
                    // CodeItemType argument selects which kind of code item it edits.
                    control = new ConditionalsControl(this, CodeItemType.Condition);
                    break;
                case DriverControlType.Loops:
                    control = new ConditionalsControl(this, CodeItemType.While);
                    break;
                default:
                    control = null;
                    break;
            }
            return control;
        }


        /// retrieve all groups associated with intercom agent
        private string GetGroupList()
        {
            // The reply text is returned unparsed; BuildGroupList expects it to contain a groups
            // element whose children each hold name, groupId and an optional devices list.
            DriverCommand command = new DriverCommand(0, "getGroupList", "");
            string result = this.DataToDriverEx(command.Data);

            return result;
        }

        public bool SendPopupTimeout(int timeout)
        {
            DriverCommand command = new DriverCommand(0, "setPopupTimeout", "");
            command.AddStaticParameter("timeout", "INT", timeout.ToString());
            string result = this.DataToDriverEx(command.Data);
            // Success means the reply equals exactly "<success />"; any other text, including an
            // empty reply, gives false.
            return (result == "<success />");
        }

        /// retrieve all devices associated with intercom agent
        private string GetDeviceList()
        {
            DriverCommand command = new DriverCommand(0, "getDeviceList", "");
            string result = this.DataToDriverEx(command.Data);

            return result;
        }

        /// <summary>
        /// Every setting is sent as text taken from the IntercomDevice fields; excludeFromNav is
        /// declared INT but is written with the field's own ToString.
        /// </summary>
        public bool SendDeviceSettings(IntercomDevice icd)
        {

            DriverCommand command = new DriverCommand(0, "setDeviceState", "");
            command.AddStaticParameter("idDevice", "INT", icd.m_idDevice.ToString());
            command.AddStaticParameter("answerSetting", "INT", icd.m_answerSetting.ToString());
            command.AddStaticParameter("privacySetting", "INT", icd.m_privacySetting.ToString());
            command.AddStaticParameter("ringSetting", "INT", icd.m_ringSetting.ToString());
            command.AddStaticParameter("micVol", "INT", icd.m_micVol.ToString());
            command.AddStaticParameter("speakerVol", "INT", icd.m_speakerVol.ToString());
            command.AddStaticParameter("excludeFromNav", "INT", icd.m_excludeFromNav.ToString());
            string result = this.DataToDriverEx(command.Data);

            return (result == "<success />");
        }

        public bool SendGroupState(IntercomGroup icg)
        {
            DriverCommand command = new DriverCommand(0, "setGroupState", "");
            command.AddStaticParameter("name", "STRING", icg.Text);
            command.AddStaticParameter("groupId", "INT", icg.groupId.ToString());
            // When the group has no device ids, or the list is null, the xml parameter is left out
            // entirely. For devices 3 and 7 the parameter carries devices with two idDevice
            // children, 3 and 7.
            if ((icg.devices != null) && (icg.devices.Count > 0))
            {
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlAttributes = new XmlTextWriter(writer);
                xmlAttributes.WriteStartElement("devices");
                foreach (int i in icg.devices)
                {
                    xmlAttributes.WriteElementString("idDevice", i.ToString());
                }
                xmlAttributes.WriteEndElement();
                command.AddStaticParameter("xml", "XML", writer.ToString());
            }
            string result = this.DataToDriverEx(command.Data);

            return (result == "<success />");
        }

        // build the list of groups associated with intercom agent
        // fills in the passed-in listbox control
        public void BuildGroupList(ListView listItemGroups, bool first)
        {
            // matchFound marks that the next group added should become the selected one; it is
            // cleared after the first group, so only one item is selected and the FirstSelect
            // fields are written once.
            bool matchFound = first;
            Cursor.Current = Cursors.WaitCursor;
            // The list is emptied before the driver is asked, so an empty reply leaves the
            // ListView empty.
            listItemGroups.Items.Clear();

            string result = GetGroupList();
            if ((result != null) && (result != ""))
            {
                XmlDocument xmlResult = new XmlDocument();
                xmlResult.XmlResolver = null;
                xmlResult.LoadXml(result);

                XmlNode firstNode = xmlResult.SelectSingleNode("//groups");
                // Every child of the first groups element is treated as one group; a missing
                // groups element makes firstNode null and the loop throws.
                foreach (XmlNode node in firstNode)
                {
                    XmlNode nameNode = node.SelectSingleNode("name");
                    XmlNode groupIdNode = node.SelectSingleNode("groupId");
                    XmlNode deviceIdNode = node.SelectSingleNode("devices");
                    ArrayList stuff = null;
                    // A group with no devices element, or an empty one, keeps stuff as null rather
                    // than an empty list, matching the null check in SendGroupState.
                    if (deviceIdNode != null && deviceIdNode.HasChildNodes)
                    {
                        stuff = new ArrayList();
                        XmlNodeList idNodes = deviceIdNode.ChildNodes;
                        foreach (XmlNode idNode in idNodes)
                        {
                            // Each child's text must be a whole number; text such as "abc" throws
                            // a FormatException and stops the whole build.
                            int foobar = Convert.ToInt32(idNode.InnerText);
                            stuff.Add(foobar);

                        }
                    }
                    IntercomGroup icg = new IntercomGroup(nameNode.InnerText, Convert.ToInt32(groupIdNode.InnerText), stuff);
                    if ((nameNode != null) && (groupIdNode != null))
                    {
                        ListViewItem item = new ListViewItem(icg.Text);
                        item.Tag = icg;
                        listItemGroups.Items.Add(item);
                        if (matchFound)
                        {
                            // Since the list was cleared above, index 0 is the first group added
                            // in this call.
                            listItemGroups.Items[0].Selected = true;
                            m_CurrSceneIDFirstSelect = icg.groupId;
                            m_CurrSceneNameFirstSelect = icg.Text;
                            matchFound = false;
                        }
                    }
                }
            }
            Cursor.Current = Cursors.Default;
        }


        /// if no first selection to be made, treatment same as intializer
        public void BuildGroupList(ListView m_list)
        {
            // Passing false leaves every item unselected and the FirstSelect fields untouched.
            BuildGroupList(m_list, false);
        }

        public int GetPopupTimeout()
        {
            int time = 0;
            Cursor.Current = Cursors.WaitCursor;
            DriverCommand command = new DriverCommand(0, "getPopupTimeout", "");
            string result = this.DataToDriverEx(command.Data);
            // A non-empty reply must be a document whose root element is timeout, because the path
            // has no leading slashes and is matched from the document node; a reply of timeout
            // holding 30 yields 30.
            if (result != "")
            {
                XmlDocument xmlResult = new XmlDocument();
                xmlResult.XmlResolver = null;
                xmlResult.LoadXml(result);

                XmlNode node = xmlResult.SelectSingleNode("timeout");
                time = Convert.ToInt32(node.InnerText);
            }
            Cursor.Current = Cursors.Default;

            return time;
        }


        /// convenience method for array building
        public ArrayList GetAllDevices()
        {
            // The first call, or the first one after OnDataFromDriver cleared the cache, builds a
            // new list; later calls return that same instance until it is cleared again.
            bool gotData = true;
            if (m_allDevices == null)
            {
                m_allDevices = new ArrayList();
                gotData = false;
            }

            if (gotData)
            {   // using cached device list
                return m_allDevices;
            }
            // Building into a fresh ArrayList means lists handed out before the cache was cleared
            // are not emptied or refilled.
            BuildDeviceList(m_allDevices);
            return m_allDevices;
        }

        private void BuildDeviceList(ArrayList listItemDevices)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The caller's list is emptied first, so an empty reply from the driver leaves it
            // empty.
            listItemDevices.Clear();

            string result = GetDeviceList();
            if (result != "")
            {
                XmlDocument xmlResult = new XmlDocument();
                xmlResult.XmlResolver = null;
                xmlResult.LoadXml(result);

                XmlNode firstNode = xmlResult.SelectSingleNode("//devices");
                foreach (XmlNode node in firstNode)
                {
                    XmlNode answerDataNode = node.SelectSingleNode("answerSetting");
                    XmlNode privacyDataNode = node.SelectSingleNode("privacySetting");
                    XmlNode ringDataNode = node.SelectSingleNode("ringSetting");
                    XmlNode currStateNode = node.SelectSingleNode("currentState");
                    XmlNode idDeviceNode = node.SelectSingleNode("idDevice");
                    XmlNode micNode = node.SelectSingleNode("micVol");
                    XmlNode speakeNode = node.SelectSingleNode("speakerVol");
                    XmlNode exclNavNode = node.SelectSingleNode("excludeFromNav");

                    // Every device entry must carry all eight child elements; any missing one
                    // gives a null node and an exception when its text is read.
                    int dev_id = Convert.ToInt32(idDeviceNode.InnerText);
                    Device controllerDevice = C4System.Instance.ItemManager.DeviceFromID(dev_id);
                    // Entries whose id the controller's item manager does not return as a Device
                    // are skipped, so the list can be shorter than the driver's reply.
                    if (controllerDevice != null)
                    {
                        IntercomDevice icd = new IntercomDevice(
                            Convert.ToInt32(answerDataNode.InnerText),
                            Convert.ToInt32(privacyDataNode.InnerText),
                            Convert.ToInt32(ringDataNode.InnerText), 
                            Convert.ToInt32(currStateNode.InnerText), 
                            dev_id, 
                            controllerDevice.Name, controllerDevice.Room.ToString(), Convert.ToInt32(micNode.InnerText), Convert.ToInt32(speakeNode.InnerText),
                            Convert.ToBoolean(exclNavNode.InnerText));

                        listItemDevices.Add(icd);
                    }
                }
            }
            Cursor.Current = Cursors.Default;
        }


        // UI methods
        public bool DeleteGroup(string groupId)
        {
            DriverCommand deleteCommand = new DriverCommand(0, "deleteGroup", "");
            deleteCommand.AddStaticParameter("groupId", "INT", groupId);
            string result = this.DataToDriverEx(deleteCommand.Data);
            // Unlike the Send methods, any reply except exactly "<fail />" counts as success, so
            // an empty reply returns true.
            return (result != "<fail />");
        }
        public bool AddGroup(string groupName)
        {
            DriverCommand addCommand = new DriverCommand(0, "addGroup", "");
            addCommand.AddStaticParameter("name", "STRING", groupName);
            string result = this.DataToDriverEx(addCommand.Data);
            // Uses the same rule as DeleteGroup: only the exact text "<fail />" returns false.
            return (result != "<fail />");
        }

        public void UpdateGroupData(IntercomGroup iGroup)
        {
            // Nothing happens when no View control has been created yet.
            if (m_viewControl != null)
            {
                if (m_viewControl.IsDirty())
                {
                    // The save prompt appears only when the form reports unsaved edits; answering
                    // No skips SaveState, and the form is loaded with the new group anyway.
                    if (DialogResult.Yes == MessageBox.Show(m_viewControl, "Group has been modified.  Do you wish to save the current changes?", "Save Group State", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        m_viewControl.SaveState();
                    }
                }
                // GetAllDevices may return the cached list here, so the form sees device data from
                // the last driver query unless a device event cleared the cache.
                m_viewControl.UpdateGroupFormData(GetAllDevices(), iGroup);
            }
        }
    }
}
