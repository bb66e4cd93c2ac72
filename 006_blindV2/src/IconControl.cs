using System;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace blindV2
{
	/// <summary>
	/// The blinds as the Design view shows them: their name and whether they are open. A
	/// double-click opens their controls.
	/// </summary>
	public class IconControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelPosition;

		private readonly Driver m_driver;

		public IconControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;

			labelName.Text = m_driver.Name;
			m_driver.PositionChanged += new EventHandlerPositionChanged(OnPositionChanged);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			m_driver.EnsureInitialized();
			OnPositionChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PositionChanged -= new EventHandlerPositionChanged(OnPositionChanged);
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelPosition = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelName.UseMnemonic = false;
			this.labelName.Name = "labelName";
			this.labelName.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.labelPosition.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.Size = new System.Drawing.Size(56, 32);
			this.labelPosition.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelPosition);
			this.Name = "IconControl";
			this.Size = new System.Drawing.Size(320, 32);
			this.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);
		}

		private void OnPositionChanged()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandlerPositionChanged(OnPositionChanged));
				return;
			}
			labelPosition.Text = m_driver.IsOpen ? "Open" : "Closed";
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
