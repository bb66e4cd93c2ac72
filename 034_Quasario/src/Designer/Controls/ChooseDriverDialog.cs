/*
 * Hosts a driver-search control that fills a modal form and is limited to one proxy type. When the
 * search raises its selection event, the chosen config is stored, the result is set to OK and the
 * form closes, so callers read ConfigInfo after ShowDialog returns OK.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using log4net;

using Quasario.Client;

namespace Quasario.Designer.Controls
{
	public class ChooseDriverDialog : Form
	{
        private DriverSearch driverSearch1;
        private System.ComponentModel.Container components = null;

		private Quasario.Client.ConfigInfo m_info;

		public ChooseDriverDialog(ProxyConfigInfo type)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            Icon = Utility.LoadApplicationIcon();

            // Set after InitializeComponent, because driverSearch1 is only created there.
            this.driverSearch1.LimitType = type;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChooseDriverDialog));
            this.driverSearch1 = new Quasario.Designer.Controls.DriverSearch();
            this.SuspendLayout();
            // 
            // driverSearch1
            // 
            this.driverSearch1.BackColor = System.Drawing.SystemColors.Control;
            this.driverSearch1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.driverSearch1.DockPadding.All = 8;
            this.driverSearch1.EnableDragDrop = false;
            this.driverSearch1.Location = new System.Drawing.Point(0, 0);
            this.driverSearch1.Name = "driverSearch1";
            this.driverSearch1.Size = new System.Drawing.Size(304, 422);
            this.driverSearch1.TabIndex = 0;
            this.driverSearch1.DriverSelected += new Quasario.Designer.Controls.DriverSelectedEventHandler(this.OnDriverSelected);
            // 
            // ChooseDriverDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(304, 422);
            this.Controls.Add(this.driverSearch1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseDriverDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select the Driver";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Stays null unless a driver was selected, for example if the dialog is closed from the
        /// title bar.
        /// </summary>
        public ConfigInfo ConfigInfo { get { return m_info; } }
        private void OnDriverSelected(ConfigInfo info)
        {
            m_info = info;
            DialogResult = DialogResult.OK;
            Close();
        }

	}
}
