using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace thermostatV2
{
	/// <summary>
	/// The thermostat as the Design view shows it: its name and current temperature. A double-click
	/// opens its controls.
	/// </summary>
	public class IconControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelTemp;

		private readonly Driver m_driver;

		public IconControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;

			labelName.Text = m_driver.Name;
			m_driver.UpdateDisplay += new UpdateDisplayHandler(UpdateIconControlDisplay);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			m_driver.QueryThermostatInfo(false);
			UpdateIconControlDisplay();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				m_driver.UpdateDisplay -= new UpdateDisplayHandler(UpdateIconControlDisplay);
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelTemp = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelName.UseMnemonic = false;
			this.labelName.Name = "labelName";
			this.labelName.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			// 
			// labelTemp
			// 
			this.labelTemp.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.labelTemp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelTemp.Name = "labelTemp";
			this.labelTemp.Size = new System.Drawing.Size(64, 32);
			this.labelTemp.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			// 
			// IconControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelTemp);
			this.Name = "IconControl";
			this.Size = new System.Drawing.Size(320, 32);
			this.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The driver may raise UpdateDisplay from another thread, so the call is marshalled to the
		/// UI thread before any control is touched.
		/// </summary>
		private void UpdateIconControlDisplay()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new UpdateDisplayHandler(UpdateIconControlDisplay));
				return;
			}
			labelTemp.Text = m_driver.CurrentTemperatureStr;
		}

		private void OnNameChanged(string name)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new NameChangedEventHandler(OnNameChanged), new object[] {name});
				return;
			}
			labelName.Text = name;
		}

		private void IconControl_DoubleClick(object sender, System.EventArgs e)
		{
			FormPopup f = new FormPopup();
			f.AddControl(m_driver.ControlControl);
			f.Text = m_driver.Name;
			f.MaximizeBox = false;
			f.ShowDialog();
		}
	}
}
