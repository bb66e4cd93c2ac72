using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace galroto
{
	/// <summary>
	/// The agent's commands for programming: start the controller's diagnostics logging with the
	/// categories checked, or stop it (the commands StartLogging and StopLogging send).
	/// </summary>
	public class CommandsControl : UserControl, ICodeItemControl
	{
		private RadioButton m_startRadioButton;
		private RadioButton m_stopRadioButton;
		private CheckedListBox m_categoriesList;
		private Container components = null;
		private Agent m_agent;

		public event CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl(Agent agent)
		{
			InitializeComponent();
			m_agent = agent;
			// Every category except None is listed. Only Errors starts checked.
			foreach (Agent.LogCatergories category in Enum.GetValues(typeof(Agent.LogCatergories)))
			{
				if (category != Agent.LogCatergories.None)
				{
					m_categoriesList.Items.Add(category, category == Agent.LogCatergories.Errors);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_startRadioButton = new System.Windows.Forms.RadioButton();
			this.m_stopRadioButton = new System.Windows.Forms.RadioButton();
			this.m_categoriesList = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			//
			// m_startRadioButton
			//
			this.m_startRadioButton.AutoSize = true;
			this.m_startRadioButton.Location = new System.Drawing.Point(12, 12);
			this.m_startRadioButton.Name = "m_startRadioButton";
			this.m_startRadioButton.TabIndex = 0;
			this.m_startRadioButton.Text = "Start diagnostics logging of:";
			this.m_startRadioButton.CheckedChanged += new System.EventHandler(this.OnChanged);
			//
			// m_categoriesList
			//
			this.m_categoriesList.CheckOnClick = true;
			this.m_categoriesList.Location = new System.Drawing.Point(30, 36);
			this.m_categoriesList.Name = "m_categoriesList";
			this.m_categoriesList.Size = new System.Drawing.Size(180, 154);
			this.m_categoriesList.TabIndex = 1;
			this.m_categoriesList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_categoriesList_ItemCheck);
			//
			// m_stopRadioButton
			//
			this.m_stopRadioButton.AutoSize = true;
			this.m_stopRadioButton.Location = new System.Drawing.Point(12, 200);
			this.m_stopRadioButton.Name = "m_stopRadioButton";
			this.m_stopRadioButton.TabIndex = 2;
			this.m_stopRadioButton.Text = "Stop diagnostics logging";
			this.m_stopRadioButton.CheckedChanged += new System.EventHandler(this.OnChanged);
			//
			// CommandsControl
			//
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_startRadioButton);
			this.Controls.Add(this.m_categoriesList);
			this.Controls.Add(this.m_stopRadioButton);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(248, 240);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void m_categoriesList_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// The new state is set only after this event: report once it is in place.
			if (IsHandleCreated)
			{
				// BeginInvoke needs a window handle, so no change is reported before the handle
				// exists.
				BeginInvoke(new EventHandler(this.OnChanged), this, EventArgs.Empty);
			}
		}

		private void OnChanged(object sender, EventArgs e)
		{
			// With no listener, no command is built.
			if (CodeItemChanged == null)
			{
				return;
			}
			if (m_startRadioButton.Checked)
			{
				// The checked categories are ORed as flags. With none checked, the command carries
				// the value of None.
				Agent.LogCatergories categories = Agent.LogCatergories.None;
				foreach (Agent.LogCatergories category in m_categoriesList.CheckedItems)
				{
					categories |= category;
				}
				DriverCommand command = new DriverCommand("START_LOGGING");
				command.AddStaticParameter("CATEGORIES", "INTEGER", ((int)categories).ToString());
				CodeItemChanged(CodeItemType.Command, "Start diagnostics logging of " + categories.ToString(), command.Data);
			}
			else if (m_stopRadioButton.Checked)
			{
				CodeItemChanged(CodeItemType.Command, "Stop diagnostics logging", new DriverCommand("STOP_LOGGING").Data);
			}
		}
	}
}
