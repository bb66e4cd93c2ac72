using System;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace blind_obdanex_zigbee
{
	/// <summary>
	/// The shade controller as the Design view shows it: its name and the position of each port's
	/// motor, e.g. "A:50% B:0%".
	/// </summary>
	public class IconControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelStatus;

		private readonly Driver m_driver;

		public IconControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;

			labelName.Text = m_driver.Name;
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			m_driver.PropertyChanged += new EventHandlerProperty(OnStatusChanged);
			m_driver.GetStatus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
				m_driver.PropertyChanged -= new EventHandlerProperty(OnStatusChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelName.UseMnemonic = false;
			this.labelName.Name = "labelName";
			this.labelStatus.Dock = System.Windows.Forms.DockStyle.Right;
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(120, 32);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelStatus);
			this.Name = "IconControl";
			this.Size = new System.Drawing.Size(320, 32);
			this.ResumeLayout(false);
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

		private void OnStatusChanged(Property prop, object val)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandlerProperty(OnStatusChanged), new object[] {prop, val});
				return;
			}
			if (prop == Property.status)
				labelStatus.Text = string.Format("A:{0}% B:{1}%", m_driver.m_motorPositionPct[0], m_driver.m_motorPositionPct[1]);
		}
	}
}
