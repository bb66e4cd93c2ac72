/*
 * Shows a small progress window that applies one properties string to each device in a list, then
 * closes itself. OnLoad sizes the bar to the device count and queues Start on the thread pool.
 * Start reports each device through UpdateStatus, which posts back to the UI thread. With
 * useProtocol set, the string goes to each device's protocol device instead of the device itself;
 * devices without a driver-properties interface are skipped. An exception ends the loop and is
 * logged, and the form still closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using log4net;

using Quasario.Client;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for ApplyPropertiesForm.
	/// </summary>
	public class ApplyPropertiesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Matches UpdateStatus so it can re-post itself through BeginInvoke.
		/// </summary>
		private delegate void UpdateStatusDelegate(int value, string text);

		private System.ComponentModel.Container components;
		private System.Collections.ArrayList m_devices;
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Label m_label;
		private string m_properties;
		private bool m_useProtocol;
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ApplyPropertiesForm( string properties, ArrayList devices, bool useProtocol)
		{
			InitializeComponent();
			m_devices = devices;
			m_properties = properties;
			m_useProtocol = useProtocol;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_progressBar
			// 
			this.m_progressBar.Location = new System.Drawing.Point(8, 32);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(376, 16);
			this.m_progressBar.TabIndex = 0;
			// 
			// m_label
			// 
			this.m_label.Location = new System.Drawing.Point(8, 8);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(376, 23);
			this.m_label.TabIndex = 1;
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ApplyPropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 54);
			this.ControlBox = false;
			this.Controls.Add(this.m_label);
			this.Controls.Add(this.m_progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApplyPropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Updating Properties...";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}

		#region Event Handlers

		private void OnLoad(object sender, System.EventArgs e)
		{
			m_progressBar.Maximum = m_devices.Count;
			m_progressBar.Minimum = 0;
			m_progressBar.Value = 0;
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(Start));
		}
        #endregion
        #region helper functions
		private void Start(object state)
		{
			// Counting from 1 shows the device being worked on. With 3 devices the bar goes 1, 2,
			// 3 and reaches its Maximum of 3.
			int index = 1;
			try
			{
				foreach(ProxyDevice dev in m_devices)
				{
					// Update status
					UpdateStatus(index++, dev.ToString());
					// Change value
					if(m_useProtocol)
					{
						if(dev.ProtocolDevice != null && dev.ProtocolDevice.IDriverProperties != null)
							dev.ProtocolDevice.IDriverProperties.SetProperties(m_properties);
					}
					else if(dev.IDriverProperties != null)
						dev.IDriverProperties.SetProperties(m_properties);
				}
			}
			catch(Exception ex)
			{
				log.Error("Error updating properties", ex);
			}
			// Start runs on a pool thread, so Close is posted to the UI thread.
			this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.Close));
		}
		private void UpdateStatus(int value, string text)
		{
			if(InvokeRequired)
			{
				UpdateStatusDelegate del = new UpdateStatusDelegate(UpdateStatus);
				object[] parms = new object[2];
				parms[0] = value;
				parms[1] = text;
				// BeginInvoke does not block, so the worker goes on without waiting for the
				// repaint.
				BeginInvoke(del, parms);
				return;
			}
			// Only set progress if it's valid
			if(value <= m_progressBar.Maximum)
				m_progressBar.Value = value;
			m_label.Text = text;
			// Forces an immediate repaint so the label shows the current device.
			this.Update();
		}
        #endregion
	}
}
