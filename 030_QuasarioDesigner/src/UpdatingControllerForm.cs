using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Designer
{
	/// <summary>
	/// Shown while a Director restarts after an update. It searches for the Director with UUID
	/// every few seconds and closes with OK, with Address set, once that Director answers.
	/// </summary>
	public class UpdatingControllerForm : Form
	{
		private Label m_label;
		private ProgressBar m_progress;
		private Button m_cancelButton;
		private Timer m_searchTimer;

		private string m_uuid;
		private string m_address;
		private DesignerForm m_designerForm;

		public UpdatingControllerForm()
		{
			m_label = new Label();
			m_progress = new ProgressBar();
			m_cancelButton = new Button();
			m_searchTimer = new Timer();
			this.SuspendLayout();
			m_label.Location = new Point(12, 12);
			m_label.Size = new Size(336, 32);
			m_label.Text = "The Director is being updated. Waiting for it to restart...";
			m_progress.Location = new Point(12, 48);
			m_progress.Size = new Size(336, 16);
			m_progress.Style = ProgressBarStyle.Marquee;
			m_cancelButton.DialogResult = DialogResult.Cancel;
			m_cancelButton.Location = new Point(273, 76);
			m_cancelButton.Text = "Cancel";
			m_searchTimer.Interval = 5000;
			m_searchTimer.Tick += new EventHandler(OnSearchTimer);
			this.CancelButton = m_cancelButton;
			this.ClientSize = new Size(360, 110);
			this.ControlBox = false;
			this.Controls.Add(m_label);
			this.Controls.Add(m_progress);
			this.Controls.Add(m_cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Updating Director";
			this.Load += new EventHandler(OnLoad);
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SSDP.NewController -= new NewControllerEventHandler(OnNewController);
				m_searchTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		// A closed dialog is not disposed, and the SSDP thread would invoke on it once the Director answers again.
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			SSDP.NewController -= new NewControllerEventHandler(OnNewController);
			m_searchTimer.Stop();
			base.OnFormClosed(e);
		}

		public string UUID
		{
			get { return m_uuid; }
			set { m_uuid = value; }
		}

		/// <summary>
		/// The window that reconnects once this form closes.
		/// </summary>
		public DesignerForm DesignerForm
		{
			set { m_designerForm = value; }
		}

		/// <summary>
		/// Null until the Director has answered.
		/// </summary>
		public string Address
		{
			get { return m_address; }
		}

		private void OnLoad(object sender, EventArgs e)
		{
			SSDP.NewController += new NewControllerEventHandler(OnNewController);
			SSDP.SearchForControllers();
			m_searchTimer.Start();
		}

		private void OnSearchTimer(object sender, EventArgs e)
		{
			SSDP.SearchForControllers();
		}

		// Raised on the SSDP thread.
		private void OnNewController(string uuid, string ipAddress)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new NewControllerEventHandler(OnNewController), new object[] { uuid, ipAddress });
				return;
			}
			if (uuid == m_uuid && m_address == null)
			{
				m_address = ipAddress;
				m_searchTimer.Stop();
				DialogResult = DialogResult.OK;
			}
		}
	}
}
