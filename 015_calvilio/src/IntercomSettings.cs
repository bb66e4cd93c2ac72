/*
 * Shows one intercom device as a row with two answer-mode check boxes. Any box change sets
 * ControlNeedsSave, which passes the flag to the owning ViewControl and enables its Apply and
 * Cancel buttons. UpdateValues loads the saved device flags, while InitSettings and UpdateState
 * overwrite the boxes from driver state. GetState turns the boxes into XML elements that
 * ViewControl sends through Agent.SendDeviceSettings.
 */
using System.Collections;
using System.Windows.Forms;
using Quasario.Designer.Controls;
using System.Drawing;
using System.Xml;
using Quasario.Client;

namespace calvilio
{
  public class IntercomSettings : UserControl
  {
    public string deviceName;
    public int    deviceId;

    private bool controlNeedsSave = false;
    /// <summary>
    /// The setter also writes the same value to the page's PageNeedsSave, so clearing one row
    /// clears the page flag too.
    /// </summary>
    public bool ControlNeedsSave
    {
      get
      {
        return this.controlNeedsSave;
      }
      set
      {
        this.controlNeedsSave = value;
        viewControlObject.PageNeedsSave = value;
      }
    }

    public IntercomSettings(ViewControl viewControl, IntercomDevice device)
    {
      InitializeComponent();

      // viewControlObject is assigned before UpdateValues runs, because setting Checked can fire
      // CheckedChanged and so reach the ControlNeedsSave setter.
      deviceId = device.m_idDevice;
      // For example, room "Kitchen" and device "Panel" give "Kitchen - Panel".
      deviceName = device.m_strRoom + " - " + device.m_strDevice;
      viewControlObject = viewControl;

      UpdateValues(device);
    }

    private void InitializeComponent()
    {
      this.labelDeviceName = new System.Windows.Forms.Label();
      this.checkBoxAllowAutoAnswer = new System.Windows.Forms.CheckBox();
      this.checkBoxAllowManualAnswer = new System.Windows.Forms.CheckBox();
      this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
      this.SuspendLayout();
      // 
      // labelDeviceName
      // 
      this.labelDeviceName.AutoSize = true;
      this.labelDeviceName.BackColor = System.Drawing.Color.Transparent;
      this.labelDeviceName.Location = new System.Drawing.Point(43, 6);
      this.labelDeviceName.Name = "labelDeviceName";
      this.labelDeviceName.Size = new System.Drawing.Size(35, 13);
      this.labelDeviceName.TabIndex = 33;
      this.labelDeviceName.Text = "label1";
      // 
      // checkBoxAllowAutoAnswer
      // 
      this.checkBoxAllowAutoAnswer.BackColor = System.Drawing.Color.LightGray;
      this.checkBoxAllowAutoAnswer.Location = new System.Drawing.Point(12, 23);
      this.checkBoxAllowAutoAnswer.Name = "checkBoxAllowAutoAnswer";
      this.checkBoxAllowAutoAnswer.Size = new System.Drawing.Size(257, 24);
      this.checkBoxAllowAutoAnswer.TabIndex = 34;
      this.checkBoxAllowAutoAnswer.Text = "Allow automatic intercom answering";
      this.checkBoxAllowAutoAnswer.UseVisualStyleBackColor = false;
      this.checkBoxAllowAutoAnswer.CheckedChanged += new System.EventHandler(this.checkBoxAllowAutoAnswer_CheckedChanged);
      // 
      // checkBoxAllowManualAnswer
      // 
      this.checkBoxAllowManualAnswer.BackColor = System.Drawing.Color.LightGray;
      this.checkBoxAllowManualAnswer.Location = new System.Drawing.Point(12, 52);
      this.checkBoxAllowManualAnswer.Name = "checkBoxAllowManualAnswer";
      this.checkBoxAllowManualAnswer.Size = new System.Drawing.Size(268, 24);
      this.checkBoxAllowManualAnswer.TabIndex = 35;
      this.checkBoxAllowManualAnswer.Text = "Allow manual intercom answering";
      this.checkBoxAllowManualAnswer.UseVisualStyleBackColor = false;
      this.checkBoxAllowManualAnswer.CheckedChanged += new System.EventHandler(this.checkBoxAllowManualAnswer_CheckedChanged);
      // 
      // gradientPanel1
      // 
      this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.gradientPanel1.HasBottomBorder = true;
      this.gradientPanel1.HasTopBorder = false;
      this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
      this.gradientPanel1.Name = "gradientPanel1";
      this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.RowHeader;
      this.gradientPanel1.Size = new System.Drawing.Size(800, 23);
      this.gradientPanel1.TabIndex = 36;
      // 
      // IntercomSettings
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.checkBoxAllowManualAnswer);
      this.Controls.Add(this.checkBoxAllowAutoAnswer);
      this.Controls.Add(this.labelDeviceName);
      this.Controls.Add(this.gradientPanel1);
      this.Name = "IntercomSettings";
      this.Size = new System.Drawing.Size(800, 84);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private void checkBoxAllowAutoAnswer_CheckedChanged(System.Object sender, System.EventArgs e)
    {
      ControlNeedsSave = true;
    }

    private void checkBoxAllowManualAnswer_CheckedChanged(System.Object sender, System.EventArgs e)
    {
      ControlNeedsSave = true;
    }

    public void UpdateValues(IntercomDevice inDevice)
    {
      deviceId = inDevice.m_idDevice;
      // The label shows the name built in the constructor; it is not rebuilt from inDevice.
      labelDeviceName.Text = deviceName;
      checkBoxAllowAutoAnswer.Checked = inDevice.m_allowAutoAnswer;
      checkBoxAllowManualAnswer.Checked = inDevice.m_allowManualAnswer;
    }

    /// <summary>
    /// Holds a device id and a list of XmlElement settings for InitSettings.
    /// </summary>
    public class IntercomDeviceState
    {
      public int deviceID;
      public ArrayList settings;

      public IntercomDeviceState(int id)
      {
        deviceID = id;
        settings = new ArrayList();
      }
    }


    /// <summary>
    /// The settings list may be null, in which case nothing changes.
    /// </summary>
    public void InitSettings(IntercomDeviceState deviceStateIn)
    {
      ArrayList deviceSettings = deviceStateIn.settings;

      // UpdateValues() will have setup any prior saved settings for this device -
      // now we need to update those values with any current device states from the driver
      if (deviceSettings != null)
      {
        foreach (System.Xml.XmlElement element in deviceSettings)
        {
          switch (element.Name)
          {
            case "IntercomAutoAnswer":
            {
              // InnerText must parse as a boolean ("true"/"False"), or FormatException is thrown.
              // When it is true both boxes are checked; when it is false only manual answer stays
              // checked. Either way manual answer ends checked.
              if (System.Convert.ToBoolean(element.InnerText) == true)
              {
                checkBoxAllowAutoAnswer.Checked = true;
                checkBoxAllowManualAnswer.Checked = true;
              }
              else
              {
                checkBoxAllowAutoAnswer.Checked = false;
                checkBoxAllowManualAnswer.Checked = true;
              }

              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Applies the same IntercomAutoAnswer mapping as InitSettings, but reads from the device's
    /// serialized state.
    /// </summary>
    public void UpdateState(Quasario.Client.Device device)
    {
      System.Collections.ArrayList items = device.SerializeState();

      foreach (System.Xml.XmlElement element in items)
      {
        switch (element.Name)
        {
          case "IntercomAutoAnswer":
          {
            if (System.Convert.ToBoolean(element.InnerText) == true)
            {
              checkBoxAllowAutoAnswer.Checked = true;
              checkBoxAllowManualAnswer.Checked = true;
            }
            else
            {
              checkBoxAllowAutoAnswer.Checked = false;
              checkBoxAllowManualAnswer.Checked = true;
            }
            break;
          }
        }
      }
    }

    // this gets a list of XML state nodes that will be sent to the driver
    public System.Collections.ArrayList GetState()
    {
      // Both elements are always returned whatever changed; for example, auto on and manual off
      // give <EnableAutoAnswer value="True"/> and <EnableManualAnswer value="False"/>.
      System.Collections.ArrayList state = new System.Collections.ArrayList();

      System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

      System.Xml.XmlElement element;
      System.Xml.XmlAttribute valueNode;

      // get the pertinent the settings
      element = xmlDoc.CreateElement("EnableAutoAnswer");
      
      valueNode = xmlDoc.CreateAttribute("value");
      valueNode.Value = System.Convert.ToString(checkBoxAllowAutoAnswer.Checked);
      element.Attributes.SetNamedItem(valueNode);
      state.Add((System.Xml.XmlNode)element);
      // NOTE - IntercomAutoAnswer is automatically sent as a update string by the driver when
      // EnableAutoAnswer is executed

      // enable or disable manual answer
      element = xmlDoc.CreateElement("EnableManualAnswer");
      
      valueNode = xmlDoc.CreateAttribute("value");
      valueNode.Value = System.Convert.ToString(checkBoxAllowManualAnswer.Checked);
      element.Attributes.SetNamedItem(valueNode);

      state.Add((System.Xml.XmlNode)element);

      return state;
    }

    private Label labelDeviceName;
    private CheckBox checkBoxAllowAutoAnswer;
    private CheckBox checkBoxAllowManualAnswer;
    private GradientPanel gradientPanel1;
    private ViewControl viewControlObject = null;
  }
}
