/*
 * Keeps the intercom driver's state for one device and moves it between the driver and the editing
 * views. OnPropertySet parses the XML of the DriverDeviceInfo, IntercomGroups and PopupTimeout
 * properties into a list of IntercomDevice, a list of IntercomGroup and a timeout. It then raises
 * OnDeviceChanged or OnGroupChanged so subscribers can re-read through the getters. Going the
 * other way, SendDeviceSettings and SendPopupTimeout wrap XML under a "c4" root and execute it on
 * the binding, while SendGroupList and SendGroupState put an IntercomGroups property change on the
 * WizardQueue. SendGroupList needs OnParentSet to have run first, because it reads m_project.
 */
using System;
using System.Collections;
using System.Xml;
using Quasario;
using Quasario.Agent;
using Quasario.Client;
using Quasario.Service;
using Quasario.Common;
using Quasario.Common.Agent;
using Quasario.Scripting;
using Quasario.Designer.Common;
using Quasario.IR;

namespace calvilio
{
  /// <summary>
  /// Raised when the IntercomGroups property is parsed and when UpdateGroupData is called.
  /// </summary>
  public delegate void GroupChanged();
  public delegate void OnFistDefaultSelection(bool IsFirstTime);

	public class Agent : WizardAgent
	{
    /// <summary>
    /// Written into every group element that SendGroupState builds, whatever version the group
    /// object itself carries.
    /// </summary>
    private const int      CONTROL_CURRENT_GROUP_VERSION   = 1;

		/// <summary>
		/// Constructor
		/// </summary>
    public Agent() : base()
		{ }

    /// <summary>
    /// Both DriverDeviceInfo and PopupTimeout updates raise OnDeviceChanged, on whatever thread
    /// calls OnPropertySet, so handlers must marshal to the UI thread themselves.
    /// </summary>
    public event DeviceChanged OnDeviceChanged;
    public event DeviceRemoved OnDeviceRemoved;
    public event GroupChanged  OnGroupChanged;

    /// <summary>
    /// Set only by OnParentSet, and only when a parent exists; SendGroupList dereferences it.
    /// </summary>
    public Quasario.Client.Project m_project;

    public override void OnParentSet()
    {
      base.OnParentSet ();

      if (base.Parent != null)
      {
        // Finds the parent's device by ID and keeps its project for later lookups.
        m_project = C4System.Instance.ItemManager.DeviceFromID(base.Parent.ID).Project;
      }
    }

    /// <summary>
    /// Replaced as a whole on each DriverDeviceInfo update and null until the first one arrives.
    /// </summary>
    ArrayList m_listDevs;
    ArrayList m_intercomGroups;
    /// <summary>
    /// Stays 0 until a PopupTimeout property is received.
    /// </summary>
    int m_popupTimeout;

    public int GetPopupTimeout()
    {
      return this.m_popupTimeout;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, or null before any device info has arrived.
    /// </summary>
    public ArrayList GetAllDevices()
    {
      return this.m_listDevs;
    }

    public ArrayList GetAllGroups()
    {
      return this.m_intercomGroups;
    }


    /// <summary>
    /// Every case parses prop.Value as XML. Malformed XML makes LoadXml throw, a missing attribute
    /// throws NullReferenceException, and a non-numeric or non-boolean value makes Convert throw
    /// FormatException.
    /// </summary>
    public override void OnPropertySet(Property prop, string oldValue)
    {
      XmlDocument doc = new XmlDocument();
      // With no resolver, LoadXml does not fetch external resources that the XML refers to.
      doc.XmlResolver = null;

      switch (prop.Name)
      {
        case "DriverDeviceInfo":
        {
          // The new list is filled completely before it replaces m_listDevs, so readers see either
          // the old list or the finished new one.
          ArrayList driverDeviceInfo = new ArrayList();

          doc.LoadXml(prop.Value);

          XmlElement driverRoot = doc.DocumentElement;
          XmlNodeList driverItems = driverRoot.ChildNodes;

          // Every child of the root must be an element, because the foreach casts each child node
          // to XmlElement.
          foreach (System.Xml.XmlElement element1 in driverItems)
          {
            switch (element1.Name)
            {
              case "Intercom":
              {
                IntercomDevice myDIT = new IntercomDevice();

                // For example, <Intercom id="12" room="Kitchen" device="Panel" autoanswer="true"
                // manualanswer="false"/> becomes device 12, labelled "Kitchen" / "Panel", with
                // auto answer on and manual answer off.
                myDIT.m_idDevice = Convert.ToInt32(element1.Attributes["id"].Value);
                myDIT.m_strRoom = element1.Attributes["room"].Value;
                myDIT.m_strDevice = element1.Attributes["device"].Value;
                myDIT.m_allowAutoAnswer = Convert.ToBoolean(element1.Attributes["autoanswer"].Value);
                myDIT.m_allowManualAnswer = Convert.ToBoolean(element1.Attributes["manualanswer"].Value);

                driverDeviceInfo.Add(myDIT);
                break;
              }
              default:
                break;
            }
          }

          m_listDevs = driverDeviceInfo;
          // m_listDevs was just assigned, so the event fires whenever anyone is subscribed.
          if ((OnDeviceChanged != null) && (m_listDevs != null))
          {
            OnDeviceChanged();
          }
         
          break;
        }
        case "IntercomGroups":
        {
          doc.LoadXml(prop.Value);

          XmlElement driverRoot = doc.DocumentElement;
          XmlNodeList driverItems = driverRoot.ChildNodes;

          ArrayList intercomGroups = new ArrayList();

          foreach (System.Xml.XmlElement element1 in driverItems)
          {
            switch (element1.Name)
            {
              case "IntercomGroup":
              {
                // Version, name and duplex mode come from attributes; for example,
                // fullduplex="false" makes a half-duplex group.
                IntercomGroup newGroup = new IntercomGroup(Convert.ToInt32(element1.Attributes["version"].Value), 
                                                           element1.Attributes["name"].Value, 
                                                           Convert.ToBoolean(element1.Attributes["fullduplex"].Value));
                // A fresh device list is created only for groups that have child nodes.
                if (element1.ChildNodes.Count > 0)
                {
                  newGroup.devices = new System.Collections.ArrayList();
                }

                foreach (System.Xml.XmlElement element2 in element1.ChildNodes)
                {
                  if (element2.Name == "Device")
                  {
                    // Ids are stored as boxed ints; for example, <Device id="5"/><Device id="9"/>
                    // gives devices [5, 9], the form UpdateGroupFormData reads back.
                    newGroup.devices.Add(Convert.ToInt32(element2.Attributes["id"].Value));
                  }
                }

                intercomGroups.Add(newGroup);

                break;
              }
            }
          }

          // The whole group list is replaced, so group objects taken from the earlier list no
          // longer belong to it.
          m_intercomGroups = intercomGroups;
          if ((OnGroupChanged != null) && (m_intercomGroups != null))
          {
            OnGroupChanged();
          }
          break;
        }
        case "PopupTimeout":
        {
          // OnDeviceChanged is raised here because the device view reloads the popup timeout in
          // the same refresh as the device rows.
          m_popupTimeout = Convert.ToInt32(prop.Value);
          if (OnDeviceChanged != null)
          {
            OnDeviceChanged();
          }
          break;
        }
        default:
          break;
      }
    }

    public void DriverRemoved(int nodeId)
    {
    }

    public override void OnInit()
    {
	  }

    public override void OnBind(ArrayList list)
    {
		}

    public System.Collections.ArrayList GetGroupList()
    {
      return m_intercomGroups;
    }

    /// <summary>
    /// Returns false without sending anything when there is no proxy binding or the agent is
    /// pending deletion; the device view uses that result to report a failed save. Non-element
    /// entries in state are skipped.
    /// </summary>
    public bool SendDeviceSettings(System.Collections.ArrayList state)
    {
      // send the list of nodes to our driver
      // driver needs to accept a command with and ArrayList of nodes, need to parse the list of nodes,
      // generate each 'Set' command and then execute the individual commands on the driver
      if (HasNoProxyBinding() || IsPendingDelete())
        return false;

      // The change is addressed by the ID of Parent.TypedParent.
      ControlAgentChange myChange = new ControlAgentChange(Parent.TypedParent.ID);
      XmlElement elemRoot = myChange.Xml.CreateElement("c4");
      XmlNode rootNode = myChange.Xml.AppendChild(elemRoot);
      foreach (XmlNode node in state)
      {
        XmlElement element = node as XmlElement;
        if (element == null)
          continue;
        // Each node belongs to another XmlDocument, so it must be imported (deep copied) before it
        // can be appended; appending a foreign node directly throws.
        XmlNode node1 = rootNode.AppendChild(myChange.Xml.ImportNode(node, true));
      }
      myChange.ExecuteOn(this.Binding);
      return true;
    }

    /// <summary>
    /// For a timeout of 30, the driver receives &lt;c4&gt;&lt;SetPopupTimeout
    /// value="30"/&gt;&lt;/c4&gt;.
    /// </summary>
    public bool SendPopupTimeout(int timeout)
    {
      if (HasNoProxyBinding() || IsPendingDelete())
        return false;

      ControlAgentChange myChange = new ControlAgentChange(Parent.TypedParent.ID);

      // The element is built in a scratch document and imported into the change's document further
      // down.
      XmlDocument doc = new XmlDocument();

      XmlElement element;
      XmlAttribute valueNode;

      // get the pertinent the settings
      element = doc.CreateElement("SetPopupTimeout");

      valueNode = doc.CreateAttribute("value");
      valueNode.Value = Convert.ToString(timeout);
      element.Attributes.SetNamedItem(valueNode);
    
      XmlElement elemRoot = myChange.Xml.CreateElement("c4");
      XmlNode rootNode = myChange.Xml.AppendChild(elemRoot);
      XmlNode node1 = rootNode.AppendChild(myChange.Xml.ImportNode(element, true));
      myChange.ExecuteOn(this.Binding);
      return true;
    }

    /// <summary>
    /// Invokes the callback with true only when more than one device is known; with no device list,
    /// or with zero or one device, nothing happens.
    /// </summary>
    public void SetDefaultSelection(OnFistDefaultSelection callDef)
    {
      if (m_listDevs == null || m_listDevs.Count <= 1)
       return;
      callDef.Invoke(true);
    }
    /// <summary>
    /// This will be called from the control panel when the window is closed. We should pass the current group
    /// values down to the driver to be synchronized.
    /// </summary>
    public void SendGroupList()
    {
      // Like the other senders, this does nothing when there is no proxy binding or a delete is
      // pending.
      if (HasNoProxyBinding() || IsPendingDelete())
        return;

     	ControlAgentChange updateProperty = new ControlAgentChange(this.TypedParent.ID);
      // The value sent is read from the driver device's own IntercomGroups property, not from
      // m_intercomGroups, and the lookup goes through m_project.
      updateProperty.SetProperty("IntercomGroups", "");
      updateProperty.SetProperty("IntercomGroups", m_project.ItemManager.DeviceFromID(Parent.ID).Driver.GetProperty("IntercomGroups").Value);
      // Binding must be a ConButton, or the cast throws InvalidCastException.
      WizardQueue.Send(((ConButton)Binding).ControlBindings, updateProperty.Xml.OuterXml);
    }
    /// <summary>
    /// Updates the local group list, then sends one group as XML in an IntercomGroups property
    /// change. group.devices must not be null.
    /// </summary>
    public void SendGroupState(IntercomGroup group)
    {
      if (HasNoProxyBinding() || IsPendingDelete())
        return;

      // Created lazily, so a group can be stored before any IntercomGroups property has been
      // parsed.
      if (m_intercomGroups == null)
        m_intercomGroups = new System.Collections.ArrayList();

      // See if this is a group the agent already knows about before using it to send updated property state
      IntercomGroup groupToUpdate = group;
      bool bFound = false;

      // A group with no devices is removed (ArrayList.Remove matches with Equals) and marked found
      // so it is not re-added. Its XML is still sent, with no device elements.
      if (group.devices.Count == 0)
      {
        m_intercomGroups.Remove(group);
        m_intercomGroups.TrimToSize();
        bFound = true;
      }
      else
      {
        foreach(IntercomGroup existingGroup in m_intercomGroups)
        {
          // Matching is by guid; the stored group takes the caller's values and from then on
          // shares the caller's device list object.
          if (existingGroup.guid == group.guid)
          {
            // FOund it - set this group as the one to update
            groupToUpdate = existingGroup;
            // Found it, copy over the values
            existingGroup.name = group.name;
            existingGroup.fullDuplex = group.fullDuplex;
            existingGroup.version = group.version;
            existingGroup.devices =	group.devices;
            bFound = true;
            break;
          }
        }
      }

      // A group with an unknown guid is appended and sent exactly as it was given.
      if (!bFound)
      {
       // Not found - add it
       m_intercomGroups.Add(group);

       // Not found previously - send the group as given.
       groupToUpdate = group;
      }

      // Now have the driver update the group
      ControlAgentChange updateProperty=new ControlAgentChange(this.TypedParent.ID);
      XmlDocument          groupDoc	=	new XmlDocument();
      // The two-argument CreateElement makes an element named "c4" whose namespace URI is "group".
      XmlElement			groupstate	=	groupDoc.CreateElement("c4", "group");
      // Add the group GUID so we can look it up
      XmlElement		elemName	=	groupDoc.CreateElement(IntercomGroup.GROUP_GUID_ATTRIBUTE);
      XmlText			guidText	=	groupDoc.CreateTextNode(groupToUpdate.guid.ToString());
      elemName.AppendChild((XmlNode)guidText);
      groupstate.AppendChild(elemName);

      // Add the group name
      XmlElement		elemName1	=	groupDoc.CreateElement(IntercomGroup.GROUP_NAME_ATTRIBUTE);
      XmlText			text1		=	groupDoc.CreateTextNode(groupToUpdate.name);
      elemName1.AppendChild((XmlNode)text1);
      groupstate.AppendChild(elemName1);

      // Add the group version
      XmlElement		elemVersion	=	groupDoc.CreateElement(IntercomGroup.GROUP_VERSION_ATTRIBUTE);
      // Always writes CONTROL_CURRENT_GROUP_VERSION (1), not groupToUpdate.version.
      XmlText			text02		=	groupDoc.CreateTextNode(Convert.ToString(CONTROL_CURRENT_GROUP_VERSION));
      elemVersion.AppendChild((XmlNode)text02);
      groupstate.AppendChild(elemVersion);

      // Add the compat flag

      XmlElement		elemCompat	=	groupDoc.CreateElement(IntercomGroup.GROUP_FLAGS_ATTRIBUTE);
      // The flag text is one of the two IntercomGroup duplex constants, chosen from fullDuplex.
      XmlText			text2		=	groupDoc.CreateTextNode( groupToUpdate.fullDuplex ? IntercomGroup.GROUP_FULLDUPLEX:IntercomGroup.GROUP_HALFDUPLEX );
      elemCompat.AppendChild((XmlNode)text2);
      groupstate.AppendChild(elemCompat);

      // Add all of the devices

      for (int i = 0;i < group.devices.Count; i++)
      {
        XmlElement			elemDevice	=	groupDoc.CreateElement(IntercomGroup.GROUP_DEVICE);
      
        // A device entry is either an XmlNode, whose Value is parsed, or a boxed int; anything
        // else throws InvalidCastException. For example, an int entry 5 becomes the text "5".
        XmlText			groupDevice	=	groupDoc.CreateTextNode(Convert.ToString(group.devices[i] is System.Xml.XmlNode ? Convert.ToInt32(((System.Xml.XmlNode)group.devices[i]).Value) : (int)group.devices[i]));
        elemDevice.AppendChild((XmlNode)groupDevice);
        groupstate.AppendChild(elemDevice);
      }

      groupDoc.AppendChild((XmlNode)groupstate);

      // Send the xml.
      updateProperty.SetProperty("IntercomGroups", groupDoc.OuterXml);
      WizardQueue.Send(((ConButton)this.Binding).ControlBindings, updateProperty.Xml.OuterXml);

    }

    /// <summary>
    /// The group argument is not used; this only raises OnGroupChanged.
    /// </summary>
    public void UpdateGroupData(IntercomGroup group)
    {
      if (OnGroupChanged != null)
        OnGroupChanged();
    }

    /// <summary>
    /// The message must be well-formed XML with element children. No element name, "InGroup"
    /// included, leads to any action.
    /// </summary>
    public override void OnAdvise(int toId, int fromId, string sMessage)
    {
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;

      doc.LoadXml(sMessage);
    
      XmlElement driverRoot = doc.DocumentElement;
      XmlNodeList driverItems = driverRoot.ChildNodes;

      foreach (System.Xml.XmlElement element1 in driverItems)
      {
        switch (element1.Name)
        {
          case "InGroup":
            break;

          default:
            break;
        }
      }
    }
	}
}
