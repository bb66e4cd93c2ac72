using System;
using System.Collections;
using Quasario;
using Quasario.Client;
using Quasario.Service;
using Quasario.Common;
using Quasario.Common.Agent;
using Quasario.IR;
using System.Xml;
using Quasario.Designer.Common;
using System.Windows.Forms;
using System.Drawing;

namespace calvilio
{
        public delegate void ViewSceneSaveHandler();

        /// <summary>
        /// Interprets the content of the scene
        /// to provide a visual display.
        /// </summary>
        public class ViewSceneAgent : Quasario.Common.Agent.SceneAgent
        {
                private Device parentDevice;   // the device that has the "Scene" agent
                private Image panelIcon;                // for indication in control panel
                private string panelLabel;              // for text in control panel

                /// <summary>
                /// Constructor
                /// </summary>
                public ViewSceneAgent() : base()
                {
                }

                /// <summary>
                /// Device containing this agent.
                /// </summary>
                /// <param name="dev">Device this agent belongs to.</param>
                public ViewSceneAgent(Device dev) : base(dev)
                {
            
                }

                #region Set and Get methods
                public void SetParentDevice(Device dev)
                {
                        parentDevice = dev;
                }

                public void SetPanelIcon(Image image)
                {
                        panelIcon = image;
                }

                public void SetPanelLabel(string panelText)
                {
                        panelLabel = panelText;
                }

                public Image GetPanelIcon()
                {
                        return panelIcon;
                }

                public string GetPanelLabel()
                {
                        return panelLabel;
                }
                #endregion

                /// <summary>
    /// This method is overridden to supply a more detailed list of scene drivers
    /// by building upon a regular Scene Agent's XML. The base class call
    /// adds a list of devices, while adding drivers may enable more verbose
    /// descriptions of which device has which settings.
    /// <returns>Scene XML include device ids like a regular scene agent </returns>
    /// </summary>
    public override XmlElement SerializeState(XmlDocument xml) 
    {
      // First, get a list of devices included in the Scene
      XmlElement e = base.SerializeState(xml);

      // Now add additional parent drivers in the scene agent
      // This may provide richer information about what is in
      // the scene, rather than just a device ID
      ArrayList devList = this.m_pro.ItemManager.Devices;
      for( int i = 0; i < devList.Count; i++) {
        // Lists every device whose driver is this agent's parent, as a driver element with its id.
        if( (this.m_pro.ItemManager.DeviceFromID(((Device)devList[i]).ID) != null) &&
          (this.m_pro.ItemManager.DeviceFromID(((Device)devList[i]).ID).Driver != null) && 
            (this.m_pro.ItemManager.DeviceFromID(((Device)devList[i]).ID).Driver.ID == Parent.ID)) {
          XmlElement element = xml.CreateElement("driver");
          XmlAttribute attribute = xml.CreateAttribute("id");
          attribute.InnerText = ((Device)devList[i]).ID.ToString();
          element.Attributes.SetNamedItem(attribute);
          e.AppendChild(element);
        }
      }
      return e;
    }

    /// <summary>
    /// This method passes the settings for each included device and
    /// passes them along to the device to now what it should be contributing
    /// to the scene if the scene were to activate
    /// </summary>
    public override void OnSetSceneXml(XmlDocument xml) {

      XmlNodeList deviceList = xml.GetElementsByTagName("driver");
      foreach (XmlElement agentElement in deviceList) {
        int      id = Convert.ToInt32(agentElement.GetAttribute("id"));
        // Only the first child of each driver element is sent as its scene config; elements with
        // no child are skipped.
        XmlNode  sceneNode = agentElement.FirstChild;
        Device   device;
        
        device = this.m_pro.ItemManager.DeviceFromID(id);
        if (device == null || sceneNode == null)
          continue;
        
        // The child is wrapped in sceneconfig as the datagram payload.
        string state = "<sceneconfig>" + sceneNode.OuterXml + "</sceneconfig>";
        byte[] packet = C4Datagram.Construct(Datagram.CDR_SET_SCENE_CONFIG, state);
        device.Connection.SendPacket(packet);              
      }      
    }
  
    /// <summary>
    /// Show and update the selected devices
    /// </summary>
    public void SelectChannel()
    {
    }
  }
}
