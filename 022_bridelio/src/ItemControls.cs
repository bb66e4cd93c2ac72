using System;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace bridelio
{
	/// <summary>The open/closed conditionals, as "If" or, for a loop, "While" items.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The contact's opened/closed events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}

	/// <summary>The contact as the Design view shows it: its name and its state (Opened/Closed).</summary>
	public class IconControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelState;

		private readonly Driver m_driver;

		public IconControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;

			labelName.Text = m_driver.Name;
			labelState.Text = m_driver.CurrentState.Label;
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			m_driver.StateChanged += new StateChangedEventHandler(OnStateChanged);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
				m_driver.StateChanged -= new StateChangedEventHandler(OnStateChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelState = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelName.UseMnemonic = false;
			this.labelName.Name = "labelName";
			this.labelState.Dock = System.Windows.Forms.DockStyle.Right;
			this.labelState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelState.Name = "labelState";
			this.labelState.Size = new System.Drawing.Size(80, 32);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelState);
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

		private void OnStateChanged(DriverBase driver)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new StateChangedEventHandler(OnStateChanged), new object[] {driver});
				return;
			}
			labelState.Text = m_driver.CurrentState.Label;
		}
	}
}
