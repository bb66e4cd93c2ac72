using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer
{
	/// <summary>
	/// The first choice after start-up: a Director on the network, one reached by Remote Access,
	/// the virtual Director on this machine, or exit. Result holds the choice.
	/// </summary>
	public class StartupForm : Form
	{
		public enum Results
		{
			Exit,
			Local,
			Remote,
			Virtual
		}

		protected Button m_localButton;
		protected Button m_remoteButton;
		protected Button m_virtualButton;
		protected Button m_exitlButton;
		/// <summary>
		/// Result stays Exit unless a button sets it.
		/// </summary>
		private Results m_result = Results.Exit;

		public StartupForm()
		{
			m_localButton = new Button();
			m_remoteButton = new Button();
			m_virtualButton = new Button();
			m_exitlButton = new Button();
			this.SuspendLayout();
			m_localButton.Location = new Point(40, 176);
			m_localButton.Size = new Size(128, 96);
			m_localButton.Text = "Connect to a &Director on the network";
			m_localButton.Click += new EventHandler(OnClickLocal);
			m_remoteButton.Location = new Point(256, 176);
			m_remoteButton.Size = new Size(128, 96);
			m_remoteButton.Text = "Connect by &Remote Access";
			m_remoteButton.Click += new EventHandler(OnClickRemote);
			m_virtualButton.Location = new Point(472, 176);
			m_virtualButton.Size = new Size(128, 96);
			m_virtualButton.Text = "Work with the &virtual Director";
			m_virtualButton.Click += new EventHandler(OnClickVirtual);
			m_exitlButton.Location = new Point(536, 432);
			m_exitlButton.Size = new Size(88, 32);
			m_exitlButton.Text = "E&xit";
			m_exitlButton.Click += new EventHandler(OnClickExit);
			// Esc presses the Exit button, which also goes through Choose.
			this.CancelButton = m_exitlButton;
			this.ClientSize = new Size(640, 480);
			// With no control box there is no close button, so the buttons are the intended way
			// out.
			this.ControlBox = false;
			this.Controls.Add(m_localButton);
			this.Controls.Add(m_remoteButton);
			this.Controls.Add(m_virtualButton);
			this.Controls.Add(m_exitlButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Application.ProductName;
			this.ResumeLayout(false);
		}

		public Results Result
		{
			get { return m_result; }
		}

		/// <summary>
		/// Every choice, Exit included, closes with DialogResult.OK, so callers must read Result
		/// rather than DialogResult.
		/// </summary>
		private void Choose(Results result)
		{
			m_result = result;
			DialogResult = DialogResult.OK;
		}

		private void OnClickLocal(object sender, EventArgs e)
		{
			Choose(Results.Local);
		}

		private void OnClickRemote(object sender, EventArgs e)
		{
			Choose(Results.Remote);
		}

		private void OnClickVirtual(object sender, EventArgs e)
		{
			Choose(Results.Virtual);
		}

		private void OnClickExit(object sender, EventArgs e)
		{
			Choose(Results.Exit);
		}
	}
}
