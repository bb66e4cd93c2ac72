using System.Windows.Forms;

namespace Quasario.Sysman
{
	/// <summary>
	/// Shown in place of the device's control while it reboots, until discovery finds it again.
	/// </summary>
	public class RebootPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label m_label;

		public RebootPanel()
		{
			this.m_label = new System.Windows.Forms.Label();
			this.m_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_label.Text = "The device is rebooting.\nSystem Manager reconnects to it when it is found on the network again.";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Controls.Add(this.m_label);
			this.Name = "RebootPanel";
		}
	}
}
