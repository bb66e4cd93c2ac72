using System;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Sysman
{
	/// <summary>
	/// Runs the device's wireless test with the wizard's settings and shows its progress. The
	/// button cancels the test while it runs and closes the form once it has finished.
	/// </summary>
	public class TestWirelessForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_statusLabel;
		private System.Windows.Forms.Button m_button;
		private SysManager m_sysman;
		private SysManager.AccessPoint m_ap;
		private string m_addressType;
		private string m_address;
		private bool m_finished = false;

		public TestWirelessForm(SysManager sysman, SysManager.AccessPoint ap, string addressType, string address)
		{
			m_sysman = sysman;
			m_ap = ap;
			m_addressType = addressType;
			m_address = address;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_statusLabel = new System.Windows.Forms.Label();
			this.m_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.m_statusLabel.Location = new System.Drawing.Point(16, 16);
			this.m_statusLabel.Size = new System.Drawing.Size(328, 64);
			this.m_statusLabel.Text = "Testing the wireless settings...";
			this.m_button.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_button.Location = new System.Drawing.Point(269, 88);
			this.m_button.Size = new System.Drawing.Size(75, 23);
			this.m_button.Text = "Cancel";
			this.m_button.Click += new System.EventHandler(this.OnClickButton);
			this.ClientSize = new System.Drawing.Size(360, 124);
			this.ControlBox = false;
			this.Controls.Add(this.m_statusLabel);
			this.Controls.Add(this.m_button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TestWirelessForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Test Wireless Settings";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Starts the test once the form is shown. Status arrives through OnTestStatus,
			// possibly on another thread.
			m_sysman.TestWireless(m_ap, m_addressType, m_address, new TestWirelessCallback(OnTestStatus));
		}

		/// <summary>
		/// Called from the test's thread-pool thread, so it is passed on to the form's thread.
		/// </summary>
		private void OnTestStatus(string status, bool finished)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke queues the update and returns, so the test's thread never waits for
				// the form.
				this.BeginInvoke(new TestWirelessCallback(OnTestStatus), new object[] { status, finished });
			}
			else
			{
				m_statusLabel.Text = status;
				if (finished)
				{
					// From here the button closes the form instead of cancelling. ControlBox is
					// off, so this button is the only way out.
					m_finished = true;
					m_button.Text = "Close";
					m_button.Enabled = true;
				}
			}
		}

		private void OnClickButton(object sender, System.EventArgs e)
		{
			if (m_finished)
			{
				Close();
			}
			else
			{
				// Only raises the flag. The button stays disabled until the test reports finished.
				m_sysman.CancelTestWireless = true;
				m_button.Enabled = false;
			}
		}
	}
}
