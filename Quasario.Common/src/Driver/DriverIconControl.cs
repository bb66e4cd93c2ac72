using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Common.Driver
{
	/// <summary>
	/// A driver as the Design view shows it: its name and a state text beside it. A double-click
	/// opens its controls, if it has any. Each driver's IconControl supplies the state text and
	/// calls UpdateState when it changes.
	/// </summary>
	public abstract class DriverIconControl : UserControl
	{
		private Label labelName;
		protected Label labelState;

		private readonly DriverBase m_driver;

		protected DriverIconControl(DriverBase driver, DockStyle stateDock, int stateWidth)
		{
			m_driver = driver;
			this.labelName = new Label();
			this.labelState = new Label();
			this.SuspendLayout();
			this.labelName.Dock = DockStyle.Fill;
			this.labelName.TextAlign = ContentAlignment.MiddleLeft;
			this.labelName.UseMnemonic = false;
			this.labelName.Name = "labelName";
			this.labelName.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.labelState.Dock = stateDock;
			this.labelState.TextAlign = stateDock == DockStyle.Left ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleRight;
			this.labelState.Name = "labelState";
			this.labelState.Size = new Size(stateWidth, 32);
			this.labelState.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.BackColor = Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelState);
			this.Name = "IconControl";
			this.Size = new Size(320, 32);
			this.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);

			labelName.Text = m_driver.Name;
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
		}

		protected abstract string StateText { get; }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The driver may raise its events from another thread, so the call is marshalled to the
		/// UI thread before any control is touched.
		/// </summary>
		protected void UpdateState()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(UpdateState));
				return;
			}
			labelState.Text = StateText;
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

		private void IconControl_DoubleClick(object sender, EventArgs e)
		{
			Control control = m_driver.ControlControl;
			if (control == null)
				return;
			FormPopup f = new FormPopup();
			f.AddControl(control);
			f.Text = m_driver.Name;
			f.MaximizeBox = false;
			f.ShowDialog();
		}
	}
}
