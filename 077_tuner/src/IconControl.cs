using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace tuner
{
	/// <summary>
	/// The tuner as the Design view shows it: its name, and its input and channel while it is on. A
	/// double-click opens its controls.
	/// </summary>
	public class IconControl : UserControl
	{
		private Label labelName;
		private Label labelState;
		private readonly Driver m_driver;

		public IconControl(Driver driver)
		{
			InitializeComponent();
			m_driver = driver;

			labelName.Text = m_driver.Name;
			m_driver.PowerChanged += new EventHandlerPowerChanged(UpdateState);
			m_driver.InputChanged += new EventHandlerInputChanged(UpdateState);
			m_driver.ChannelChanged += new EventHandlerChannelChanged(UpdateState);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			UpdateState();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PowerChanged -= new EventHandlerPowerChanged(UpdateState);
				m_driver.InputChanged -= new EventHandlerInputChanged(UpdateState);
				m_driver.ChannelChanged -= new EventHandlerChannelChanged(UpdateState);
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new Label();
			this.labelState = new Label();
			this.SuspendLayout();
			this.labelName.Dock = DockStyle.Fill;
			this.labelName.TextAlign = ContentAlignment.MiddleLeft;
			this.labelName.UseMnemonic = false;
			this.labelName.Name = "labelName";
			this.labelName.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.labelState.Dock = DockStyle.Right;
			this.labelState.TextAlign = ContentAlignment.MiddleRight;
			this.labelState.Name = "labelState";
			this.labelState.Size = new Size(96, 32);
			this.labelState.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.BackColor = Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelState);
			this.Name = "IconControl";
			this.Size = new Size(320, 32);
			this.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);
		}

		private void UpdateState()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerPowerChanged(UpdateState));
				return;
			}
			labelState.Text = m_driver.PowerState ? m_driver.CurrentInput + " " + m_driver.CurrentChannel : "Off";
		}

		private void OnNameChanged(string name)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new NameChangedEventHandler(OnNameChanged), new object[] { name });
				return;
			}
			labelName.Text = name;
		}

		private void IconControl_DoubleClick(object sender, EventArgs e)
		{
			FormPopup f = new FormPopup();
			f.AddControl(m_driver.ControlControl);
			f.Text = m_driver.Name;
			f.ShowDialog();
		}
	}
}
