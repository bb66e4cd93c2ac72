using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer
{
	/// <summary>
	/// Shown by the main window while it starts up, and closed at the end of its Load.
	/// </summary>
	public class SplashForm : Form
	{
		private Label m_nameLabel;
		private Label m_loadingLabel;

		public SplashForm()
		{
			m_nameLabel = new Label();
			m_loadingLabel = new Label();
			this.SuspendLayout();
			m_nameLabel.Font = new Font("Arial", 20F, FontStyle.Bold);
			m_nameLabel.ForeColor = Color.White;
			m_nameLabel.Location = new Point(16, 40);
			m_nameLabel.Size = new Size(368, 48);
			m_nameLabel.Text = Application.ProductName;
			m_nameLabel.TextAlign = ContentAlignment.MiddleCenter;
			m_loadingLabel.ForeColor = Color.White;
			m_loadingLabel.Location = new Point(16, 112);
			m_loadingLabel.Size = new Size(368, 24);
			m_loadingLabel.Text = "Loading...";
			m_loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.BackColor = Color.FromArgb(4, 57, 148);
			this.ClientSize = new Size(400, 180);
			this.Controls.Add(m_nameLabel);
			this.Controls.Add(m_loadingLabel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// The main window keeps the message loop busy while it starts, so paint at once.
			if (Visible)
				Update();
		}
	}
}
