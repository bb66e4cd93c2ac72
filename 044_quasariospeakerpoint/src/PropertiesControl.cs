/*
 * A WinForms control shows and sets a Speaker Point's local amplifier mode through a checkbox, and
 * holds a network settings subcontrol. On Load it subscribes to the driver's mode events, asks the
 * driver for current properties and fills the subcontrol with settings built in the constructor.
 * Driver mode reports update the checkbox, and checkbox changes go back to the driver as a
 * SET_MODE command. Dispose removes the event subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Quasario.Common.Driver;
using System.ComponentModel;

namespace quasario_speakerpoint
{
    /// <summary>
    /// Primary control used to monitor the state of daisychained Speaker Point
    /// </summary>
    public class PropertiesControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private CheckBox checkBox_localAmp;
        private ToolTip toolTip1;

        /// <summary>
        /// Set only by the driver constructor; Load and Dispose both dereference it.
        /// </summary>
        private readonly Driver m_driver;
        private ImageList imageList1;
        private Quasario.Common.Driver.SysmanSettings SysmanSettingsControl;
        private Quasario.Common.Driver.SysmanData m_CurrentSysmanSettings;
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public PropertiesControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Second Constructor
        /// </summary>
        /// <param name="driver">Parent driver object.</param>
        public PropertiesControl(Driver driver)
        {
            // initialize components
            InitializeComponent();

            // save link to parent driver
            m_driver = driver;
            // These settings are kept until Load passes them to the subcontrol's
            // InitializeSettings.
            m_CurrentSysmanSettings = new SysmanData();
            m_CurrentSysmanSettings.HostName = "0.0.0.0";
            m_CurrentSysmanSettings.IPAddress = "10.11.12.13";
            m_CurrentSysmanSettings.Netmask = "255.255.192.0";
            m_CurrentSysmanSettings.Gateway = "14.15.16.17";
            m_CurrentSysmanSettings.DNSIP = "18.19.20.21";
            m_CurrentSysmanSettings.DHCPOn = true;
            m_CurrentSysmanSettings.WirelessNetworkEnabled = true;
            // The subcontrol is disabled and hidden here, yet Load still initializes it.
            SysmanSettingsControl.Enabled = false;
            SysmanSettingsControl.Visible = false;

        }

        /// <summary>
        /// Message initialization
        /// </summary>
        private void PropertiesControl_Load(object sender, System.EventArgs e)
        {
            // subscribe to driver events
            m_driver.OnModeChanged += OnModeChanged;

            // request current state
            m_driver.GetProperties();

            SysmanSettingsControl.InitializeSettings(m_CurrentSysmanSettings);
        }

        /// <summary>
        /// Cleanup resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, managed members such as the driver subscription are left
            // untouched.
            if (disposing)
            {
                // unsubscribe when form disposed
                m_driver.OnModeChanged -= OnModeChanged;

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkBox_localAmp = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SysmanSettingsControl = new Quasario.Common.Driver.SysmanSettings();
            this.SuspendLayout();
            // 
            // checkBox_localAmp
            // 
            this.checkBox_localAmp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBox_localAmp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_localAmp.Location = new System.Drawing.Point(32, 16);
            this.checkBox_localAmp.Name = "checkBox_localAmp";
            this.checkBox_localAmp.Size = new System.Drawing.Size(120, 24);
            this.checkBox_localAmp.TabIndex = 1;
            this.checkBox_localAmp.Text = "Local Amp Mode";
            this.toolTip1.SetToolTip(this.checkBox_localAmp, "When checked, the Speaker Point will be configured as a stand-alonge amplifier, a" +
                    "nd will not be able to stream audio from the input.");
            this.checkBox_localAmp.CheckedChanged += new System.EventHandler(this.checkBox_localAmp_CheckedChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 1000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // SysmanSettingsControl
            // 
            this.SysmanSettingsControl.BackColor = System.Drawing.SystemColors.Window;
            this.SysmanSettingsControl.Location = new System.Drawing.Point(32, 48);
            this.SysmanSettingsControl.Name = "SysmanSettingsControl";
            this.SysmanSettingsControl.Size = new System.Drawing.Size(352, 536);
            this.SysmanSettingsControl.TabIndex = 2;
            // 
            // PropertiesControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(340, 480);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.SysmanSettingsControl);
            this.Controls.Add(this.checkBox_localAmp);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(415, 568);
            this.Load += new System.EventHandler(this.PropertiesControl_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The Checked setter raises CheckedChanged only when the value actually changes, so a
        /// report that flips the box also sends SET_MODE back with the same mode.
        /// </summary>
        private void OnModeChanged(Mode mode)
        {
            // update checkbox state to match driver state
            checkBox_localAmp.Checked = (mode == Mode.LocalAmp);
            Invalidate();
        }

        private void checkBox_localAmp_CheckedChanged(object sender, System.EventArgs e)
        {
            // notify driver of change to checkbox control
            DriverCommand command = new DriverCommand("SET_MODE");
            // A checked box sends MODE=LOCAL and an unchecked one sends MODE=NORMAL, as a STRING
            // parameter.
            command.AddStaticParameter("MODE", "STRING", (checkBox_localAmp.Checked) ? "LOCAL" : "NORMAL");
            m_driver.DataToDriver(command.Data);
        }

        #endregion
    }
}
