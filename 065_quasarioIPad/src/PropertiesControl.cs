/*
 * Shows the ID a Driver reports inside a "Configuration" group box. On Load it subscribes to the
 * driver's OnPropertyChanged event and asks for status. When a reply carries an ID, the handler
 * copies the driver's m_phoneId into the value label on the UI thread. Dispose removes the
 * subscription. With the parameterless constructor there is no driver, so nothing is requested.
 */
using System;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace quasario_IPad
{
    public class PropertiesControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components;
        private readonly Driver m_driver;
        private System.Windows.Forms.GroupBox groupBoxSetup;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.Label labelIDValue;

        public PropertiesControl()
        {
            m_driver = null;

            InitializeComponent();
        }

        public PropertiesControl(Driver driver)
        {
            m_driver = driver;
            InitializeComponent();
        }


        private void PropertiesLoad(object sender, System.EventArgs e)
        {
            // Without a driver the value label stays empty, since no status is ever requested.
            if (m_driver == null)
            {
                return;
            }
            m_driver.OnPropertyChanged += new PropertyChangedDelegate(OnPropertyChangedHandler);
            // Subscribing before this request means a reply that is raised straight away is still
            // seen.
            m_driver.GetStatus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_driver != null)
                {
                    // A new delegate instance still removes the earlier one, because delegates
                    // compare equal by target and method.
                    m_driver.OnPropertyChanged -= new PropertyChangedDelegate(OnPropertyChangedHandler);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxSetup = new System.Windows.Forms.GroupBox();
            this.labelIDValue = new System.Windows.Forms.Label();
            this.labelID = new System.Windows.Forms.Label();
            this.groupBoxSetup.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSetup
            // 
            this.groupBoxSetup.Controls.Add(this.labelIDValue);
            this.groupBoxSetup.Controls.Add(this.labelID);
            this.groupBoxSetup.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSetup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxSetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSetup.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSetup.Name = "groupBoxSetup";
            this.groupBoxSetup.Size = new System.Drawing.Size(432, 95);
            this.groupBoxSetup.TabIndex = 14;
            this.groupBoxSetup.TabStop = false;
            this.groupBoxSetup.Text = "Configuration";
            // 
            // labelIDValue
            // 
            this.labelIDValue.Location = new System.Drawing.Point(86, 24);
            this.labelIDValue.Name = "labelIDValue";
            this.labelIDValue.Size = new System.Drawing.Size(340, 16);
            this.labelIDValue.TabIndex = 7;
            // 
            // labelID
            // 
            this.labelID.Location = new System.Drawing.Point(24, 24);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(71, 16);
            this.labelID.TabIndex = 0;
            this.labelID.Text = "ID";
            // 
            // PropertiesControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBoxSetup);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(432, 160);
            this.Load += new System.EventHandler(this.PropertiesLoad);
            this.groupBoxSetup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void OnPropertyChangedHandler()
        {
            if (InvokeRequired)
            {
                // Re-runs this handler on the control's thread and then returns, so the label is
                // only written from that thread.
                this.Invoke(new PropertyChangedDelegate(OnPropertyChangedHandler));
                return;
            }

            labelIDValue.Text = m_driver.m_phoneId;
        }

        private void buttonDisconnect_Click(object sender, System.EventArgs e)
        {
            DriverCommand cmd = new DriverCommand("DISCONNECT");
            // Sends whatever ID the label currently shows.
            cmd.AddStaticParameter("ID", "STRING", labelIDValue.Text);
            m_driver.DataToDriverEx(cmd.Data);
        }
    }
}
