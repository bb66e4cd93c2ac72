namespace Quasario.Designer.Design
{
	using System;
	using System.Windows.Forms;

	using Quasario.Client;

	/// <summary>
	/// Properties of the project root: its name and images, the controller's time zone and the
	/// locales on the controller.
	/// </summary>
	public class ProjectProperties : System.Windows.Forms.UserControl
	{
		private ItemProperties m_itemProperties;
		private System.Windows.Forms.Panel m_buttonPanel;
		private System.Windows.Forms.Button m_timeZoneButton;
		private System.Windows.Forms.Button m_localeButton;

		public ProjectProperties()
		{
			InitializeComponent();

			// Set after InitializeComponent, which is what creates m_itemProperties.
			m_itemProperties.SystemItem = C4System.Instance.SystemRoot;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.m_itemProperties = new Quasario.Designer.Design.ItemProperties();
			this.m_buttonPanel = new System.Windows.Forms.Panel();
			this.m_timeZoneButton = new System.Windows.Forms.Button();
			this.m_localeButton = new System.Windows.Forms.Button();
			this.m_buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_itemProperties
			// 
			this.m_itemProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_itemProperties.Name = "m_itemProperties";
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Controls.Add(this.m_localeButton);
			this.m_buttonPanel.Controls.Add(this.m_timeZoneButton);
			this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_buttonPanel.Name = "m_buttonPanel";
			this.m_buttonPanel.Size = new System.Drawing.Size(496, 32);
			// 
			// m_timeZoneButton
			// 
			this.m_timeZoneButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_timeZoneButton.Location = new System.Drawing.Point(8, 4);
			this.m_timeZoneButton.Name = "m_timeZoneButton";
			this.m_timeZoneButton.Size = new System.Drawing.Size(128, 23);
			this.m_timeZoneButton.Text = "Change Time Zone...";
			this.m_timeZoneButton.Click += new System.EventHandler(this.OnClickTimeZone);
			// 
			// m_localeButton
			// 
			this.m_localeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_localeButton.Location = new System.Drawing.Point(144, 4);
			this.m_localeButton.Name = "m_localeButton";
			this.m_localeButton.Size = new System.Drawing.Size(128, 23);
			this.m_localeButton.Text = "Add Locale...";
			this.m_localeButton.Click += new System.EventHandler(this.OnClickAddLocale);
			// 
			// ProjectProperties
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.m_itemProperties);
			this.Controls.Add(this.m_buttonPanel);
			this.Name = "ProjectProperties";
			this.Size = new System.Drawing.Size(496, 456);
			this.m_buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The zone list and the current zone come from the controller's system manager (port
		/// 5800); the chosen zone is set through the controller, which then reboots.
		/// </summary>
		private void OnClickTimeZone(object sender, EventArgs e)
		{
			Controller controller = C4System.Instance.Controller;
			SysManager sysman = new SysManager();
			// If the connection fails, the dialog never opens and nothing is sent to the
			// controller.
			if (!sysman.Connect(controller.IPAddress, 5800))
			{
				MessageBox.Show(this, "Unable to read the time zones from the controller.", "Edit Time Zone", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			EditTimeZoneForm form = new EditTimeZoneForm();
			form.Timezones = sysman.Timezones;
			// The zone list and current zone are copied into the form before Close, so the
			// connection is not held open while the dialog is shown.
			form.Timezone = Convert.ToString(sysman.Timezone).Trim();
			sysman.Close();

			// An empty zone is never sent. SetTimeZone runs only on OK with a non-empty name.
			if (form.ShowDialog(this) == DialogResult.OK && form.Timezone.Length > 0)
			{
				controller.SetTimeZone(form.Timezone);
			}
			form.Dispose();
		}

		private void OnClickAddLocale(object sender, EventArgs e)
		{
			AddLocaleForm form = new AddLocaleForm();
			form.ShowDialog(this);
			form.Dispose();
		}
	}
}
