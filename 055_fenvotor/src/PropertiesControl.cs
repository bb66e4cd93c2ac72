/*
 * A user control that shows and edits two driver settings: whether the "Now Playing" queue is
 * cleared when playback finishes, and the delay in minutes before it is cleared. On load it
 * subscribes UpdateScreen to the driver's UpdateDisplay event, asks the driver for its settings
 * and refreshes itself. UpdateScreen copies the driver's values into the controls, and each user
 * edit is sent straight back to the driver. Dispose removes the event subscription.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace fenvotor
{
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox ClearPlaylist_checkbox;
		private System.Windows.Forms.Label ClearAfter_label;
		private System.Windows.Forms.Label Minutes_label;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.NumericUpDown DelayMinutes_UpDown;

		/// <summary>
		/// Only the constructor taking a Driver sets this, and OnLoad, UpdateScreen, Dispose and
		/// the handlers all read it.
		/// </summary>
		readonly private Driver m_driver;

		public PropertiesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public PropertiesControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_driver = driver;
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Removing the handler stops the driver's event from keeping a reference to this
			// control after disposal.
			if (disposing)
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(UpdateScreen);
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ClearPlaylist_checkbox = new System.Windows.Forms.CheckBox();
			this.DelayMinutes_UpDown = new System.Windows.Forms.NumericUpDown();
			this.ClearAfter_label = new System.Windows.Forms.Label();
			this.Minutes_label = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.DelayMinutes_UpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// ClearPlaylist_checkbox
			// 
			this.ClearPlaylist_checkbox.Checked = true;
			this.ClearPlaylist_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ClearPlaylist_checkbox.Location = new System.Drawing.Point(16, 16);
			this.ClearPlaylist_checkbox.Name = "ClearPlaylist_checkbox";
			this.ClearPlaylist_checkbox.Size = new System.Drawing.Size(312, 24);
			this.ClearPlaylist_checkbox.TabIndex = 0;
			this.ClearPlaylist_checkbox.Text = "Clear \"Now Playing\" queue when playback is finished";
			this.ClearPlaylist_checkbox.Click += new System.EventHandler(this.ClearPlaylist_checkbox_Click);
			// 
			// DelayMinutes_UpDown
			// 
			this.DelayMinutes_UpDown.Location = new System.Drawing.Point(88, 64);
			this.DelayMinutes_UpDown.Maximum = new System.Decimal(new int[] {
																				1440,
																				0,
																				0,
																				0});
			this.DelayMinutes_UpDown.Name = "DelayMinutes_UpDown";
			this.DelayMinutes_UpDown.Size = new System.Drawing.Size(48, 20);
			this.DelayMinutes_UpDown.TabIndex = 1;
			this.DelayMinutes_UpDown.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.DelayMinutes_UpDown.Leave += new System.EventHandler(this.DelayMinutes_UpDown_Leave);
			this.DelayMinutes_UpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DelayMinutes_UpDown_MouseUp);
			// 
			// ClearAfter_label
			// 
			this.ClearAfter_label.Location = new System.Drawing.Point(24, 64);
			this.ClearAfter_label.Name = "ClearAfter_label";
			this.ClearAfter_label.Size = new System.Drawing.Size(64, 24);
			this.ClearAfter_label.TabIndex = 2;
			this.ClearAfter_label.Text = "Clear after";
			// 
			// Minutes_label
			// 
			this.Minutes_label.Location = new System.Drawing.Point(144, 64);
			this.Minutes_label.Name = "Minutes_label";
			this.Minutes_label.Size = new System.Drawing.Size(100, 16);
			this.Minutes_label.TabIndex = 3;
			this.Minutes_label.Text = "minutes";
			// 
			// PropertiesControl
			// 
			this.Controls.Add(this.Minutes_label);
			this.Controls.Add(this.ClearAfter_label);
			this.Controls.Add(this.DelayMinutes_UpDown);
			this.Controls.Add(this.ClearPlaylist_checkbox);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(376, 144);
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.DelayMinutes_UpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// Called when the property control is created
		private void OnLoad(object sender, System.EventArgs e) 
		{
			DelayMinutes_UpDown.Value = m_driver.PlaylistClearDelay;
			// Subscribing before GetSettings means an UpdateDisplay raised in response is not
			// missed.
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(UpdateScreen);
			m_driver.GetSettings();
			UpdateScreen();
		}

		private void UpdateScreen()
		{
			// Invoke reruns this method on the thread that owns the control and waits for it,
			// because WinForms controls must be changed only from that thread.
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandlerDisplayUpdate(UpdateScreen));
				return;
			}

			ClearPlaylist_checkbox.Checked = m_driver.HasPlaylistClear;
			// The delay box and its two labels are enabled only while clearing is on.
			DelayMinutes_UpDown.Enabled = m_driver.HasPlaylistClear;
			ClearAfter_label.Enabled = m_driver.HasPlaylistClear;
			Minutes_label.Enabled = m_driver.HasPlaylistClear;
			// The box only accepts 0 to 1440, so a delay outside that range makes this setter
			// throw.
			DelayMinutes_UpDown.Value = m_driver.PlaylistClearDelay;
		}

		#region Private Methods

		private void ClearPlaylist_checkbox_Click(object sender, System.EventArgs e)
		{
			m_driver.SetPlaylistClearFlag(ClearPlaylist_checkbox.Checked);
		}

		/// <summary>
		/// Mouse-up catches changes made by clicking the spin arrows.
		/// </summary>
		private void DelayMinutes_UpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_driver.SetPlaylistClearDelay(DelayMinutes_UpDown.Value);
		}

		/// <summary>
		/// Leave catches a typed value once focus moves away.
		/// </summary>
		private void DelayMinutes_UpDown_Leave(object sender, System.EventArgs e)
		{
			m_driver.SetPlaylistClearDelay(DelayMinutes_UpDown.Value);
		}

		#endregion
	}
}
