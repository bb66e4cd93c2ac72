/*
 * Shows the device's two firmware versions read-only and refreshes them when the Driver reports
 * new data. On Load the control subscribes to the Driver's OnPropertyChanged event, blanks the
 * versions and sends a status query; Driver.OnDataFromDriver parses the reply, stores the versions
 * and raises the event. The handler copies them into the text boxes on the UI thread, and Dispose
 * removes the subscription.
 */
#region System
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using Quasario.Common.Driver;
#endregion
namespace avswitch_ip_quasario
{
    /// <summary>
    /// Summary description for PropertiesControl.
    /// </summary>
    public class PropertiesControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label ZigbeeFirmware_label;
        private System.Windows.Forms.Label DeviceFirmware_label;
        private System.Windows.Forms.TextBox ZigbeeFirmware_textbox;
        private System.Windows.Forms.TextBox DeviceFirmware_textbox;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private readonly Driver m_driver = null;
        private bool m_EverythingInitialized = false;

        /// <summary>
        /// Required by the windows form designer
        /// </summary>
        public PropertiesControl()
        {
            m_driver = null;
            InitializeComponent();            
        }

        /// <summary>
        /// Required by the windows form designer
        /// </summary>
        public PropertiesControl(Driver driver)
        {
            m_driver = driver;
            InitializeComponent();            
        }

        private void PropertiesLoad(object sender, System.EventArgs e)
        {
            m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);

            // Blanking the stored versions before the query makes the boxes stay empty, rather
            // than show the "0.0" defaults or an earlier reply, until the device answers.
            m_driver.DeviceFirmwareVersion = "";
            m_driver.ZigbeeFirmwareVersion = "";

            DeviceFirmware_textbox.Text = "";
            ZigbeeFirmware_textbox.Text = "";

            m_driver.QueryAllOutputStatus();

            // Set last so the handler ignores events during setup; a reply queued with BeginInvoke
            // runs only after Load returns, when this is already true.
            m_EverythingInitialized = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                // Removal matches by target and method, so this new delegate removes the one added
                // in PropertiesLoad.
                m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ZigbeeFirmware_label = new System.Windows.Forms.Label();
            this.DeviceFirmware_label = new System.Windows.Forms.Label();
            this.ZigbeeFirmware_textbox = new System.Windows.Forms.TextBox();
            this.DeviceFirmware_textbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ZigbeeFirmware_label
            // 
            this.ZigbeeFirmware_label.Location = new System.Drawing.Point(136, 57);
            this.ZigbeeFirmware_label.Name = "ZigbeeFirmware_label";
            this.ZigbeeFirmware_label.Size = new System.Drawing.Size(94, 16);
            this.ZigbeeFirmware_label.TabIndex = 12;
            this.ZigbeeFirmware_label.Text = "Zigbee Firmware";
            // 
            // DeviceFirmware_label
            // 
            this.DeviceFirmware_label.Location = new System.Drawing.Point(16, 57);
            this.DeviceFirmware_label.Name = "DeviceFirmware_label";
            this.DeviceFirmware_label.Size = new System.Drawing.Size(94, 16);
            this.DeviceFirmware_label.TabIndex = 11;
            this.DeviceFirmware_label.Text = "Device Firmware";
            // 
            // ZigbeeFirmware_textbox
            // 
            this.ZigbeeFirmware_textbox.Location = new System.Drawing.Point(136, 73);
            this.ZigbeeFirmware_textbox.Name = "ZigbeeFirmware_textbox";
            this.ZigbeeFirmware_textbox.ReadOnly = true;
            this.ZigbeeFirmware_textbox.TabIndex = 10;
            this.ZigbeeFirmware_textbox.Text = "--";
            // 
            // DeviceFirmware_textbox
            // 
            this.DeviceFirmware_textbox.Location = new System.Drawing.Point(16, 73);
            this.DeviceFirmware_textbox.Name = "DeviceFirmware_textbox";
            this.DeviceFirmware_textbox.ReadOnly = true;
            this.DeviceFirmware_textbox.TabIndex = 9;
            this.DeviceFirmware_textbox.Text = "--";
            // 
            // PropertiesControl
            // 
            this.Controls.Add(this.ZigbeeFirmware_label);
            this.Controls.Add(this.DeviceFirmware_label);
            this.Controls.Add(this.ZigbeeFirmware_textbox);
            this.Controls.Add(this.DeviceFirmware_textbox);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(280, 150);
            this.Load += new System.EventHandler(this.PropertiesLoad);
            this.ResumeLayout(false);

        }
        #endregion

        private void OnPropertyChanged()
        {
            if (this.InvokeRequired)
            {
                // Re-runs this method on the control's thread, where InvokeRequired is false and
                // the text boxes may be changed.
                BeginInvoke(new EventHandlerProperty(OnPropertyChanged));
            }
            else
            {
                if (m_EverythingInitialized)
                {
                    DeviceFirmware_textbox.Text = m_driver.DeviceFirmwareVersion;
                    ZigbeeFirmware_textbox.Text = m_driver.ZigbeeFirmwareVersion;
                }
            }
        }
    }
}
