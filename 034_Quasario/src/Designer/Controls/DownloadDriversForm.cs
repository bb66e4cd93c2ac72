/*
 * Downloads device data for each search result in turn and collects what comes back, showing a
 * progress bar and a status line. OnLoad sizes the bar and queues GetNextDriver. Each call starts
 * one asynchronous web request, and its callback, moved back to the UI thread, stores any non-null
 * ConfigInfo in Drivers and calls GetNextDriver again. When the index passes the last result, a
 * timer closes the dialog with OK; Cancel aborts the pending request and closes with Cancel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Designer.Controls
{
	public class DownloadDriversForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Label m_statusLabel;
		private System.ComponentModel.IContainer components;

		ArrayList m_drivers = new ArrayList();
		ArrayList m_results;
		System.Windows.Forms.Timer m_timer;
		int m_index;
		/// <summary>
		/// Handle of the request in flight, which Cancel passes to Abort.
		/// </summary>
		IAsyncResult m_result;

		public DownloadDriversForm(ArrayList results)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_results = results;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_statusLabel = new System.Windows.Forms.Label();
			this.m_timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// m_progressBar
			// 
			this.m_progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_progressBar.Location = new System.Drawing.Point(8, 32);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(288, 16);
			this.m_progressBar.TabIndex = 5;
			this.m_progressBar.Visible = false;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(221, 56);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 6;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.Click += new System.EventHandler(this.OnClickCancel);
			// 
			// m_statusLabel
			// 
			this.m_statusLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_statusLabel.Location = new System.Drawing.Point(8, 8);
			this.m_statusLabel.Name = "m_statusLabel";
			this.m_statusLabel.Size = new System.Drawing.Size(288, 23);
			this.m_statusLabel.TabIndex = 7;
			this.m_statusLabel.Text = "Downloading...";
			this.m_statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_timer
			// 
			this.m_timer.Interval = 500;
			this.m_timer.Tick += new System.EventHandler(this.OnTimerTick);
			// 
			// DownloadDriversForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 88);
			this.ControlBox = false;
			this.Controls.Add(this.m_statusLabel);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DownloadDriversForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Downloading Drivers";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		public ArrayList Drivers
		{
			get{return m_drivers;}
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			m_progressBar.Show();
			m_progressBar.Value = 0;
			// There is one step per result plus a final step, because GetNextDriver raises Value
			// on every call. For 2 results, Maximum is 3, and the three calls lift Value to 1, 2
			// and then 3 when nothing is left.
			m_progressBar.Maximum = m_results.Count + 1;
			m_index = 0;
			// Deferred with BeginInvoke so the first request starts after the load handler has
			// returned.
			BeginInvoke(new MethodInvoker(GetNextDriver));
		}

		private void GetNextDriver()
		{
			m_progressBar.Value += 1;

			if(m_index < m_results.Count)
			{
				DriverSearchResult result = m_results[m_index++] as DriverSearchResult;
				if(result != null)
				{
					m_statusLabel.Text = string.Format("{0} of {1}: Downloading {2}...", m_index, m_results.Count, result.Name);
					m_result = C4System.Instance.ConfigDataManager.GetDeviceDataFromWebAsync(result.Filename, new DeviceDataAsyncCallback(OnDeviceDataCallback));
				}
			}
			else
			{
				// The bar is full at this point; the 500 ms timer closes the dialog on its first
				// tick.
				m_timer.Enabled = true;
			}
		}
		private void OnDeviceDataCallback(ConfigInfo info)
		{
			// The callback can arrive on another thread, so it is re-posted to the UI thread
			// before it touches controls or m_drivers.
			if(InvokeRequired)
			{
				BeginInvoke(new DeviceDataAsyncCallback(OnDeviceDataCallback), new object[] { info });
				return;
			}

			if(info != null)
			{
				m_drivers.Add(info);
			}
			
			// A null result is skipped, but the chain still moves on to the next entry.
			GetNextDriver();
		}

		private void OnTimerTick(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnClickCancel(object sender, System.EventArgs e)
		{
			if(m_result != null)
			{
				C4System.Instance.ConfigDataManager.Abort(m_result);
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}
	}
}
