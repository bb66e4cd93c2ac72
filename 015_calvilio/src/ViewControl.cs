/*
 * Edits intercom settings in two areas. The device area shows the popup timeout and one
 * IntercomSettings row per device; it is rebuilt from the Agent on load and on OnDeviceChanged,
 * and written back through Apply. The group area moves device ids between the "not in group" and
 * "in group" lists; OK stores them in the current group and calls Agent.SendGroupState.
 * PageNeedsSave enables Apply and Cancel, and agent events are moved onto the UI thread before
 * controls are touched.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Quasario.Designer.Controls;
using System.Drawing;
using Quasario.Client;

namespace calvilio
{
  public delegate void RemoveRoomHandler(object item, int deviceID);
  
  public class ViewControl : UserControl
  {
    private System.ComponentModel.Container components;
    private GradientPanel gradientPanelIntercomGroups;
    private GradientPanel m_subHeader;
    /// <summary>
    /// Subscribed to in the constructor and unsubscribed in Dispose.
    /// </summary>
    private readonly Agent m_agent;
    /// <summary>
    /// Mirrors the IntercomSettings rows held in panel_devices.Controls; the two must be kept in
    /// step.
    /// </summary>
    private ArrayList m_intercomSettingList;
    private System.Windows.Forms.Panel panelContainer;
    private System.Windows.Forms.Button buttonApplyChanges;
    private System.Collections.ArrayList m_listDevs;
    private System.Windows.Forms.ListView m_inGroupList;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button m_okButton;
    private System.Windows.Forms.Button m_cancelButton;
    private System.Windows.Forms.Button button_remove;
    private System.Windows.Forms.ListView m_notInGroupList;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.Button button_add;
    private System.Windows.Forms.PrintDialog printDialog1;
    private GradientPanel gradientPanel1;
    private System.Windows.Forms.NumericUpDown numericUpDown_popupTimeout;
    private System.Windows.Forms.Label label1;
    private bool m_pageNeedsSave = false;
    private System.Windows.Forms.FlowLayoutPanel panel_devices;
    private System.Windows.Forms.Button buttonCancelDeviceProperties;
    /// <summary>
    /// The group currently loaded in the two lists; set by UpdateGroupFormData and written by
    /// SaveState.
    /// </summary>
    private IntercomGroup m_group;
    /// <summary>
    /// Set when devices are moved; cleared by SaveState, by the group Cancel button, and when a
    /// group is loaded.
    /// </summary>
    private bool m_isDirty;

    public bool PageNeedsSave
    {
      get
      {
        return m_pageNeedsSave;
      }
      set
      {
        m_pageNeedsSave = value;
        buttonApplyChanges.Enabled = value;
        buttonCancelDeviceProperties.Enabled = value;
      }
    }

    public ViewControl(Agent agent)
    {
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

      InitializeComponent();

      this.m_agent = agent;

      m_intercomSettingList = new ArrayList();

      // agent must not be null; subscribing comes after InitializeComponent so the handlers find
      // the controls already built.
      this.m_agent.OnDeviceChanged += new DeviceChanged(this.OnDeviceChanged);
      this.m_agent.OnDeviceRemoved += new DeviceRemoved(this.OnDeviceRemoved);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // A newly created delegate removes the earlier subscription because delegate equality
        // compares the target and the method.
        this.m_agent.OnDeviceChanged -= new DeviceChanged(this.OnDeviceChanged);
        this.m_agent.OnDeviceRemoved -= new DeviceRemoved(this.OnDeviceRemoved);

        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.gradientPanelIntercomGroups = new GradientPanel();
      this.m_subHeader = new GradientPanel();
      this.buttonApplyChanges = new System.Windows.Forms.Button();
      this.panelContainer = new System.Windows.Forms.Panel();
      this.buttonCancelDeviceProperties = new System.Windows.Forms.Button();
      this.panel_devices = new FlowLayoutPanel();
      this.gradientPanel1 = new GradientPanel();
      this.numericUpDown_popupTimeout = new System.Windows.Forms.NumericUpDown();
      this.label1 = new System.Windows.Forms.Label();
      this.m_inGroupList = new System.Windows.Forms.ListView();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.m_okButton = new System.Windows.Forms.Button();
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.button_remove = new System.Windows.Forms.Button();
      this.m_notInGroupList = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.button_add = new System.Windows.Forms.Button();
      this.printDialog1 = new System.Windows.Forms.PrintDialog();

      this.panelContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_popupTimeout)).BeginInit();
      this.SuspendLayout();
      // 
      // gradientPanelIntercomGroups
      // 
      this.gradientPanelIntercomGroups.Dock = System.Windows.Forms.DockStyle.Top;
      this.gradientPanelIntercomGroups.HasBottomBorder = true;
      this.gradientPanelIntercomGroups.HasTopBorder = false;
      this.gradientPanelIntercomGroups.Location = new System.Drawing.Point(0, 0);
      this.gradientPanelIntercomGroups.Name = "gradientPanelIntercomGroups";
      this.gradientPanelIntercomGroups.PanelType = Quasario.Designer.Controls.GradientPanelType.NonIndexedRow;
      this.gradientPanelIntercomGroups.Size = new System.Drawing.Size(800, 23);
      this.gradientPanelIntercomGroups.TabIndex = 18;
      this.gradientPanelIntercomGroups.Text = "Intercom Devices";
      // 
      // m_subHeader
      // 
      this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_subHeader.HasBottomBorder = true;
      this.m_subHeader.HasTopBorder = false;
      this.m_subHeader.Location = new System.Drawing.Point(0, 23);
      this.m_subHeader.Name = "m_subHeader";
      this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.RowHeader;
      this.m_subHeader.Size = new System.Drawing.Size(800, 23);
      this.m_subHeader.TabIndex = 19;
      this.m_subHeader.Text = "Group Properties";
      // 
      // buttonApplyChanges
      // 
      this.buttonApplyChanges.BackColor = System.Drawing.Color.White;
      this.buttonApplyChanges.Enabled = false;
      this.buttonApplyChanges.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonApplyChanges.Location = new System.Drawing.Point(15, 286);
      this.buttonApplyChanges.Name = "buttonApplyChanges";
      this.buttonApplyChanges.Size = new System.Drawing.Size(118, 27);
      this.buttonApplyChanges.TabIndex = 8;
      this.buttonApplyChanges.Text = "Apply Changes";
      this.buttonApplyChanges.UseVisualStyleBackColor = false;
      this.buttonApplyChanges.Click += new System.EventHandler(this.buttonSave_Click);
      // 
      // panelContainer
      // 
      this.panelContainer.AutoScroll = true;
      this.panelContainer.Controls.Add(this.buttonCancelDeviceProperties);
      this.panelContainer.Controls.Add(this.panel_devices);
      this.panelContainer.Controls.Add(this.gradientPanel1);
      this.panelContainer.Controls.Add(this.numericUpDown_popupTimeout);
      this.panelContainer.Controls.Add(this.label1);
      this.panelContainer.Controls.Add(this.m_inGroupList);
      this.panelContainer.Controls.Add(this.label2);
      this.panelContainer.Controls.Add(this.buttonApplyChanges);
      this.panelContainer.Controls.Add(this.label3);
      this.panelContainer.Controls.Add(this.m_okButton);
      this.panelContainer.Controls.Add(this.m_cancelButton);
      this.panelContainer.Controls.Add(this.button_remove);
      this.panelContainer.Controls.Add(this.m_notInGroupList);
      this.panelContainer.Controls.Add(this.button_add);
      this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelContainer.Location = new System.Drawing.Point(0, 46);
      this.panelContainer.MinimumSize = new System.Drawing.Size(600, 600);
      this.panelContainer.Name = "panelContainer";
      this.panelContainer.Size = new System.Drawing.Size(800, 602);
      this.panelContainer.TabIndex = 20;
      this.panelContainer.Click += new System.EventHandler(this.panelContainer_Click);
      // 
      // buttonCancelDeviceProperties
      // 
      this.buttonCancelDeviceProperties.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancelDeviceProperties.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonCancelDeviceProperties.Location = new System.Drawing.Point(168, 286);
      this.buttonCancelDeviceProperties.Name = "buttonCancelDeviceProperties";
      this.buttonCancelDeviceProperties.Size = new System.Drawing.Size(118, 27);
      this.buttonCancelDeviceProperties.TabIndex = 31;
      this.buttonCancelDeviceProperties.Text = "Cancel";
      this.buttonCancelDeviceProperties.Click += new System.EventHandler(this.buttonCancelDeviceProperties_Click);
      // 
      // panel_devices
      // 
      this.panel_devices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel_devices.AutoScroll = true;
      this.panel_devices.Location = new System.Drawing.Point(0, 316);
      this.panel_devices.Name = "panel_devices";
      this.panel_devices.Size = new System.Drawing.Size(800, 286);
      this.panel_devices.TabIndex = 30;
      // 
      // gradientPanel1
      // 
      this.gradientPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gradientPanel1.HasBottomBorder = true;
      this.gradientPanel1.HasTopBorder = false;
      this.gradientPanel1.Location = new System.Drawing.Point(0, 255);
      this.gradientPanel1.Name = "gradientPanel1";
      this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.RowHeader;
      this.gradientPanel1.Size = new System.Drawing.Size(800, 23);
      this.gradientPanel1.TabIndex = 19;
      this.gradientPanel1.Text = "Intercom Device Properties";
      // 
      // numericUpDown_popupTimeout
      // 
      this.numericUpDown_popupTimeout.Location = new System.Drawing.Point(498, 290);
      this.numericUpDown_popupTimeout.Name = "numericUpDown_popupTimeout";
      this.numericUpDown_popupTimeout.Size = new System.Drawing.Size(78, 20);
      this.numericUpDown_popupTimeout.TabIndex = 29;
      this.numericUpDown_popupTimeout.ValueChanged += new System.EventHandler(this.numericUpDown_popupTimeout_ValueChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Location = new System.Drawing.Point(289, 293);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(204, 13);
      this.label1.TabIndex = 28;
      this.label1.Text = "Manual Answer Popup Timeout (seconds)";
      // 
      // m_inGroupList
      // 
      this.m_inGroupList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
      this.m_inGroupList.FullRowSelect = true;
      this.m_inGroupList.HideSelection = false;
      this.m_inGroupList.Location = new System.Drawing.Point(335, 26);
      this.m_inGroupList.Name = "m_inGroupList";
      this.m_inGroupList.Size = new System.Drawing.Size(240, 221);
      this.m_inGroupList.TabIndex = 25;
      this.m_inGroupList.UseCompatibleStateImageBehavior = false;
      this.m_inGroupList.View = System.Windows.Forms.View.Details;
      this.m_inGroupList.SelectedIndexChanged += new System.EventHandler(this.m_inGroupList_SelectedIndexChanged);
      this.m_inGroupList.DoubleClick += new System.EventHandler(this.RemoveButton_Click);
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Device";
      this.columnHeader3.Width = 125;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Location";
      this.columnHeader4.Width = 100;
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(337, 2);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(144, 23);
      this.label2.TabIndex = 24;
      this.label2.Text = "Devices in Group";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.label2.UseMnemonic = false;
      // 
      // label3
      // 
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(6, 2);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(144, 23);
      this.label3.TabIndex = 20;
      this.label3.Text = "Intercom Devices";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.label3.UseMnemonic = false;
      // 
      // m_okButton
      // 
      this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_okButton.Enabled = false;
      this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_okButton.Location = new System.Drawing.Point(251, 181);
      this.m_okButton.Name = "m_okButton";
      this.m_okButton.Size = new System.Drawing.Size(75, 23);
      this.m_okButton.TabIndex = 26;
      this.m_okButton.Text = "OK";
      this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
      // 
      // m_cancelButton
      // 
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.Enabled = false;
      this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_cancelButton.Location = new System.Drawing.Point(251, 213);
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
      this.m_cancelButton.TabIndex = 27;
      this.m_cancelButton.Text = "Cancel";
      this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
      // 
      // button_remove
      // 
      this.button_remove.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button_remove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.button_remove.Location = new System.Drawing.Point(251, 98);
      this.button_remove.Name = "button_remove";
      this.button_remove.Size = new System.Drawing.Size(75, 23);
      this.button_remove.TabIndex = 23;
      this.button_remove.Text = "<< Remove";
      this.button_remove.Click += new System.EventHandler(this.RemoveButton_Click);
      // 
      // m_notInGroupList
      // 
      this.m_notInGroupList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
      this.m_notInGroupList.FullRowSelect = true;
      this.m_notInGroupList.HideSelection = false;
      this.m_notInGroupList.Location = new System.Drawing.Point(3, 26);
      this.m_notInGroupList.Name = "m_notInGroupList";
      this.m_notInGroupList.Size = new System.Drawing.Size(240, 219);
      this.m_notInGroupList.TabIndex = 21;
      this.m_notInGroupList.UseCompatibleStateImageBehavior = false;
      this.m_notInGroupList.View = System.Windows.Forms.View.Details;
      this.m_notInGroupList.SelectedIndexChanged += new System.EventHandler(this.m_notInGroupList_SelectedIndexChanged);
      this.m_notInGroupList.DoubleClick += new System.EventHandler(this.AddButton_Click);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Device";
      this.columnHeader1.Width = 125;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Location";
      this.columnHeader2.Width = 100;
      // 
      // button_add
      // 
      this.button_add.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button_add.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.button_add.Location = new System.Drawing.Point(251, 64);
      this.button_add.Name = "button_add";
      this.button_add.Size = new System.Drawing.Size(75, 23);
      this.button_add.TabIndex = 22;
      this.button_add.Text = "Add >>";
      this.button_add.Click += new System.EventHandler(this.AddButton_Click);
      // 
      // printDialog1
      // 
      this.printDialog1.UseEXDialog = true;
      // 
      // ViewControl
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.panelContainer);
      this.Controls.Add(this.m_subHeader);
      this.Controls.Add(this.gradientPanelIntercomGroups);
      this.Name = "ViewControl";
      this.Size = new System.Drawing.Size(800, 648);
      this.Load += new System.EventHandler(this.ViewControl_Load);
      this.panelContainer.ResumeLayout(false);
      this.panelContainer.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_popupTimeout)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Sends the timeout first, without checking its result, then sends each dirty row. A row's
    /// flag is cleared only when its send succeeds, yet the page flag is cleared at the end even
    /// after a failure.
    /// </summary>
    private void buttonSave_Click(object sender, System.EventArgs e)
    {
      m_agent.SendPopupTimeout(Convert.ToInt32(numericUpDown_popupTimeout.Value));

      foreach (IntercomSettings settings in m_intercomSettingList)
      {
        if (settings.ControlNeedsSave)
        {
          if (m_agent.SendDeviceSettings(settings.GetState()))
          {
            settings.ControlNeedsSave = false;
          }
          else
          {
            System.Windows.Forms.MessageBox.Show(this, "Device '" + settings.deviceName + "' failed to save settings!",
              "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        }
      }

      PageNeedsSave = false;
    }


    public void OnDeviceChanged()
    {
      if (this.InvokeRequired == true)
      {
        // We're not in the UI thread, so we need to call Invoke
        this.Invoke(new DeviceChanged(this.OnDeviceChanged));
        return;
      }

      UpdateControls();
    }

    public void OnDeviceRemoved()
    {
      if (this.InvokeRequired == true)
      {
        // We're not in the UI thread, so we need to call Invoke
        this.Invoke(new DeviceRemoved(this.OnDeviceRemoved));
        return;
      }

      panel_devices.SuspendLayout();
      m_listDevs = m_agent.GetAllDevices();

      // The loop runs over a copy, because removing from m_intercomSettingList while enumerating
      // it would throw.
      foreach (IntercomSettings settings in new ArrayList(m_intercomSettingList))
      {
        bool deviceFound = false;
        foreach (IntercomDevice device in m_listDevs)
        {
          if (settings.deviceId == device.m_idDevice)
          {
            deviceFound = true;
            break;
          }
        }

        // Device was not in the list; remove it's settings control from display
        if (!deviceFound)
        {
          m_intercomSettingList.Remove(settings);
          panel_devices.Controls.Remove(settings);
          settings.Dispose();
        }
      }

      panel_devices.ResumeLayout();
      // Clears the page flag, so unsaved edits in the remaining rows no longer enable Apply.
      PageNeedsSave = false;
    }

    /// <summary>
    /// Refreshes existing rows and adds rows for new devices, but removes none; OnDeviceRemoved
    /// does the removing.
    /// </summary>
    public void UpdateControls()
    {
      m_listDevs = m_agent.GetAllDevices();
      // The timeout must lie within the control's Minimum and Maximum, or setting Value throws.
      // Setting it also raises ValueChanged, which sets PageNeedsSave; the final line resets that.
      numericUpDown_popupTimeout.Value = m_agent.GetPopupTimeout();

      panel_devices.SuspendLayout();

      foreach (IntercomDevice device in m_listDevs)
      {
        bool deviceFound = false;

        // update a existing intercom settings GUI item
        foreach (IntercomSettings settings in m_intercomSettingList)
        {
          // There is no break here, so every row with this id is refreshed.
          if (settings.deviceId == device.m_idDevice)
          {
            settings.UpdateValues(device);
            deviceFound = true;
          }
        }
        if (!deviceFound)
        {
          // we had a new device so we need to create  a intercom settings GUI item
          IntercomSettings settings = new IntercomSettings(this,device);
          m_intercomSettingList.Add(settings);
          panel_devices.Controls.Add(settings);
        }
      }

      panel_devices.ResumeLayout();
      PageNeedsSave = false;
    }

    /// <summary>
    /// Rebuilds all rows from scratch; the page flag is reset last because setting the timeout and
    /// creating rows can set it.
    /// </summary>
    private void ViewControl_Load(object sender, System.EventArgs e)
    {
      m_listDevs = m_agent.GetAllDevices();
      m_intercomSettingList.Clear();

      // destroy any IntercomSettings controls we had
      foreach (Control intercomControl in panel_devices.Controls)
      {
        intercomControl.Dispose();
      }

      panel_devices.Controls.Clear();

      numericUpDown_popupTimeout.Value = m_agent.GetPopupTimeout();
      AddControls(m_listDevs);

      PageNeedsSave = false;
    }

    private void panelContainer_Click(object sender, System.EventArgs e)
    {
      this.panelContainer.Focus();
    }

    /// <summary>
    /// Appends a row for each device without checking for existing ones.
    /// </summary>
    private void AddControls(ArrayList devsArray)
    {
      panel_devices.SuspendLayout();

      foreach (IntercomDevice device in devsArray)
      {
        IntercomSettings settings = new IntercomSettings(this,device);
        m_intercomSettingList.Add(settings);
        panel_devices.Controls.Add(settings);
      }
      panel_devices.ResumeLayout();
    }

    private void numericUpDown_popupTimeout_ValueChanged(object sender, System.EventArgs e)
    {
      PageNeedsSave = true;
    }

    private void GroupControlsEnabled(bool state)
    {
      button_add.Enabled    = state;
      button_remove.Enabled = state;
      m_okButton.Enabled    = state;
      m_cancelButton.Enabled = state;
    }

    public bool IsDirty()
    {
      return m_isDirty;
    }

    /// <summary>
    /// Does nothing unless devices were moved. The group's device list is filled in place with the
    /// in-group tags in display order, so an emptied list makes SendGroupState remove the group.
    /// </summary>
    public void SaveState()
    {
      if (m_isDirty == true)
      {
        m_isDirty = false;

        // The list is cleared in place because it may be the same object that the agent's stored
        // group holds.
        if (m_group.devices != null)
          m_group.devices.Clear();
        else
          m_group.devices = new System.Collections.ArrayList();

        foreach (System.Windows.Forms.ListViewItem item in m_inGroupList.Items)
        {
          m_group.devices.Add(item.Tag);
        }

        m_agent.SendGroupState(m_group);
      }
    }

    /// <summary>
    /// With all devices [3, 5, 7] and group devices [5], device 5 goes to "in group" and devices 3
    /// and 7 to "not in group". Ids unknown to the item manager appear in neither list. A null
    /// group empties both lists and disables the group buttons.
    /// </summary>
    public void UpdateGroupFormData(System.Collections.ArrayList allDevicesIn, IntercomGroup iGroup)
    {
      m_inGroupList.Items.Clear();
      m_notInGroupList.Items.Clear();

      m_isDirty = false;

      if (iGroup == null)
      {
        // something is wrong here!
        GroupControlsEnabled(false);
        return;
      }
      else
        GroupControlsEnabled(true);

      // A copy is taken so removals here do not change the caller's list.
      ArrayList allDevices = new ArrayList(allDevicesIn);

      m_group = iGroup;
      // fill the 'in group' list first
      if (iGroup.devices != null)
      { 
        // The group's entries must be boxed ints here; an XmlNode entry would fail the cast.
        foreach (int deviceId in iGroup.devices)
        {
          Quasario.Client.Device item  = Quasario.Client.C4System.Instance.ItemManager.DeviceFromID(deviceId);
          if (item != null)
          {
            string[] sa = new string[2];
            sa[0] = item.Name;
            sa[1] = item.Room.Name;

            ListViewItem inGroupItem = new ListViewItem(sa);
            inGroupItem.Tag = deviceId;

            m_inGroupList.Items.Add(inGroupItem);

            // search for and remove this item from our list of all devices
            foreach (IntercomDevice dev in allDevices)
            {
              if (dev.m_idDevice == deviceId)
              {
                allDevices.Remove(dev);
                break;
              }
            }
          }
        }
      }

      // now fill the 'not in group' list with any remaining devices in our allDevices list
      foreach (IntercomDevice dev in allDevices)
      {
        Quasario.Client.Device item  = Quasario.Client.C4System.Instance.ItemManager.DeviceFromID(dev.m_idDevice);
        if (item != null)
        {
          string[] sa = new string[2];
          sa[0] = item.Name;
          sa[1] = item.Room.Name;

          ListViewItem notInGroupItem = new ListViewItem(sa);
          notInGroupItem.Tag = dev.m_idDevice;

          m_notInGroupList.Items.Add(notInGroupItem);
        }
      }

      UpdateButtons();
    }

    private void UpdateButtons()
    {
      // Add and Remove are enabled only while their source list has a selection.
      button_add.Enabled = m_notInGroupList.SelectedItems.Count > 0;
      button_remove.Enabled = m_inGroupList.SelectedItems.Count > 0;
    }

    private void AddButton_Click(object sender, System.EventArgs e)
    {
      bool dirty = false;

      // Moved items stay selected in the target list, and the dirty flag is set only if at least
      // one item moved.
      foreach (ListViewItem item in m_notInGroupList.SelectedItems)
      {
        dirty = true;
        item.Remove();
        m_inGroupList.Items.Add(item);
        item.Selected = true;
      }

      if (dirty == true)
      {
        UpdateButtons();
        m_isDirty = true;
      }
    }

    private void RemoveButton_Click(object sender, System.EventArgs e)
    {
      bool dirty = false;

      foreach (ListViewItem item in m_inGroupList.SelectedItems)
      {
        dirty = true;
        item.Remove();
        m_notInGroupList.Items.Add(item);
        item.Selected = true;
      }

      if (dirty == true)
      {
        UpdateButtons();
        m_isDirty = true;
      }
    }

    private void m_notInGroupList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      UpdateButtons();
    }

    private void m_inGroupList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      UpdateButtons();
    }

    /// <summary>
    /// Saves before notifying, so OnGroupChanged subscribers see the updated group.
    /// </summary>
    private void m_okButton_Click(object sender, System.EventArgs e)
    {
      SaveState();
      m_agent.UpdateGroupData(m_group);
    }

    /// <summary>
    /// Only the dirty flag is dropped; the moved items stay where they are until
    /// UpdateGroupFormData reloads the lists.
    /// </summary>
    private void m_cancelButton_Click(object sender, System.EventArgs e)
    {
      m_isDirty = false;
      m_agent.UpdateGroupData(m_group);
    }

    /// <summary>
    /// Resets the timeout and every row to the agent's stored values, and ends with the page flag
    /// cleared.
    /// </summary>
    private void buttonCancelDeviceProperties_Click(object sender, System.EventArgs e)
    {
      UpdateControls();
    }
  }
}
