using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace tv
{
	/// <summary>
	/// The television as the Design view shows it: its name and whether it is on. A double-click
	/// opens its remote.
	/// </summary>
	public class IconControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelPower;

		private readonly Driver m_driver;

		public IconControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;

			labelName.Text = m_driver.Name;
			m_driver.PowerChanged += new EventHandlerPowerChanged(OnPowerChanged);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			OnPowerChanged();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				m_driver.PowerChanged -= new EventHandlerPowerChanged(OnPowerChanged);
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelPower = new System.Windows.Forms.Label();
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
			// labelPower
			// 
			this.labelPower.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.labelPower.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelPower.Name = "labelPower";
			this.labelPower.Size = new System.Drawing.Size(48, 32);
			this.labelPower.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			// 
			// IconControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelPower);
			this.Name = "IconControl";
			this.Size = new System.Drawing.Size(320, 32);
			this.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The driver may raise PowerChanged from another thread, so the call is marshalled to the
		/// UI thread before any control is touched.
		/// </summary>
		private void OnPowerChanged()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandlerPowerChanged(OnPowerChanged));
				return;
			}
			labelPower.Text = m_driver.PowerState ? "On" : "Off";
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
